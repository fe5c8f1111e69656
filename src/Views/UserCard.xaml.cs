/*
 * Shows one user's details, referrals, deals and wallet balances, and lets an admin change the ban
 * and GA flags. The constructor builds the summary text and the referral table from the shared
 * Data instance. Balances and the deal list are loaded in the Loaded handler, which also fetches
 * purses by user id. Double-clicking a deal or a referral opens a further card, and Sinc_Click
 * writes the two checkbox values back to the user before sending them.
 */
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.Objects.DealObjects;
using System.Windows;

using Admin_Panel_Escrow.Views;
using System.Collections.Generic;
using System.Windows.Input;

using Admin_Panel_Escrow.Objects.OptionalObjects;

namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для UserCard.xaml
    /// </summary>

    public partial class UserCard : Window
    {
        private Data _data;
        private List<Deal> deals;
        private User currentUser { get; set; }

        /// <summary>
        /// Users looked up by the ids in currentUser.referrals, in the same order; it stays null
        /// when the user has no referral list.
        /// </summary>
        private List<User> referes;
        public UserCard(User currentUser)
        {
            InitializeComponent();

            _data = Data.GetInstance();
            this.currentUser = currentUser;

            UserData.Text = createUserData();
            deals = _data.Deals;

            if (currentUser.referrals != null) {
                referes = new List<User>();
                foreach (var refer_id in currentUser.referrals) {
                    // Referral ids are strings, so each user's id is converted to a string for the
                    // comparison.
                    User refer = _data.Users.Find(x => x.id.ToString() == refer_id);
                    referes.Add(refer);
                }
                ReferTable.AutoGenerateColumns = false;
                ReferTable.CanUserAddRows = false;
                ReferTable.ItemsSource = referes;
            }
        }

        private string createUserData()
        {
            return $"Id: {currentUser.id}" +
                   $"\nname: {currentUser.name}" +
                   $"\nE-mail: {currentUser.email}" +
                   $"\nService tax rate: {currentUser.service_percent}" +
                   $"\nCreated at: {currentUser.created_at}" +
                   $"\nIs online: {currentUser.is_online}\n";
        }

        private List<Deal> getCurrentUserDeals()
        {
            // XOR keeps deals where the user is exactly one of the two parties. A deal naming the
            // user on both sides is left out, and a null party counts as no match.
            return deals.FindAll(x => (x.FiatUser?.id == currentUser.id) ^ (x.CryptoUser?.id == currentUser.id));
        }

        private void UserWindow_Loaded(object sender, RoutedEventArgs e)
        {
            PurseRequest purseRequest = new PurseRequest();
            List<Purse> purses = purseRequest.GetPurse(currentUser.id);
            UserDeals.ItemsSource = getCurrentUserDeals();
            UserDeals.CanUserAddRows = false;
            Ga.IsChecked = currentUser.ga;
            isBanned.IsChecked = currentUser.is_banned;
            foreach (var purse in purses)
            {

                // Only BTC, ETH and XRP purses are shown. Other currencies are ignored, and a
                // repeated currency overwrites the earlier value.
                switch (purse.currency_name)
                {
                    case "BTC":
                        Balance_BTC.Text = purse.available;
                        break;
                    case "ETH":
                        Balance_ETH.Text = purse.available;
                        break;
                    case "XRP":
                        Balance_XRP.Text = purse.available;
                        break;
                }
            }
        }

        private void UserDeals_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Deal currentElement = UserDeals.SelectedItem as Deal;
            if (currentElement != null) {
                DealCard dealWindow = new DealCard(currentElement);
                dealWindow.Show();
            }
        }

        private void Sinc_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox states are copied into the user object first, so SetStatus sends the
            // values shown on screen.
            currentUser.is_banned = isBanned.IsChecked.Value;
            currentUser.ga = Ga.IsChecked.Value;
            UsersController usrController = new UsersController();
            MessageBox.Show(usrController.SetStatus(currentUser));
        }

        private void ReferTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            User curUser = ReferTable.SelectedItem as User;
            if (curUser != null)
            {
                UserCard secondUser = new UserCard(curUser);
                secondUser.Show();
            }
        }
    }
}
