// Stands in for the Blazorise packages (Blazorise, Blazorise.Bootstrap, Blazorise.Icons.FontAwesome):
// the registration calls that the Fan app's Program chains.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Blazorise
{
    public class BlazoriseOptions
    {
        public bool ChangeTextOnKeyPress { get; set; }
    }

    public enum Color
    {
        Warning
    }

    public static class Config
    {
        public static IServiceCollection AddBlazorise(this IServiceCollection services, Action<BlazoriseOptions> configureOptions)
        {
            var options = new BlazoriseOptions();
            configureOptions(options);
            return services.AddSingleton(options);
        }
    }
}

namespace Blazorise.Bootstrap
{
    /// <summary>
    /// The stand-in's components write Bootstrap's classes themselves, so there is no provider to add.
    /// </summary>
    public static class Config
    {
        public static IServiceCollection AddBootstrapProviders(this IServiceCollection services) => services;

        public static IServiceProvider UseBootstrapProviders(this IServiceProvider serviceProvider) => serviceProvider;
    }
}

namespace Blazorise.Icons.FontAwesome
{
    /// <summary>
    /// No component of the stand-in draws an icon, so there is no icon provider to add.
    /// </summary>
    public static class Config
    {
        public static IServiceCollection AddFontAwesomeIcons(this IServiceCollection services) => services;

        public static IServiceProvider UseFontAwesomeIcons(this IServiceProvider serviceProvider) => serviceProvider;
    }
}
