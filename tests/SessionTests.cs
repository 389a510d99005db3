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
		CookieContainer jar = new CookieContainer();

		public SessionTests( Site site )
		{
			this.site = site;
		}

		[Fact]
		public async Task TextAndNumberAreReadOnTheNextRequest()
		{
			await Page( "session-set.aspx?text=kept" );
			var stored = await Page( "session-get.aspx" );
			Assert.Equal( "kept", Site.Value( stored, "text" ) );
			Assert.Equal( "2027", Site.Value( stored, "number" ) );
		}

		[Fact]
		public async Task AScriptObjectIsRebuiltWithItsField()
		{
			await Page( "session-set.aspx?name=" + WebUtility.UrlEncode( "太郎" ) );
			Assert.Equal( "太郎", Site.Value( await Page( "session-get.aspx" ), "person" ) );
		}

		[Fact]
		public async Task AnArrayIsRefused()
		{
			var response = await site.Send( "session-refuse.aspx?a=1", cookies: jar );
			Assert.Equal( HttpStatusCode.InternalServerError, response.StatusCode );
			Assert.Contains( "この種類のオブジェクトは、セッション情報に登録できません。", await response.Content.ReadAsStringAsync() );
		}

		[Fact]
		public async Task ClearingAndErasingRemoveEveryItem()
		{
			foreach( var clear in new[] { "session-clear.aspx", "session-erase.aspx" } )
			{
				await Page( "session-set.aspx?text=kept&name=n" );
				await Page( clear );
				var cleared = await Page( "session-get.aspx" );
				Assert.Equal( new[] { "", "", "" }, new[] { "text", "number", "person" }.Select( name => Site.Value( cleared, name ) ) );
			}
		}

		async Task<string> Page( string path )
		{
			var response = await site.Send( path, cookies: jar );
			Assert.Equal( HttpStatusCode.OK, response.StatusCode );
			return await response.Content.ReadAsStringAsync();
		}
	}
}
