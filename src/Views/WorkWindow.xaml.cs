/*
 * Main admin window. On load it takes deals, deposits, open, active and closed disputes, and users
 * from Data, copies each deal's nested values onto flat properties, binds the lists to six grids
 * and fills total fields. Double-clicking a grid row opens a card for that user, deal or dispute,
 * and disputes first get their deal, user and arbiter linked. Refresh reloads the data and rebinds
 * everything, and the search box filters the user grid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.Objects.DealObjects;
using Admin_Panel_Escrow.HttpDataFeed;

namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для WorkWindow.xaml
    /// </summary>
    public partial class WorkWindow : Window
    {
        /// <summary>
        /// Set in loadData; Refresh_Click and the search handler use it and expect the window to
        /// have loaded first.
        /// </summary>
        Data _data;
        public String Token { get; set; }

        public List<Deal> Deals { get; set; }
        public List<Deposit> Deposits { get; set; }
        public List<Disput> DisputsOpen { get; set; }
        public List<Disput> DisputsActive { get; set; }
        public List<Disput> DisputsClosed { get; set; }
        public List<User> Users { get; set; }
             
        public WorkWindow()
        {
            InitializeComponent();
           
   
        }

        /// <summary>
        /// Data is loaded on Loaded rather than in the constructor, so the grids from
        /// InitializeComponent already exist.
        /// </summary>
        private void TableWindow_Loaded(object sender, RoutedEventArgs e)
        {
            loadData();
            }
           

        private void loadData()
        {
            // Each list property below takes the list that this Data object exposes, and the grids
            // and the later lookups all use those lists.
            _data = Data.Instatiate();
            Deals = _data.Deals;
            DisputsOpen = _data.OpenDisputs;
            DisputsActive = _data.ActiveDisputs;
            DisputsClosed = _data.CloseDisputs;
            Deposits = _data.Deposits;
            Users = _data.Users;

            // Copies nested deal values onto properties the grid shows. A deal whose data,
            // direction, crypto, fiat or users entries are null throws here, and CryptoUser or
            // FiatUser is null when no user has the matching id.
            foreach (Deal deal in Deals)
            {
                deal.amount = deal.data.start_amount;
                deal.direction = deal.data.direction.name;
                deal.crypto = deal.data.crypto.name;
                deal.fiat = deal.data.fiat.name;
                deal.CryptoUser = Users.Find(x => x.id == deal.users.crypto.id);
                deal.FiatUser = Users.Find(x => x.id == deal.users.fiat.id);
            }

            // Stops each grid from showing the blank new-item row, so users cannot add records
            // through the grids.
            UsersTable.CanUserAddRows = false;
            OpenDisputsTable.CanUserAddRows = false;
            ActiveDisputsTable.CanUserAddRows = false;
            CloseDisputsTable.CanUserAddRows = false;
            DealTable.CanUserAddRows = false;
            DepositsTable.CanUserAddRows = false;

            // DealTable is not included here, so its column generation keeps whatever setting it
            // already had.
            UsersTable.AutoGenerateColumns = false;
            DepositsTable.AutoGenerateColumns = false;
            OpenDisputsTable.AutoGenerateColumns = false;
            CloseDisputsTable.AutoGenerateColumns = false;
            ActiveDisputsTable.AutoGenerateColumns = false;

            DepositsTable.ItemsSource = Deposits;
            OpenDisputsTable.ItemsSource = DisputsOpen;
            ActiveDisputsTable.ItemsSource = DisputsActive;
            CloseDisputsTable.ItemsSource = DisputsClosed;
            DealTable.ItemsSource = Deals;
            UsersTable.ItemsSource = Users;

            // Totals are recomputed on every load, including the one that Refresh_Click starts.
            calculateFounds();
            MessageBox.Show("Данные загружено");

        }
        /// <summary>
        /// Builds nine totals for BTC, ETH and XRP: the available balance across every user's
        /// purses, the start amounts of opened deals, and the fees of completed deals. Any other
        /// currency is ignored, and a new purse request is made for each user, so the number of
        /// requests grows with the number of users.
        /// </summary>
        private void calculateFounds()
        {

            double SumBTCDeal = 0;
            double SumXRPDeal = 0;
            double SumETHDeal = 0;

            double SumBTCProfit = 0;
            double SumETHProfit = 0;
            double SumXRPProfit = 0;


            double PurseBTCSum = 0;
            double PurseXRPSum = 0;
            double PurseETHSum = 0;

            // Parsing uses "." as the decimal separator whatever the system culture is, so "0.015"
            // reads as 0.015; text that is not a number throws FormatException and stops the whole
            // calculation.
            IFormatProvider provider = new NumberFormatInfo { NumberDecimalSeparator = "."};

            foreach (User user in Users)
            {
                
                PurseRequest reqPurse = new PurseRequest();
                foreach (Purse purse in reqPurse.GetPurse(user.id))
                {

                    // Purses are matched on currency_name, while the deals below are matched on
                    // data.crypto.code.
                    switch (purse.currency_name)
                    {
                        case "BTC":
                            PurseBTCSum += Double.Parse(purse.available, provider);
                            break;
                        case "XRP":
                            PurseXRPSum += Double.Parse(purse.available, provider);
                            break;
                        case "ETH":
                            PurseETHSum += Double.Parse(purse.available, provider);
                            break;
                        default:
                            break;
                    }
                  
                }               
            }

            foreach (Deal deal in Deals)
            {

                // An opened deal adds its amount, the start_amount copied in loadData, and a
                // completed deal adds its fee; other statuses add nothing, and a null status
                // throws. For example, two opened BTC deals of "0.5" and "0.25" put 0.75 in
                // Deal_BTC.
                if (deal.status.Equals("opened")) {

                    switch (deal.data.crypto.code)
                    {
                        case "BTC":
                            SumBTCDeal += Double.Parse(deal.amount, provider);
                            break;
                        case "ETH":
                            SumETHDeal += Double.Parse(deal.amount, provider);
                            break;
                        case "XRP":
                            SumXRPDeal += Double.Parse(deal.amount, provider);
                            break;
                        default:
                            break;
                    }

                }
                if (deal.status.Equals("completed"))
                {

                    switch (deal.data.crypto.code)
                    {
                        case "BTC":
                            SumBTCProfit += Double.Parse(deal.fee, provider);
                            break;
                        case "ETH":
                            SumETHProfit += Double.Parse(deal.fee, provider);
                            break;
                        case "XRP":
                            SumXRPProfit += Double.Parse(deal.fee, provider);
                            break;
                        default:
                            break;
                    }

                }


            }

            // ToString uses the current culture, so a total can be shown with a comma even though
            // its inputs were parsed with a dot.
            Deal_BTC.Text = SumBTCDeal.ToString();
            Deal_ETH.Text = SumETHDeal.ToString();
            Deal_XRP.Text = SumXRPDeal.ToString();

            Profit_BTC.Text = SumBTCProfit.ToString();
            Profit_ETH.Text = SumETHProfit.ToString();
            Profit_XRP.Text = SumXRPProfit.ToString();

            Purses_BTC.Text = PurseBTCSum.ToString();
            Purses_XRP.Text = PurseXRPSum.ToString();
            Purses_ETH.Text = PurseETHSum.ToString();

        }

        private void UsersTable_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void UsersTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The as cast yields null when no row is selected, and the check below then skips
            // opening a card.
            User user = UsersTable.SelectedItem as User;
            if (user != null)
            {
                UserCard card = new UserCard(user);
                card.Show();
            }
            

        }

        private void Logout_Click(object sender, RoutedEventArgs e)
        {

        }

        private void DealTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Deal deal = DealTable.SelectedItem as Deal;
           
            if (deal != null)
            {
                DealCard card = new DealCard(deal);
                card.Show();
            }
                       
        }


        private void ActiveDisputsTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Disput disput = ActiveDisputsTable.SelectedItem as Disput;
            if (disput != null)
            {
                // All three dispute grids use the same path, and generateDisput attaches the
                // related objects before the card is built.
                DisputCard card = new DisputCard(generateDisput(disput));
                card.Show();
            }
            
        }

        private void OpenDisputsTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Disput disput = OpenDisputsTable.SelectedItem as Disput;
            if (disput != null)
            {
                DisputCard card = new DisputCard(generateDisput(disput));
                card.Show();
            }

        }

        private void CloseDisputsTable_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            Disput disput = CloseDisputsTable.SelectedItem as Disput;
            if (disput != null)
            {
                DisputCard card = new DisputCard(generateDisput(disput));
                card.Show();
            }
        }
        /// <summary>
        /// Finds the deal by deal_id, the opening user by user_id, and the arbiter by comparing
        /// each user id's string form with arbiter_id; if a lookup fails, that link is null. It
        /// changes and returns the same Disput object, so the grid row keeps these links
        /// afterwards.
        /// </summary>
        private Disput generateDisput(Disput selectedDisput)
        {

            Deal dispDeal = Deals.Find(x => x.id == selectedDisput.deal_id);
            User disputUser = Users.Find(x => x.id == selectedDisput.user_id);
            User disputArbitr = Users.Find(x => x.id.ToString() == selectedDisput.arbiter_id);
            
            
            selectedDisput.DisputDeal = dispDeal;
            selectedDisput.DisputUser = disputUser;
            selectedDisput.DisputArbitr = disputArbitr;
            
            return selectedDisput;
        }
        private void Sinc_Click(object sender, RoutedEventArgs e)
        {

        }

        private void IdFound_Click(object sender, RoutedEventArgs e)
        {
                FoundBy foundWindow = new FoundBy();
                foundWindow.Show();
 
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Asks Data to refresh and then runs loadData again, which rebinds every grid and
            // recomputes the totals.
            _data.Refresh();
            loadData();
        }

        private void FiltersBut_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Filters the user grid on each key release, once the key's text is in the box; an empty or
        /// blank box restores the full list. Contains is case-sensitive and throws if a user has a
        /// null name, email or created_at.
        /// </summary>
        private void SearchInput_KeyDown(object sender, KeyEventArgs e)
        {

            if (String.IsNullOrWhiteSpace(SearchInput.Text))
            {

                // Binds straight back to _data.Users, the same list that loadData gave to the
                // grid.
                UsersTable.ItemsSource = _data.Users;
            }
            else
            {

                // Typing "an" keeps users whose name, email or created_at contains "an". ToList
                // makes a fixed list, so the grid does not run the query again.
                var items = from user in _data.Users where user.name.Contains(SearchInput.Text) || user.email.Contains(SearchInput.Text) || user.created_at.Contains(SearchInput.Text) select user;
                UsersTable.ItemsSource = items.ToList();

            }


        }
    }
}
