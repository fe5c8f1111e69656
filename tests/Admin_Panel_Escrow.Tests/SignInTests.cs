using Admin_Panel_Escrow.Configs;
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using System;
using System.IO;
using Xunit;

namespace Admin_Panel_Escrow.Tests
{
    [Collection("api")]
    public class AuthTests
    {
        [Fact]
        public void SeededAdminSignsIn()
        {
            // The token is cleared first, so a token found afterwards must come from this login
            // and not from the fixture's.
            Client.GetInstance().Token = null;

            Assert.True(new Auth(new Admin() { Email = ApiFixture.Email, Password = ApiFixture.Password }).DoLogin());

            Assert.False(String.IsNullOrEmpty(Client.GetInstance().Token));
            Assert.Equal(ApiFixture.Email, Client.admin.Email);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.False(new Auth(new Admin(ApiFixture.Email, "wrong")).DoLogin());
        }
    }

    public class ConfigTests
    {
        [Fact]
        public void SavedConfigIsWhatANewConfigLoads()
        {
            // The space and the quotes in the password check that saving escapes them and loading
            // restores them exactly.
            new Config() { Email = "admin@escrow.example", Password = "p@ss \"word\"" }.Save();

            Config config = new Config();
            config.Load();

            Assert.Equal("admin@escrow.example", config.Email);
            Assert.Equal("p@ss \"word\"", config.Password);
        }

        [Fact]
        public void NothingSavedLoadsAsNull()
        {
            // File.Delete does not throw when the file is already missing, so this test also
            // passes on a fresh run.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "config.json"));

            Config config = new Config();
            config.Load();

            // With no file present, Load gives the literal text "null", not a null reference.
            Assert.Equal("null", config.Email);
            Assert.Equal("null", config.Password);
        }
    }
}
