/*
 * These tests check the lists the main window draws from. Data.Instatiate must fill users,
 * deposits, deals and the three dispute lists, with every deal's parties among the loaded users.
 * Refresh must replace the deposit list. PurseRequest must give one user's balances per currency.
 */
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Admin_Panel_Escrow.Tests
{
    [Collection("api")]
    public class MainWindowTests
    {
        [Fact]
        public void InstatiateFillsEveryListFromTheServer()
        {
            Data data = Data.Instatiate();

            Assert.Contains(data.Users, x => x.email == ApiFixture.Email);
            Assert.All(data.Deposits, x => Assert.NotNull(x.currency_name));
            // Assert.All above also passes on an empty list, so NotEmpty is needed to make the
            // currency check mean anything.
            Assert.NotEmpty(data.Deposits);
            Assert.All(data.Deals, x =>
            {
                Assert.NotNull(x.data.location.city.name);
                Assert.NotNull(x.data.crypto.code);
                Assert.NotNull(x.data.start_amount);
                // Each deal's crypto and fiat parties must be among the loaded users, so the
                // window can show both of them.
                Assert.Contains(data.Users, u => u.id == x.users.crypto.id);
                Assert.Contains(data.Users, u => u.id == x.users.fiat.id);
            });
            Assert.Contains(data.Deals, x => x.data.crypto.code == "XRP");
            Assert.NotEmpty(data.OpenDisputs);
            Assert.NotEmpty(data.ActiveDisputs);
            Assert.NotEmpty(data.CloseDisputs);
            Assert.All(data.OpenDisputs, x => Assert.Equal("open", x.status));
            Assert.All(data.ActiveDisputs, x => Assert.Equal("active", x.status));
            Assert.All(data.CloseDisputs, x => Assert.Equal("closed", x.status));
        }

        [Fact]
        public void RefreshReloadsDepositsToo()
        {
            Data data = Data.Instatiate();
            List<Deposit> before = data.Deposits;

            data.Refresh();

            // NotSame proves that a new list was loaded, and comparing the ids proves it holds the
            // same deposits in the same order.
            Assert.NotSame(before, data.Deposits);
            Assert.Equal(before.Select(x => x.id), data.Deposits.Select(x => x.id));
        }

        [Fact]
        public void GetPurseGivesOneUsersBalances()
        {
            List<Purse> purses = new PurseRequest().GetPurse(2);

            // Sorting makes the check independent of the order the server returns.
            Assert.Equal(new[] { "BTC", "ETH", "XRP" }, purses.Select(x => x.currency_name).OrderBy(x => x));
            // For example, "0.5" and "12" pass, while "-1", "1e-3" and "" fail.
            Assert.All(purses, x => Assert.Matches(@"^\d+(\.\d+)?$", x.available));
        }
    }
}
