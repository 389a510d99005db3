using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace RdrTests
{
	/// <summary>
	/// Starts the example site with run-site on free loopback ports, waits for its port, and
	/// stops what it started by its id.
	/// </summary>
	public class Site : IDisposable
	{
		Process process;
		int port = FreePort();

		public Site()
		{
			var root = AppDomain.CurrentDomain.BaseDirectory;
			while( !File.Exists( Path.Combine( root, "run-site" ) ) )
				root = Path.GetDirectoryName( root.TrimEnd( '/' ) );
			var start = new ProcessStartInfo( Path.Combine( root, "run-site" ) ) { UseShellExecute = false };
			start.EnvironmentVariables["PORT"] = port.ToString();
			start.EnvironmentVariables["FASTCGI_PORT"] = FreePort().ToString();
			process = Process.Start( start );
			for( var deadline = DateTime.Now.AddMinutes( 3 ); !Listening(); Thread.Sleep( 500 ) )
			{
				if( process.HasExited || DateTime.Now > deadline )
					throw new InvalidOperationException( "run-site did not start the site" );
			}
		}

		public Uri Url( string path )
		{
			return new Uri( "http://127.0.0.1:" + port + "/" + path );
		}

		/// <summary>A client that keeps its own cookie jar and does not follow redirects.</summary>
		public HttpClient Client( CookieContainer cookies = null )
		{
			var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies ?? new CookieContainer() };
			return new HttpClient( handler ) { Timeout = TimeSpan.FromMinutes( 3 ) };
		}

		public void Dispose()
		{
			Process.Start( "kill", "-TERM " + process.Id ).WaitForExit();
			process.WaitForExit( 30000 );
		}

		bool Listening()
		{
			try
			{
				using( var client = new TcpClient() )
				{
					client.Connect( IPAddress.Loopback, port );
					return true;
				}
			}
			catch( SocketException )
			{
				return false;
			}
		}

		static int FreePort()
		{
			var listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			var free = ( (IPEndPoint)listener.LocalEndpoint ).Port;
			listener.Stop();
			return free;
		}
	}

	[CollectionDefinition( "site" )]
	public class SiteCollection : ICollectionFixture<Site>
	{
	}
}
