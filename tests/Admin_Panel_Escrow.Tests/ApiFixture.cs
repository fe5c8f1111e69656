using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using System;
using System.Linq;
using Xunit;

namespace Admin_Panel_Escrow.Tests
{
    /// <summary>
    /// Starts the API stand-in on a loopback port, points the program at it before the first
    /// Client call, and signs the seeded admin in as LoginForm does.
    /// </summary>
    public class ApiFixture : IDisposable
    {
        public const string Email = "admin@escrow.example";
        public const string Password = "admin-pass";

        private readonly WebApplication api;

        public ApiFixture()
        {
            api = EscrowApi.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            api.Start();
            Environment.SetEnvironmentVariable("ADMIN_PANEL_API", api.Urls.First() + "/api/");
            Assert.True(new Auth(new Admin(Email, Password)).DoLogin());
        }

        public void Dispose()
        {
            api.StopAsync().Wait();
        }
    }

    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture> { }
}
