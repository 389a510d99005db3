/*
 * Wraps an HttpCookie so script code can read and set its value, secure flag, expiry, domain, path
 * and HTTP-only flag. Each property reads or writes the wrapped cookie directly, so changes act on
 * the same object that a response later sends.
 */
using System;
using System.Web;
using System.Reflection;
using Produire;
using Produire.RuntimeModel;
using Produire.RuntimeModel.Standard;
using Produire.Converters;

namespace RdrWebServer
{
	//===========================================================
	//
	// クッキー
	//
	//===========================================================
	[Obfuscation( Exclude = true , ApplyToMembers = true )]
	public class クッキー : IProduireClass
	{
		HttpCookie cookie;

		public クッキー( HttpCookie cookie )
		{
			this.cookie = cookie;
		}

		/// <summary>
		/// Gives the response wrapper the underlying cookie, so it can be passed to
		/// HttpResponse.SetCookie along with every change made through these properties.
		/// </summary>
		public HttpCookie Cookie
		{
			get { return cookie; }
		}

		public string 内容
		{ 
			get{ return cookie.Value; }
			set{ cookie.Value = value; }
		}

		public bool セキュア状態
		{
			get{ return cookie.Secure; }
			set { cookie.Secure = value; }
		}

		public System.DateTime 有効期限
		{
			get{ return cookie.Expires; }
			set { cookie.Expires = value; }
		}

		public string アドレス
		{
			get { return cookie.Domain; }
			set { cookie.Domain = value; }
		}

		public string パス
		{
			get { return cookie.Path; }
			set { cookie.Path = value; }
		}

		public bool HTTPのみ
		{
			get { return cookie.HttpOnly; }
			set { cookie.HttpOnly = value; }
		}
	}
}
