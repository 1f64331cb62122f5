/*
 * Posts one EventVote as JSON to the configured service's "/api/eventVotes" endpoint and returns
 * the vote that the service sends back in the response body. It returns null when the service
 * answers with a non-success status.
 */
using Microsoft.Extensions.Configuration;
using VelroLix.Shared;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace VelroLix.Fan.HttpClients
{
    public class EventVotesHttpClient
    {
        private readonly HttpClient client;
        private readonly IConfiguration configuration;
        private Uri url;

        public EventVotesHttpClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.configuration = configuration;
            // The address is fixed when the instance is built, so later configuration changes do
            // not reach this instance.
            this.url = new Uri(this.configuration["Services:VelroLix"] + "/api/eventVotes");
        }

        public async Task<EventVote> PostEventVoteAsync(EventVote eventVote)
        {
            // JsonContent serializes with web defaults (camelCase), and the reply below is read
            // with the same defaults.
            HttpContent content = JsonContent.Create(eventVote);
            var response = await client.PostAsync(this.url, content);

            if (response.IsSuccessStatusCode)
            {
                var result = await response.Content.ReadAsStringAsync();
                // A body of "null" gives a null result; malformed JSON throws JsonException
                // instead.
                var eventResult = JsonSerializer.Deserialize<EventVote>(result, new JsonSerializerOptions(JsonSerializerDefaults.Web));
                return eventResult;
            }

            // Any non-success status, such as 400 or 500, yields null rather than an exception, so
            // callers must check the result; network failures from PostAsync still throw.
            return null;
        }
    }
}
