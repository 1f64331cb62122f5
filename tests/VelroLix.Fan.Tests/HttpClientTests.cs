/*
 * Tests the two typed HTTP clients directly, without rendering, by giving each an HttpClient over
 * a ServiceHandler. They fix the request URL built from the configured base address and the
 * camelCase JSON in both directions. They also check that a non-success status makes a client
 * return null rather than throw.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using VelroLix.Fan.HttpClients;
using VelroLix.Shared;
using Xunit;

namespace VelroLix.Fan.Tests
{
    public class HttpClientTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test starts with an
        /// empty Requests list and status OK.
        /// </summary>
        private readonly ServiceHandler handler = new ServiceHandler();

        [Fact]
        public async Task GetEventByIdReadsCamelCaseAndEscapesTheId()
        {
            handler.Json = "{\"id\":2,\"code\":\"XYZ\",\"votingTime\":10}";

            var found = await new EventsHttpClient(new HttpClient(handler), ServiceHandler.Configuration).GetEventByIdAsync("2/?");

            // The id "2/?" must arrive as one escaped path segment, 2%2F%3F, not as an extra
            // segment and a query.
            Assert.Equal("http://localhost:5080/api/events/2%2F%3F", handler.Requests[0].Request.RequestUri.AbsoluteUri);
            Assert.Equal((2, "XYZ", 10), (found.Id, found.Code, found.VotingTime));
        }

        [Fact]
        public async Task PostEventVoteSendsTheVoteAndReturnsTheStoredOne()
        {
            handler.Json = "{\"eventId\":1,\"score\":7.25}";

            var stored = await new EventVotesHttpClient(new HttpClient(handler), ServiceHandler.Configuration)
                .PostEventVoteAsync(new EventVote { EventId = 1, Score = 7.25m });

            Assert.Equal("http://localhost:5080/api/eventVotes", handler.Requests[0].Request.RequestUri.AbsoluteUri);
            Assert.Equal("{\"eventId\":1,\"score\":7.25}", handler.Requests[0].Body);
            Assert.Equal((1, 7.25m), (stored.EventId, stored.Score));
        }

        [Fact]
        public async Task NonSuccessStatusGivesNull()
        {
            // NotFound stands for any non-success status, and both clients must turn it into null.
            handler.Status = HttpStatusCode.NotFound;

            Assert.Null(await new EventsHttpClient(new HttpClient(handler), ServiceHandler.Configuration).GetEventByIdAsync("1"));
            Assert.Null(await new EventVotesHttpClient(new HttpClient(handler), ServiceHandler.Configuration)
                .PostEventVoteAsync(new EventVote { EventId = 1, Score = 5m }));
        }
    }
}
