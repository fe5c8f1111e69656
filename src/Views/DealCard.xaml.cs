/*
 * Shows one deal in a window of text fields, with two buttons that open a UserCard for the deal's
 * crypto-side and fiat-side users. The constructor only stores the deal and reads the shared Data
 * instance. The fields are filled in the Loaded handler, once the XAML controls exist. Each user
 * button is enabled only when that user is present, so the click handlers receive a non-null user.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Admin_Panel_Escrow.Objects.DealObjects;

using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects.OptionalObjects;
using static Admin_Panel_Escrow.Objects.Media;

namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для DealCard.xaml
    /// </summary>
    public partial class DealCard : Window
    {
        /// <summary>
        /// Points at the deal list of the shared Data singleton, read once in the constructor.
        /// </summary>
        private List<Deal> deals;
        private Data _data;
        private string token;


        private Deal selectedDeal { get; set; }


        /// <summary>
        /// Needs a non-null deal, because Window_Loaded dereferences it without a check.
        /// </summary>
        public DealCard(Deal selectedDeal)
        {
            InitializeComponent();
            _data = Data.GetInstance();
            this.selectedDeal = selectedDeal;
            deals = _data.Deals;
        }

        /// <summary>
        /// Fields are filled on Loaded rather than in the constructor. Every nested part of data
        /// (location, direction, exchange, fiat, crypto) must be non-null, or this handler throws; a
        /// missing user leaves its button blank and disabled.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Address.Text = selectedDeal.data.location.country.name + ", " + selectedDeal.data.location.state.name + ", " + selectedDeal.data.location.city.name;
            Direction.Text = "Name: " + selectedDeal.data.direction.name + " | Code: " + selectedDeal.data.direction.code + " | Id: " + selectedDeal.data.direction.id ;
            Exchange.Text  = "Name: " + selectedDeal.data.exchange.name + " | Id: " + selectedDeal.data.exchange.id;
            Fiat.Text      = "Name: " + selectedDeal.data.fiat.name + " | Code: " + selectedDeal.data.fiat.code+ " | Id: " + selectedDeal.data.fiat.id ;
            Crypto.Text    = "Name: " + selectedDeal.data.crypto.name + " | Code: " + selectedDeal.data.crypto.code + " | Id: " + selectedDeal.data.crypto.id;
            Type.Text      = selectedDeal.type;
            Fee.Text       = selectedDeal.fee;
            Price.Text     = selectedDeal.price;
            Amount.Text    = selectedDeal.amount;
            Created.Text   = selectedDeal.created_at;
            Updated.Text   = selectedDeal.updated_at;
            Expired.Text   = selectedDeal.must_be_expired_at;
            Status.Text    = selectedDeal.status;
            // Countdown and Id are not strings, so they are converted for display.
            Countdown.Text = selectedDeal.countdown.ToString();
            Id.Text        = selectedDeal.id.ToString();
            // The null-conditional leaves the button without a caption when a party is absent, and
            // the two lines after disable it in the same case.
            CryptoUserBtn.Content = selectedDeal.CryptoUser?.name;
            FiatUserBtn.Content = selectedDeal.FiatUser?.name;
            CryptoUserBtn.IsEnabled = selectedDeal.CryptoUser != null;
            FiatUserBtn.IsEnabled = selectedDeal.FiatUser != null;
        }

        /// <summary>
        /// Each click opens a new, non-modal UserCard, so repeated clicks open several windows for
        /// the same user.
        /// </summary>
        private void CryptoUserBtn_Click(object sender, RoutedEventArgs e)
        {
            UserCard userWindow = new UserCard(selectedDeal.CryptoUser);
            userWindow.Show();
        }

        private void FiatUserBtn_Click(object sender, RoutedEventArgs e)
        {
            UserCard userWindow = new UserCard(selectedDeal.FiatUser);
            userWindow.Show();
        }
    }
}
