/*
 * Drives the session pages with one cookie jar per test, checking that text, a number and a script
 * object survive to the next request, that arrays are refused, and that clearing and erasing empty
 * the session.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace RdrTests
{
	/// <summary>Each test keeps one cookie jar, so its requests share one session.</summary>
	[Collection( "site" )]
	public class SessionTests
	{
		Site site;
		/// <summary>
		/// xUnit builds a new class instance for each test, so no session is shared between tests.
		/// </summary>
		CookieContainer jar = new CookieContainer();

		public SessionTests( Site site )
		{
			this.site = site;
		}

		[Fact]
		public async Task TextAndNumberAreReadOnTheNextRequest()
		{
			await site.Text( "session-set.aspx?text=kept", cookies: jar );
			var stored = await site.Text( "session-get.aspx", cookies: jar );
			Assert.Equal( "kept", Site.Value( stored, "text" ) );
			// The number is set by session-set.aspx itself; only the text comes from the query.
			Assert.Equal( "2027", Site.Value( stored, "number" ) );
		}

		[Fact]
		public async Task AScriptObjectIsRebuiltWithItsField()
		{
			await site.Text( "session-set.aspx?name=" + WebUtility.UrlEncode( "太郎" ), cookies: jar );
			Assert.Equal( "太郎", Site.Value( await site.Text( "session-get.aspx", cookies: jar ), "person" ) );
		}

		[Fact]
		public async Task AnArrayIsRefused()
		{
			var response = await site.Send( "session-refuse.aspx?a=1", cookies: jar );
			// A refused array ends the request with a 500 status and the page's message.
			Assert.Equal( HttpStatusCode.InternalServerError, response.StatusCode );
			Assert.Contains( "この種類のオブジェクトは、セッション情報に登録できません。", await response.Content.ReadAsStringAsync() );
		}

		[Fact]
		public async Task ClearingAndErasingRemoveEveryItem()
		{
			// Each round first fills the session again, so both pages must empty the same three
			// items.
			foreach( var clear in new[] { "session-clear.aspx", "session-erase.aspx" } )
			{
				await site.Text( "session-set.aspx?text=kept&name=n", cookies: jar );
				await site.Text( clear, cookies: jar );
				var cleared = await site.Text( "session-get.aspx", cookies: jar );
				Assert.Equal( new[] { "", "", "" }, new[] { "text", "number", "person" }.Select( name => Site.Value( cleared, name ) ) );
			}
		}
	}
}
