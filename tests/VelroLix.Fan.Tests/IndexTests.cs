/*
 * Drives the code-entry page through the fake service. A found event opens its judge page, and a
 * failed lookup shows an alert.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using System.Net;
using Xunit;

namespace VelroLix.Fan.Tests
{
    public class IndexTests : FanTestContext
    {
        [Fact]
        public void KnownCodeOpensTheJudgePageOfTheReturnedCode()
        {
            Handler.Json = "{\"id\":1,\"code\":\"ABC\",\"votingTime\":20}";
            var page = Render<Pages.Index>();

            page.Find("#code").Change("abc");
            page.Find("button.btn-success").Click();

            var navigation = Services.GetRequiredService<NavigationManager>();
            // The route uses the code the service returned (ABC), not the one typed (abc), while
            // the lookup URL carries the typed code unchanged.
            page.WaitForAssertion(() => Assert.Equal("http://localhost/judge/ABC", navigation.Uri));
            Assert.Equal("http://localhost:5080/api/events/code/abc", Handler.Requests[0].Request.RequestUri.AbsoluteUri);
        }

        [Fact]
        public void EmptyCodeShowsTheAlertUntilItIsClosed()
        {
            Handler.Status = HttpStatusCode.NotFound;
            var page = Render<Pages.Index>();

            // With no code typed and the service answering 404, the click must leave the location
            // at the root and raise the alert.
            page.Find("button.btn-success").Click();

            page.WaitForAssertion(() => Assert.Contains("You are too fast!", page.Markup));
            Assert.Equal("http://localhost/", Services.GetRequiredService<NavigationManager>().Uri);
            page.Find("button.close").Click();
            Assert.DoesNotContain("You are too fast!", page.Markup);
        }
    }
}
