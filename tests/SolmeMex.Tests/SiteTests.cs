/*
 * End-to-end checks: the captcha route must return a 130 by 80 GIF, and one page must open with or
 * without .aspx and in any letter case.
 */
using System.Threading.Tasks;
using Xunit;

namespace SolmeMex.Tests
{
    public class SiteTests
    {
        [Fact]
        public async Task Captcha_draws_a_gif_image()
        {
            var b = await new Browser().Get("/Language/En/Captcha.aspx");
            Assert.Equal("GIF8", System.Text.Encoding.ASCII.GetString(b.Bytes, 0, 4));
            // A GIF keeps its width at bytes 6–7 and its height at bytes 8–9, low byte first,
            // hence the shift of the second byte.
            Assert.Equal(130, b.Bytes[6] | b.Bytes[7] << 8);
            Assert.Equal(80, b.Bytes[8] | b.Bytes[9] << 8);
        }

        [Fact]
        public async Task A_page_opens_with_and_without_aspx_in_any_case()
        {
            var b = new Browser();
            foreach (var url in new[] { "/Language/En/TestPage/AnotherTestTabs.aspx", "/Language/En/TestPage/AnotherTestTabs", "/language/en/testpage/anothertesttabs" })
            {
                await b.Get(url);
                Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
                Assert.NotNull(b.Doc.QuerySelector("#tabphoto"));
            }
        }
    }
}
