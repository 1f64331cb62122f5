/*
 * Tests the judging page inside a CascadingBlazoredModal, because the TABULATING... countdown is
 * looked for in the markup of the whole modal host rather than of Judge. RenderJudge loads event 3
 * (QRS) with a one-second voting time, so the event lookup is always the first recorded request
 * and a vote post is the second. Scores are fed in through PassedData as strings.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Blazored.Modal;
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using VelroLix.Fan.Pages;
using Xunit;

namespace VelroLix.Fan.Tests
{
    public class JudgeTests : FanTestContext
    {
        private IRenderedComponent<CascadingBlazoredModal> app;

        private IRenderedComponent<Judge> RenderJudge()
        {
            Handler.Json = "{\"id\":3,\"code\":\"QRS\",\"votingTime\":1}";
            // bUnit's JSInterop is strict by default, so the page's slider call is set up as a
            // void call that succeeds for any arguments.
            JSInterop.SetupVoid("slider", _ => true).SetVoidResult();
            app = Render<CascadingBlazoredModal>(modal => modal.AddChildContent<Judge>(judge => judge.Add(j => j.EventCode, "QRS")));
            var page = app.FindComponent<Judge>();
            // This text is built from votingTime, so waiting for it ensures the lookup has
            // finished before the test acts.
            page.WaitForAssertion(() => Assert.Contains("just 1 seconds", page.Markup));
            return page;
        }

        /// <summary>
        /// The cases fix the mapping: 7 shows 7.00, 350 shows 3.50, 1000 shows 10.00, and under
        /// de-DE the same 350 shows 3,50.
        /// </summary>
        [Theory]
        [InlineData("7", "7.00")]
        [InlineData("350", "3.50")]
        [InlineData("1000", "10.00")]
        [InlineData("350", "3,50", "de-DE")]
        public async Task PassedDataShowsTheScore(string passed, string shown, string culture = "en-US")
        {
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            var page = RenderJudge();

            await page.InvokeAsync(() => page.Instance.PassedData(passed));

            Assert.Equal(shown, page.Find("b").TextContent);
        }

        [Fact]
        public async Task SubmitPostsTheScoreThenTabulatesForTheVotingTime()
        {
            var page = RenderJudge();
            await page.InvokeAsync(() => page.Instance.PassedData("725"));

            page.Find("button.btn-success").Click();

            // Index 1 is the post that follows the lookup, and 725 is sent as the score 7.25.
            page.WaitForAssertion(() => Assert.Equal("{\"eventId\":3,\"score\":7.25}", Handler.Requests[1].Body));
            app.WaitForAssertion(() => Assert.Contains("TABULATING...", app.Markup));
            // The countdown runs for the one-second voting time, so it must be gone within the
            // three-second wait.
            app.WaitForAssertion(() => Assert.DoesNotContain("TABULATING...", app.Markup), TimeSpan.FromSeconds(3));
        }

        [Fact]
        public async Task SubmitRefusedByTheServiceShowsNoCountdown()
        {
            var page = RenderJudge();
            // The failure is set after RenderJudge, so the lookup succeeds and only the vote post
            // fails.
            Handler.Status = HttpStatusCode.InternalServerError;
            var tabulated = false;
            // The flag catches the countdown if it appears in any render, not only in the final
            // markup.
            app.OnMarkupUpdated += (_, _) => tabulated |= app.Markup.Contains("TABULATING...");

            await page.Find("button.btn-success").ClickAsync(new MouseEventArgs());

            Assert.Equal(2, Handler.Requests.Count);
            Assert.False(tabulated);
        }

        [Fact]
        public void SubmitForAnUnknownEventPostsNothing()
        {
            Handler.Status = HttpStatusCode.NotFound;
            JSInterop.SetupVoid("slider", _ => true).SetVoidResult();
            var page = Render<Judge>(judge => judge.Add(j => j.EventCode, "ZZZ"));
            page.WaitForAssertion(() => Assert.Single(Handler.Requests));

            // The lookup failed, so no event is loaded and the click must add no request beyond
            // that lookup.
            page.Find("button.btn-success").Click();

            Assert.Single(Handler.Requests);
        }
    }
}
