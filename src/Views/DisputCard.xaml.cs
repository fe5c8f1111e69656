/*
 * Shows one dispute and lets an admin join it, open its chat, accept or cancel the linked deal and
 * close the dispute. On Loaded the action buttons are enabled only when the dispute already has an
 * arbiter id; otherwise only the join button is. Joining creates a PusherController for the
 * dispute id, records the current admin as arbiter on the dispute object and refreshes the shared
 * Data instance. After that it enables the same buttons as an assigned dispute. The deal and
 * dispute actions each build a fresh controller and show its returned string in a message box.
 */
using Admin_Panel_Escrow.Objects.OptionalObjects;
using System.Collections.Generic;
using System.Windows;

using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.PushCl;
using Admin_Panel_Escrow.Objects.DealObjects;
using Admin_Panel_Escrow.Objects;


namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для DisputCard.xaml
    /// </summary>
    public partial class DisputCard : Window
    {
        private List<Deal> deals;
        private Disput currentDisput;
        private Data _data;

        /// <summary>
        /// Set by JoinDisp_Click or StartDispButt_Click, and each call replaces it with a new
        /// controller for this dispute's id.
        /// </summary>
        private PusherController pusherController;

        public DisputCard(Disput currentDisput)
        {
            InitializeComponent();
            _data = Data.GetInstance();
            this.currentDisput = currentDisput;
            deals = _data.Deals;

        }

        private void DisputWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // DisputUser and DisputDeal are dereferenced directly, so both must be set before the
            // window loads.
            UserBut.Content = currentDisput.DisputUser.name;
            UserDeal.Content = currentDisput.DisputDeal.id;
            DisputId.Text = currentDisput.id.ToString();
            DisputType.Text = currentDisput.type;
            TextMessage.Text = currentDisput.message;
            Created.Text = currentDisput.created_at;
            Status.Text = currentDisput.status;
            ArbitrId.Text = currentDisput.arbiter_id;
            Solution.Text = currentDisput.solution;
            // A null arbiter id marks a dispute that has not been joined, so every action except
            // joining stays disabled.
            if ( currentDisput.arbiter_id == null) {
                StartDispButt.IsEnabled = false;
                AcceptDeal.IsEnabled = false;
                DeclineDeal.IsEnabled = false;
                CloseDisput.IsEnabled = false;
                JoinDisp.IsEnabled = true;
            }
            else {
                StartDispButt.IsEnabled = true;
                AcceptDeal.IsEnabled = true;
                DeclineDeal.IsEnabled = true;
                CloseDisput.IsEnabled = true;
                JoinDisp.IsEnabled = false;
            }
        }

        private void UserBut_Click(object sender, RoutedEventArgs e)
        {
            UserCard userWindow = new UserCard(currentDisput.DisputUser);
            userWindow.Show();
        }

        private void UserDeal_Click(object sender, RoutedEventArgs e)
        {
            DealCard dealWindow = new DealCard(currentDisput.DisputDeal);
            dealWindow.Show();
        }

        private void StartDispButt_Click(object sender, RoutedEventArgs e)
        {
            // A new controller is made on each click and passed, together with the dispute, to the
            // chat window.
            pusherController = new PusherController(currentDisput.id);
            if (pusherController != null) {
                Chat chatWindow = new Chat(currentDisput, pusherController);
                chatWindow.Show();
            }
            else {
                MessageBox.Show("Сначала подключитесь к диспуту.");
            }
        }

        private void AcceptDeal_Click(object sender, RoutedEventArgs e)
        {
            DealsController dealsRequest = new DealsController();
            // Passes the dispute's id and shows the controller's returned text unchanged.
            MessageBox.Show(dealsRequest.AcceptDeal(currentDisput.id));
        }

        private void DeclineDeal_Click(object sender, RoutedEventArgs e)
        {
            DealsController dealsRequest = new DealsController();
            MessageBox.Show(dealsRequest.CancleDeal(currentDisput.id));
        }

        private void CloseDisput_Click(object sender, RoutedEventArgs e)
        {
            DisputsController disputsRequest = new DisputsController();
            MessageBox.Show(disputsRequest.CloseDisput(currentDisput.id));
        }

        private void JoinDisp_Click(object sender, RoutedEventArgs e)
        {
            User admin = Client.admin.GetCurrentAdmin();
            pusherController = new PusherController(currentDisput.id);
            pusherController.setActive();
            StartDispButt.IsEnabled = true;
            AcceptDeal.IsEnabled = true;
            DeclineDeal.IsEnabled = true;
            CloseDisput.IsEnabled = true;
            JoinDisp.IsEnabled = false;
            // Setting arbiter_id here matches the state that Loaded checks, so the dispute agrees
            // with the buttons just enabled.
            currentDisput.DisputArbitr = admin;
            currentDisput.arbiter_id = admin.id.ToString();
            _data.Refresh();
        }
    }
}
