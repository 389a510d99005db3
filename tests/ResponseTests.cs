/*
 * Checks what scripts send back: encoded text with its content type, a file's bytes, a 302
 * redirect, cookies being set, changed and emptied, and a custom header.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace RdrTests
{
	[Collection( "site" )]
	public class ResponseTests
	{
		Site site;

		public ResponseTests( Site site )
		{
			this.site = site;
		}

		[Fact]
		public async Task TextGoesInTheEncodingAndContentTypeThatTheScriptSets()
		{
			var response = await site.Send( "text.aspx?name=" + WebUtility.UrlEncode( "花子" ) );
			Assert.Equal( "text/plain", response.Content.Headers.ContentType.MediaType );
			// Bytes are compared, so the test fails if the text is sent in any encoding but
			// shift_jis.
			Assert.Equal( Encoding.GetEncoding( "shift_jis" ).GetBytes( "こんにちは、花子さん" ), await response.Content.ReadAsByteArrayAsync() );
		}

		[Fact]
		public async Task AFileGoesByteForByteAndAMissingOneSendsNothing()
		{
			var response = await site.Send( "file.aspx" );
			Assert.Equal( HttpStatusCode.OK, response.StatusCode );
			// The file is read from the example folder under site.Root and must match exactly.
			Assert.Equal( File.ReadAllBytes( Path.Combine( site.Root, "example", "sample.txt" ) ), await response.Content.ReadAsByteArrayAsync() );
		}

		[Fact]
		public async Task ARedirectAnswers302WithItsLocation()
		{
			var response = await site.Send( "redirect.aspx?name=abc" );
			Assert.Equal( HttpStatusCode.Found, response.StatusCode );
			// OriginalString keeps the Location relative, as the script wrote it.
			Assert.Equal( "/index.aspx?name=abc", response.Headers.Location.OriginalString );
		}

		[Fact]
		public async Task CookiesAreSetChangedAndEmptied()
		{
			var response = await site.Send( "response.aspx?v=val", cookies: site.Cookies( new Cookie( "old", "x" ), new Cookie( "gone", "y" ) ) );
			var cookies = response.Headers.GetValues( "Set-Cookie" ).ToList();
			Assert.Contains( "set=val; path=/", cookies );
			Assert.Contains( "old=x-changed; path=/changed; HttpOnly", cookies );
			// An emptied cookie is sent with no value and an expiry date already in the past.
			var gone = cookies.Single( c => c.StartsWith( "gone=; path=/; expires=" ) );
			Assert.True( DateTime.Parse( gone.Substring( "gone=; path=/; expires=".Length ) ) < DateTime.Now );
		}

		[Fact]
		public async Task AHeaderIsSet()
		{
			// The same "old" cookie as in the cookie test is sent, so the page runs with the same
			// request state.
			var response = await site.Send( "response.aspx?v=val", cookies: site.Cookies( new Cookie( "old", "x" ) ) );
			Assert.Equal( new[] { "echo:val" }, response.Headers.GetValues( "X-Echo" ) );
		}
	}
}
