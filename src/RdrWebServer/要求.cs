/*
 * Lets script code read an incoming ASP.NET request: query and form arguments, cookies, headers,
 * session values and request details such as the referrer, user agent and method. The constructor
 * reads the whole request body once into postParamString, and each argument lookup parses that
 * text as URL-encoded pairs. Session values are rebuilt through the held ScriptEngine, which
 * SetHost can replace.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using Produire;
using Produire.RuntimeModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Specialized;

namespace RdrWebServer
{
	//===============================================================
	//
	// 要求
	//
	//===============================================================
	[Obfuscation( Exclude = true, ApplyToMembers = true )]
	public class 要求 : IProduireStaticClass, ISetHost
	{
		HttpRequest request;
		/// <summary>
		/// Holds the raw request body read in the constructor. It is parsed again on every argument
		/// lookup, not cached as pairs.
		/// </summary>
		string postParamString;
		SessionData session;
		ScriptEngine engine;

		public 要求( ScriptEngine engine, Page page )
		{
			this.request = page.Request;
			this.session = new SessionData( page.Session );
			this.engine = engine;

			if( postParamString == null )
			{
				// The input stream is read to its end here, so later readers of
				// request.InputStream find its position at the end.
				var sr = new StreamReader( request.InputStream );
				postParamString = sr.ReadToEnd();
			}
		}

		public HttpRequest Request
		{
			get { return request; }
			set { this.request = value; }
		}

		internal SessionData Session
		{
			get { return session; }
			set { session = value; }
		}

        [補語( "引数を" ), 自分( "から" ), 手順( "取得" )]
        public string 引数を取得(
            [というAttribute]
            string key
        )
        {
			// The query string is searched before the body, so a key in both returns the query
			// value. For example, "?a=1" with body "a=2" gives "1".
			if( string.IsNullOrEmpty( request.Url.Query ) == false )
			{
				// Substring(1) drops the leading '?' that Uri.Query includes.
				var paramTable = HttpUtility.ParseQueryString( request.Url.Query.Substring( 1 ), request.ContentEncoding );
				foreach( var pK in paramTable.AllKeys )
				{
					// A repeated key yields its values joined by commas, so "a=1&a=2" gives "1,2".
					if( pK == key )
						return paramTable[pK];
				}
			}
			if( string.IsNullOrEmpty( postParamString ) == false )
			{
				var paramTable = HttpUtility.ParseQueryString( postParamString, request.ContentEncoding );
				foreach( var pK in paramTable.AllKeys )
				{
					if( pK == key )
						return paramTable[pK];
				}
			}
			// Reached only when the key is in neither the query nor the body.
			return null;
		}

		[手順( "取得" ), 自分( "から" ), 補語( "クッキーを" )]
		public クッキー クッキーを取得( [というAttribute] string クッキー名)
		{
			var cookie = request.Cookies[クッキー名];
			if( cookie != null )
			{
				return new クッキー( cookie );
			}
			// A missing cookie gives null rather than an empty wrapper.
			return null;
		}

		[手順( "取得" ), 自分( "から" ), 補語( "セッション項目を" )]
		public object セッション項目を取得( [というAttribute] string 項目名 )
		{
			// The engine is passed so SessionData can rebuild script objects that were stored
			// wrapped in RdrSerializeObject.
			return session.GetValue( 項目名, engine );
		}

		[自分( "から" ), 手順( "取得" ), 補語( "ヘッダを" )]
		public string ヘッダを取得( [というAttribute] string ヘッダ名 )
		{
			return request.Headers[ヘッダ名];
		}

		public string 参照元
		{
			get
			{
				// Without a Referer header there is no UrlReferrer, so null is returned instead of
				// calling ToString on it.
				if( request.UrlReferrer == null )
					return null;
				else
					return request.UrlReferrer.ToString();
			}
		}

		public string ユーザエージェント
		{
			get { return request.UserAgent; }
		}

		public string IPアドレス
		{
			get { return request.UserHostAddress; }
		}

		public string ホスト名
		{
			get { return request.UserHostName; }
		}

		public string 要求アドレス
		{
			get { return request.Url.OriginalString; }
		}

		public string クエリ
		{
			get { return request.Url.Query; }	
		}

		public string HTTPメソッド
		{
			get { return request.HttpMethod; }
		}

		public System.Text.Encoding エンコード
		{
			get{ return request.ContentEncoding; }
		}

		public string[] ヘッダ一覧
		{
			get { return request.Headers.AllKeys; }
		}

		public string[] クッキー一覧
		{
			get 
			{
				List<string> buff = new List<string>();
				// The collection enumerates its cookies' names.
				foreach( string name in request.Cookies ) 
				{
					buff.Add( name );
				}
				return buff.ToArray();
			}
		}

		public string[] 引数一覧
		{
			get 
			{
				NameValueCollection buff;
				// Body keys are collected first and query keys are added after them.
				if( string.IsNullOrEmpty( postParamString ) == false )
				{
					buff = HttpUtility.ParseQueryString( postParamString, request.ContentEncoding );
				}
				else
				{
					buff = new NameValueCollection();
				}

				if( string.IsNullOrEmpty( request.Url.Query ) == false )
				{
					var qs = HttpUtility.ParseQueryString( request.Url.Query.Substring( 1 ), request.ContentEncoding );
					// Add merges values under a shared key, so a name in both the body and the
					// query appears once in AllKeys.
					buff.Add( qs );
				}
				return buff.AllKeys;
			}
		}

		public void SetHost( IProduireHost host )
		{
			// A host that is not a ScriptEngine leaves engine null, which GetValue then receives
			// when rebuilding session objects.
			this.engine = host as ScriptEngine;
		}
	}
}
