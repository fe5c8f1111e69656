/*
 * Opens a UserCard or DealCard for a record found in the shared Data lists, chosen by the IdType
 * selector and the text in IdText. When nothing is found, a message is shown instead of a window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Admin_Panel_Escrow.Objects.DealObjects;
using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects.OptionalObjects;

namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для FoundBy.xaml
    /// </summary>
    public partial class FoundBy : Window
    {
        public FoundBy()
        {
            InitializeComponent();
        }

        private void FindBut_Click(object sender, RoutedEventArgs e)
        {
            Data data = Data.GetInstance();
            List<User> users = data.Users;
            List<Deal> deals = data.Deals;
            // Index 0 searches users by exact email match and index 1 searches deals by integer
            // id. Any other index, including -1 when nothing is chosen, shows a message.
            switch (IdType.SelectedIndex) {
                case 0:
                    User currentUser = users.Find(x => x.email == IdText.Text);
                    openUserCard(currentUser);
                    break;
                case 1:
                    int dealId;
                    // Text that is not an int, such as "12a", gives null, which openDealCard
                    // reports as not found.
                    Deal currentDeal = Int32.TryParse(IdText.Text, out dealId) ? deals.Find(x => x.id == dealId) : null;
                    openDealCard(currentDeal);
                    break;
                default:
                    MessageBox.Show("Категория поиска не задана");
                    break;
            }
        }

        private void openUserCard(User user)
        {
            if (user != null) {
                UserCard userCard = new UserCard(user);
                userCard.Show();
            } else {
                MessageBox.Show("Пользователь с таким ИД не обнаружен");
            }
        }

        private void openDealCard(Deal deal)
        {
            if (deal != null) {
                DealCard dealCard = new DealCard(deal);
                dealCard.Show();
            } else {
                MessageBox.Show("Сделка с таким ИД не обнаружена");
            }
        }
    }
}
