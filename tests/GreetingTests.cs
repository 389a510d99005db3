/*
 * Fetches the index page with and without a name in the query and checks the greeting it renders.
 */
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
			var named = await site.Text( "index.aspx?name=" + WebUtility.UrlEncode( "花子" ) );
			Assert.Contains( "こんにちは、花子さん。", named );
			Assert.Contains( "名前: 花子", named );

			// With no name given, the page still answers, with the name left empty between the
			// words.
			Assert.Contains( "こんにちは、さん。", await site.Text( "index.aspx" ) );
		}
	}
}
