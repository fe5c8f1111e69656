/*
 * These tests check that each card action changes the server's state, by reading that state back
 * through the same controllers the program uses. They share the "api" collection, so all of them
 * run against one started API with the admin already signed in. Each test works on its own
 * dispute, so the tests do not depend on the order in which they run.
 */
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.PushCl;
using System;
using System.Linq;
using Xunit;

namespace Admin_Panel_Escrow.Tests
{
    /// <summary>
    /// Each test acts on its own seeded dispute: 1 is open, 3, 4 and 5 are active on deals 6, 7
    /// and 8.
    /// </summary>
    [Collection("api")]
    public class CardActionTests
    {
        [Fact]
        public void SetStatusStoresBanAndGa()
        {
            UsersController controller = new UsersController();
            User user = controller.GetUsers().Single(x => x.id == 4);
            // Both flags are flipped rather than set to fixed values, so the test checks a real
            // change whatever user 4 starts with, and it still passes when run again.
            user.is_banned = !user.is_banned;
            user.ga = !user.ga;

            Assert.False(String.IsNullOrEmpty(controller.SetStatus(user)));

            User stored = controller.GetUsers().Single(x => x.id == 4);
            Assert.Equal(user.is_banned, stored.is_banned);
            Assert.Equal(user.ga, stored.ga);
        }

        [Fact]
        public void AcceptCompletesAndCancelCancelsTheDisputedDeal()
        {
            DealsController controller = new DealsController();

            // AcceptDeal and CancleDeal take dispute ids (3 and 4), while the result is read from
            // deals 6 and 7, the deals those disputes are on.
            Assert.False(String.IsNullOrEmpty(controller.AcceptDeal(3)));
            Assert.False(String.IsNullOrEmpty(controller.CancleDeal(4)));

            Assert.Equal("completed", controller.GetDeals().Single(x => x.id == 6).status);
            Assert.Equal("cancelled", controller.GetDeals().Single(x => x.id == 7).status);
        }

        [Fact]
        public void CloseDisputMovesItToTheClosedList()
        {
            Data data = Data.Instatiate();

            Assert.False(String.IsNullOrEmpty(new DisputsController().CloseDisput(5)));
            // The lists in data were filled before the close, so they are reloaded before the
            // check.
            data.Refresh();

            Assert.Contains(data.CloseDisputs, x => x.id == 5);
            Assert.DoesNotContain(data.ActiveDisputs, x => x.id == 5);
        }

        [Fact]
        public void JoinMakesTheAdminTheArbiter()
        {
            Data data = Data.Instatiate();

            new PusherController(1).setActive();
            data.Refresh();

            Disput joined = data.ActiveDisputs.Single(x => x.id == 1);
            // arbiter_id is compared as text, so the admin's numeric id is turned into a string
            // first.
            Assert.Equal(Client.admin.GetCurrentAdmin().id.ToString(), joined.arbiter_id);
            Assert.DoesNotContain(data.OpenDisputs, x => x.id == 1);
        }
    }
}
