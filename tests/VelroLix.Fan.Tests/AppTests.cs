/*
 * Renders the whole App and checks that it opens on the code-entry prompt with the rights footer.
 */
using Bunit;
using Xunit;

namespace VelroLix.Fan.Tests
{
    public class AppTests : FanTestContext
    {
        [Fact]
        public void StartsOnTheCodePageWithTheFooter()
        {
            var app = Render<App>();

            Assert.Contains("- ENTER CODE TO BEGIN -", app.Markup);
            Assert.Contains("ALL RIGHTS RESERVED", app.Markup);
        }
    }
}
