/*
 * Lets script code build the HTTP response for an ASP.NET page by writing text or file bytes to
 * the output stream, redirecting, and setting headers and cookies. It also stores and clears
 * session values. The constructor keeps the page's response and a SessionData over the page's
 * session, and every member works on those two objects.
 */
using System;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using Produire;
using Produire.RuntimeModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace RdrWebServer
{
	//===============================================================
	//
	// 応答
	//
	//===============================================================
	[Obfuscation( Exclude = true, ApplyToMembers = true )]
	public class 応答 : IProduireStaticClass
	{
		HttpResponse response;
		SessionData session;

		public 応答( ScriptEngine engine, Page page )
		{
			this.response = page.Response;
			this.session = new SessionData( page.Session );
		}

		public HttpResponse Response
		{
			get { return response; }
			set { this.response = value; }
		}

		internal SessionData Session
		{
			get { return session; }
			set { session = value; }
		}


		[手順名( "ファイルを", "送る" ), 自分( "として" )]
		public void ファイルを送る( [というAttribute] string ファイル名 )
		{
			// When the path does not exist, nothing is written and no error is raised.
			if( File.Exists( ファイル名 ) )
			{
				// The file's bytes are written without change and are not passed through the
				// content encoding.
				var bytes = File.ReadAllBytes( ファイル名 );
				response.OutputStream.Write( bytes, 0, bytes.Length );
			}
		}

		[自分( "として" )]
		public void 送る( [をAttribute]string 内容 )
		{
			// The text is encoded with the response's current content encoding, so setting エンコード
			// beforehand changes the bytes written. For example, one kana character becomes three
			// bytes in UTF-8.
			var encode = response.ContentEncoding;
			var bytes = encode.GetBytes( 内容 );
			Stream stream = response.OutputStream;
			// Any exception from the write is caught here and dropped, so the script continues
			// after a failed write.
			try 
			{
				stream.Write( bytes, 0, bytes.Length );	
			}
			catch( Exception ) 
			{ 
			}
		}
		
		[自分( "として" )]
		public void リダイレクト( [へAttribute]string アドレス )
		{
			response.Redirect( アドレス );
		}

		[手順( "設定" ), 自分( "として" )]
		public void クッキーへ設定( [をAttribute]クッキー cookie )
		{
			// The cookie object held by the クッキー wrapper is sent, so property changes made through
			// it before this call are included.
			response.SetCookie( cookie.Cookie );
		}

		[自分( "として" ), 手順( "設定" ), 補語( "クッキーへ" )]
		public void クッキーへ設定( [というAttribute]string クッキー名, [をAttribute]string 値 )
		{
			// Creates a new cookie with default path, expiry and flags. To set those, use the
			// overload that takes a クッキー.
			response.SetCookie( new HttpCookie( クッキー名, 値 ) );
		}

		[自分( "として" ), 補語( "クッキーを" ), 手順( "削除" )]
		public void クッキーを削除( [というAttribute]string クッキー名 )
		{
			var cookie = response.Cookies[クッキー名];
			if( cookie != null )
			{
				// The value is emptied and the expiry set in the past, so the browser drops it.
				cookie.Value = "";
				cookie.Expires = DateTime.Now.AddDays( -1 );
			}	
		}

		[補語( "セッション項目へ" ), 手順( "設定" ), 自分( "として" )]
		public void セッション項目へ設定( [というAttribute]string 項目名, [をAttribute]object 値 )
		{
			// How the value is stored depends on its type, as decided in SessionData.SetValue,
			// which throws ProduireException for types it cannot store.
			session.SetValue( 項目名, 値 );
		}

		[自分( "として" ), 手順( "クリア", "すべて消す" ), 補語( "セッション項目を" )]
		public void クリア()
		{
			// Empties the whole page session, including values that 要求 reads, because both wrap
			// the page's session state.
			session.Data.Clear();
		}

		[自分( "として" ), 補語( "ヘッダへ" ), 手順( "設定" )]
		public void ヘッダへ設定( [というAttribute]string ヘッダ名, [をAttribute]string 値 )
		{
			response.AddHeader( ヘッダ名, 値 );
		}

		public string ContentType
		{
			get { return response.ContentType; }
			set { response.ContentType = value; }
		}

		/// <summary>
		/// 送る also uses this encoding to turn text into bytes.
		/// </summary>
		public System.Text.Encoding エンコード
		{
			get { return response.ContentEncoding; }
			set { response.ContentEncoding = value; }
		}
	}
}
