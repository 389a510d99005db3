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
			var client = site.Client();
			var named = await client.GetStringAsync( site.Url( "index.aspx?name=" + WebUtility.UrlEncode( "花子" ) ) );
			Assert.Contains( "こんにちは、花子さん。", named );
			Assert.Contains( "名前: 花子", named );

			var response = await client.GetAsync( site.Url( "index.aspx" ) );
			Assert.Equal( HttpStatusCode.OK, response.StatusCode );
			Assert.Contains( "こんにちは、さん。", await response.Content.ReadAsStringAsync() );
		}
	}
}
