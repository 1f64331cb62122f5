/*
 * Starts the fan web app in the browser. It registers Blazorise with Bootstrap and Font Awesome,
 * the modal service, and HTTP clients aimed at the host's base address, then builds and runs the
 * host.
 */
using Blazored.Modal;
using Blazorise;
using Blazorise.Bootstrap;
using Blazorise.Icons.FontAwesome;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using VelroLix.Fan.HttpClients;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelroLix.Fan
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.Services
                .AddBlazorise(options =>
                {
                    // Blazorise text inputs update their bound value on every key press.
                    options.ChangeTextOnKeyPress = true;
                })
                .AddBootstrapProviders()
                .AddFontAwesomeIcons();

            builder.RootComponents.Add<App>("app");

            // A plain HttpClient for components that inject it directly.
            builder.Services.AddScoped(sp => new HttpClient
            {
                BaseAddress = new Uri(builder.HostEnvironment.BaseAddress)
            });

            // The typed clients send their requests to the same origin that served the app.
            builder.Services.AddHttpClient<EventsHttpClient>(client =>
                client.BaseAddress = new Uri(builder.HostEnvironment.BaseAddress));

            builder.Services.AddHttpClient<EventVotesHttpClient>(client =>
                client.BaseAddress = new Uri(builder.HostEnvironment.BaseAddress));

            builder.Services.AddBlazoredModal();

            var host = builder.Build();

            // These calls need the built service provider, so they come after Build.
            host.Services
                .UseBootstrapProviders()
                .UseFontAwesomeIcons();

            await host.RunAsync();
        }
    }
}
