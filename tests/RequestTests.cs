/*
 * Posts queries, bodies, headers and cookies to request.aspx and reads single values back with
 * Site.Value, also checking what the page reports when nothing was sent.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace RdrTests
{
	/// <summary>example/request.aspx answers one "name: value" line for each thing it reads.</summary>
	[Collection( "site" )]
	public class RequestTests
	{
		Site site;

		public RequestTests( Site site )
		{
			this.site = site;
		}

		[Fact]
		public async Task ArgumentsComeFromTheQueryThenTheBodyElseNothing()
		{
			var both = await site.Text( "request.aspx?k=query&a=1", "k=body&z=2" );
			Assert.Equal( "query", Site.Value( both, "引数k" ) );
			// With k in both query and body, the query value wins, and the list names k, z and a
			// once each in that order.
			Assert.Equal( "k,z,a", Site.Value( both, "引数一覧" ) );

			Assert.Equal( "body", Site.Value( await site.Text( "request.aspx", "k=body" ), "引数k" ) );
			// A query without k leaves k empty rather than failing.
			Assert.Equal( "", Site.Value( await site.Text( "request.aspx?a=1" ), "引数k" ) );
		}

		[Fact]
		public async Task HeadersAreReadByNameAndListed()
		{
			var page = await site.Text( "request.aspx", headers: new[] { "X-Note", "sent note" } );
			Assert.Equal( "sent note", Site.Value( page, "ヘッダX-Note" ) );
			Assert.Contains( "X-Note", Site.Value( page, "ヘッダ一覧" ).Split( ',' ) );
		}

		[Fact]
		public async Task CookiesAreReadByNameAndListedAndAMissingOneIsNothing()
		{
			var page = await site.Text( "request.aspx", cookies: site.Cookies( new Cookie( "k", "sent" ), new Cookie( "other", "o" ) ) );
			Assert.Equal( "sent", Site.Value( page, "クッキーk" ) );
			// A cookie sent by the client reads back as path "/", not secure, not HTTP-only and
			// with an empty address; the expiry after these is not checked.
			Assert.StartsWith( "/,False,False,,", Site.Value( page, "クッキーkのパス,セキュア状態,HTTPのみ,アドレス,有効期限" ) );
			Assert.Equal( new[] { "k", "other" }, Site.Value( page, "クッキー一覧" ).Split( ',' ).OrderBy( n => n ) );

			var none = await site.Text( "request.aspx" );
			Assert.Equal( "", Site.Value( none, "クッキーk" ) );
			Assert.Equal( "", Site.Value( none, "クッキー一覧" ) );
		}

		[Fact]
		public async Task RequestDetailsComeFromWhatWasSent()
		{
			// Headers are given as name, value pairs, and the body makes this a POST sent in
			// shift_jis.
			var page = await site.Text( "request.aspx?x=1", "a=b", new[] { "Referer", "http://example.test/from", "User-Agent", "rdr-test" }, charset: "shift_jis" );
			Assert.Equal( "http://example.test/from", Site.Value( page, "参照元" ) );
			Assert.Equal( "rdr-test", Site.Value( page, "ユーザエージェント" ) );
			// The test client calls the local site, so the page sees the loopback address.
			Assert.Equal( "127.0.0.1", Site.Value( page, "IPアドレス" ) );
			Assert.EndsWith( "/request.aspx?x=1", Site.Value( page, "要求アドレス" ) );
			Assert.Equal( "?x=1", Site.Value( page, "クエリ" ) );
			Assert.Equal( "POST", Site.Value( page, "HTTPメソッド" ) );
			Assert.Equal( "shift_jis", Site.Value( page, "エンコード" ) );

			var plain = await site.Text( "request.aspx" );
			Assert.Equal( "", Site.Value( plain, "参照元" ) );
			// Without a body the same page reports GET.
			Assert.Equal( "GET", Site.Value( plain, "HTTPメソッド" ) );
		}
	}
}
