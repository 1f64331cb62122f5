/*
 * Fetches a single Event from the configured service's "/api/events" endpoint, either by id or by
 * event code. Both lookups append the escaped key as one path segment to the address fixed at
 * construction. They deserialize the body with web JSON defaults and return null on a non-success
 * status.
 */
using Microsoft.Extensions.Configuration;
using VelroLix.Shared;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace VelroLix.Fan.HttpClients
{
    public class EventsHttpClient
    {
        private readonly HttpClient client;
        private readonly IConfiguration configuration;
        private Uri url;

        public EventsHttpClient(HttpClient client, IConfiguration configuration)
        {
            this.client = client;
            this.configuration = configuration;
            // Built once from the "Services:VelroLix" setting; a missing setting leaves a relative
            // string, so the Uri constructor throws here.
            this.url = new Uri(this.configuration["Services:VelroLix"] + "/api/events");
        }

        public async Task<Event> GetEventByIdAsync(string id)
        {
            // EscapeDataString also escapes "/", so an id such as "a/b" becomes the single segment
            // "a%2Fb". A null id throws ArgumentNullException before any request is sent.
            var response = await client.GetAsync($"{this.url}/{Uri.EscapeDataString(id)}");

            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                // Web defaults match property names case-insensitively, as the service writes them
                // in camelCase.
                var selectedEvent = JsonSerializer.Deserialize<Event>(content, new JsonSerializerOptions(JsonSerializerDefaults.Web));
                return selectedEvent;
            }

            // A 404 and a 500 both come back as null, so callers cannot tell a missing event from
            // a service failure.
            return null;
        }

        public async Task<Event> GetEventByEventCodeAsync(string eventCode)
        {
            // Unlike the id lookup, a null code is turned into an empty segment, so the request
            // goes to ".../code/" instead of throwing.
            var response = await client.GetAsync($"{this.url}/code/{Uri.EscapeDataString(eventCode ?? string.Empty)}");

            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                var selectedEvent = JsonSerializer.Deserialize<Event>(content, new JsonSerializerOptions(JsonSerializerDefaults.Web));
                return selectedEvent;
            }

            return null;
        }
    }
}
