/*
 * Swaps the network for a fake. Every HTTP client the components use goes to one ServiceHandler,
 * which answers with a preset status and JSON body and records each request with its content.
 * FanTestContext registers the Blazorise, HTTP client and modal services that the components need.
 * A test sets Handler.Json or Handler.Status before it renders, then reads Handler.Requests in the
 * order they were sent.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Blazored.Modal;
using Blazorise;
using Blazorise.Bootstrap;
using Blazorise.Icons.FontAwesome;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using VelroLix.Fan.HttpClients;

namespace VelroLix.Fan.Tests
{
    /// <summary>
    /// Answers for the voting service: every request gets Status and Json, and is kept with its body.
    /// </summary>
    public class ServiceHandler : HttpMessageHandler
    {
        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

        public string Json { get; set; }

        public List<(HttpRequestMessage Request, string Body)> Requests { get; } = new List<(HttpRequestMessage, string)>();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The body is read when the request is sent, so tests can compare the exact serialized
            // JSON; a request without content records null.
            Requests.Add((request, request.Content == null ? null : await request.Content.ReadAsStringAsync()));
            // Every call gets the same status and body, and a null Json is sent as an empty
            // string.
            return new HttpResponseMessage(Status) { Content = new StringContent(Json ?? "") };
        }

        /// <summary>
        /// This is static so the context and the direct client tests share one base address; the
        /// expected URIs in the tests show that the clients build on Services:VelroLix.
        /// </summary>
        public static IConfiguration Configuration { get; } = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Services:VelroLix"] = "http://localhost:5080" })
            .Build();
    }

    /// <summary>
    /// A bUnit context holding the services that Program registers, with the HTTP clients going
    /// through a ServiceHandler.
    /// </summary>
    public class FanTestContext : BunitContext
    {
        public ServiceHandler Handler { get; } = new ServiceHandler();

        public FanTestContext()
        {
            Services.AddSingleton(ServiceHandler.Configuration);
            Services
                .AddBlazorise(options => options.ChangeTextOnKeyPress = true)
                .AddBootstrapProviders()
                .AddFontAwesomeIcons();
            // Both typed clients get the same Handler instance, so requests from either client
            // land in one Requests list, in call order.
            Services.AddHttpClient<EventsHttpClient>().ConfigurePrimaryHttpMessageHandler(() => Handler);
            Services.AddHttpClient<EventVotesHttpClient>().ConfigurePrimaryHttpMessageHandler(() => Handler);
            Services.AddBlazoredModal();
        }
    }
}
