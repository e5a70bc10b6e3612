/*
 * Builds a generic host from the platform's service callback, adds HideItApp as a singleton, and
 * returns the resolved app. The platform's registrations go in first, and only the app outlives
 * this call.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xamarin.Forms;

namespace HideIt.Services
{
    public static class Startup
    {
        public static Application Init(Action<HostBuilderContext, IServiceCollection> nativeConfigureServices)
        {
            var host = new HostBuilder()
                .ConfigureServices(nativeConfigureServices)
                .ConfigureServices(services => services.AddSingleton<HideItApp>())
                .Build();
            return host.Services.GetRequiredService<HideItApp>();
        }
    }
}
