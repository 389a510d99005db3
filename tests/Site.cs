using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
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

		public string Root { get; private set; }

		public Site()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			while( !File.Exists( Path.Combine( Root, "run-site" ) ) )
				Root = Path.GetDirectoryName( Root.TrimEnd( '/' ) );
			var start = new ProcessStartInfo( Path.Combine( Root, "run-site" ) ) { UseShellExecute = false };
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

		/// <summary>
		/// A GET, or a POST of a urlencoded body, with headers as name, value pairs, through a
		/// client that keeps the given cookie jar and does not follow redirects.
		/// </summary>
		public Task<HttpResponseMessage> Send( string path, string body = null, string[] headers = null, CookieContainer cookies = null, string charset = "utf-8" )
		{
			var request = new HttpRequestMessage( body == null ? HttpMethod.Get : HttpMethod.Post, Url( path ) );
			if( body != null )
				request.Content = new StringContent( body, Encoding.ASCII, "application/x-www-form-urlencoded" ) { Headers = { ContentType = { CharSet = charset } } };
			for( int i = 0; headers != null && i < headers.Length; i += 2 )
				request.Headers.TryAddWithoutValidation( headers[i], headers[i + 1] );
			var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies ?? new CookieContainer() };
			return new HttpClient( handler ) { Timeout = TimeSpan.FromMinutes( 3 ) }.SendAsync( request );
		}

		/// <summary>What Send answers, once it has answered 200.</summary>
		public async Task<string> Text( string path, string body = null, string[] headers = null, CookieContainer cookies = null, string charset = "utf-8" )
		{
			var response = await Send( path, body, headers, cookies, charset );
			Assert.Equal( HttpStatusCode.OK, response.StatusCode );
			return await response.Content.ReadAsStringAsync();
		}

		public CookieContainer Cookies( params Cookie[] cookies )
		{
			var jar = new CookieContainer();
			foreach( var cookie in cookies )
				jar.Add( Url( "" ), cookie );
			return jar;
		}

		/// <summary>The value of a page's "name: value" line.</summary>
		public static string Value( string page, string name )
		{
			return page.Split( '\n' ).Single( line => line.StartsWith( name + ": ", StringComparison.Ordinal ) ).Substring( name.Length + 2 ).TrimEnd( '\r' );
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
