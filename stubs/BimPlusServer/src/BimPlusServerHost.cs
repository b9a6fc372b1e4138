// Part of the stand-in for the remote BIM server: starts it in-process on 127.0.0.1 at a free port.
using System;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace BimPlusServer
{
    /// <summary>
    /// A running stand-in server. It accepts the one user and password it was started with and
    /// keeps everything it is sent in memory until it is disposed.
    /// </summary>
    /// <example>
    /// using (var server = BimPlusServerHost.Start("user", "secret"))
    /// {
    ///     var info = new BimPlusApiConnectionInfo("user", "secret", false, server.ApiUrl, null, server.TeamSlug);
    /// }
    /// </example>
    public sealed class BimPlusServerHost : IDisposable
    {
        private readonly WebApplication app;

        private BimPlusServerHost(WebApplication app, string apiUrl, string teamSlug)
        {
            this.app = app;
            ApiUrl = apiUrl;
            TeamSlug = teamSlug;
        }

        /// <summary>
        /// The base address to give the client, e.g. "http://127.0.0.1:41234" (no trailing slash).
        /// </summary>
        public string ApiUrl { get; }

        /// <summary>
        /// The slug of the server's one team.
        /// </summary>
        public string TeamSlug { get; }

        /// <summary>
        /// Starts a server for <paramref name="user"/> with <paramref name="password"/> and one team
        /// <paramref name="teamSlug"/>, listening on 127.0.0.1 at a port the system picks.
        /// </summary>
        public static BimPlusServerHost Start(string user, string password, string teamSlug = "stand-in-team")
        {
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ApplicationName = typeof(BimPlusServerHost).Assembly.GetName().Name, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(options => options.Listen(IPAddress.Loopback, 0));
            var app = builder.Build();
            BimPlusRoutes.Map(app, new BimPlusStore(user, password, teamSlug));
            app.StartAsync().GetAwaiter().GetResult();
            return new BimPlusServerHost(app, app.Urls.First().TrimEnd('/'), teamSlug);
        }

        /// <summary>
        /// Stops the server; what it held is gone.
        /// </summary>
        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
        }
    }
}
