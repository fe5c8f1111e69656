/*
 * Signs an administrator in, either automatically with credentials read from the saved config when
 * the window loads or with the ones typed into the form. On success it opens the work window and
 * closes this one. Stored credentials use the literal string "null" as the not-remembered marker.
 * A successful login saves the credentials only when Remember is checked, and a failed one
 * overwrites them with that marker.
 */
using System;
using System.Windows;
using Admin_Panel_Escrow.Configs;
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.Views;
using Newtonsoft.Json;

namespace Admin_Panel_Escrow
{
    /// <summary>
    /// Логика взаимодействия для LoginForm.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public string Token { get; set; }
        public MainWindow()
        {
            InitializeComponent();
        }

        public Admin CurrentAdmin
        {
            get; set;
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Config config = new Config();
            config.Load();
            // Auto-login runs only when both fields hold something other than the "null" marker
            // that unRememberMe writes.
            if (!config.Password.Equals("null") && !config.Email.Equals("null"))
            {
                this.CurrentAdmin = new Admin() {
                    Email = config.Email,
                    Password = config.Password
                };
                enter();
            }
        }

        private void Login_Click(object sender, RoutedEventArgs e)
        {
            CurrentAdmin = new Admin()
            {
                Email = this.Email.Text,
                Password = this.Pass.Password
            };
            enter();
        }


        /// <summary>
        /// Both login paths share this method, and it reads CurrentAdmin, so callers must set that
        /// first.
        /// </summary>
        void enter()
        {
            Auth auth = new Auth(this.CurrentAdmin);
            if (auth.DoLogin())
            {
                this.rememberMe();
                WorkWindow wW = new WorkWindow();
                wW.Show();
                this.Close();
            }
            else
            {
                // Resetting both fields to "null" makes the check in Window_Loaded skip auto-login
                // on the next start.
                this.unRememberMe();
                MessageBox.Show("Ошибка подключения");
            }
        }

        void unRememberMe()
        {
            Config config = new Config() {
                Email = "null",
                Password = "null"
            };
            config.Save();
        }

        void rememberMe()
        {
            if (this.Remember.IsChecked.Value)
            {
                Config config = new Config()
                {
                    Email = this.CurrentAdmin.Email,
                    Password = this.CurrentAdmin.Password
                };
                config.Save();
            }
        }
    }
}
