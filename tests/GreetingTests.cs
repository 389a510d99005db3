using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace RdrTests
{
	[Collection( "site" )]
	public class GreetingTests
	{
		Site site;

		public GreetingTests( Site site )
		{
			this.site = site;
		}

		[Fact]
		public async Task IndexGreetsTheNameItIsGivenAndAnswersWithoutOne()
		{
			var named = await ( await site.Send( "index.aspx?name=" + WebUtility.UrlEncode( "花子" ) ) ).Content.ReadAsStringAsync();
			Assert.Contains( "こんにちは、花子さん。", named );
			Assert.Contains( "名前: 花子", named );

			var response = await site.Send( "index.aspx" );
			Assert.Equal( HttpStatusCode.OK, response.StatusCode );
			Assert.Contains( "こんにちは、さん。", await response.Content.ReadAsStringAsync() );
		}
	}
}
