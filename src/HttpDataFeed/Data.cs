/*
 * Keeps one shared in-memory copy of the server's users, deals, deposits and disputes, with
 * disputes split into open, closed and active lists. The first call to Instatiate builds it by
 * asking each controller for its list. Refresh repeats the same fetches and reassigns every list.
 * GetInstance returns null until Instatiate has run once.
 */
using Admin_Panel_Escrow.Objects;
using Admin_Panel_Escrow.Objects.DealObjects;
using System.Collections.Generic;


namespace Admin_Panel_Escrow.HttpDataFeed
{
    class Data
    {
        /// <summary>
        /// Set only by Instatiate, then returned to every caller of Instatiate and GetInstance.
        /// </summary>
        private static Data serverData = null;
        
        private Client http_client;

        public List<User> Users { get; set; }

        public List<Deal> Deals { get; set; }

        public List<Deposit> Deposits { get; set; }

        public List<Disput> OpenDisputs { get; set; }

        public List<Disput> CloseDisputs { get; set; }


        
        public List<Disput> ActiveDisputs { get; set; }

        

        /// <summary>
        /// Private, so Instatiate is the only way to create the shared copy.
        /// </summary>
        private Data(Client http_client)
        {
            this.http_client = http_client;

            DepositController dc = new DepositController();

            Deposits = dc.GetDeposits();


            UsersController rc = new UsersController();

            Users = rc.GetUsers();

            DealsController dlc = new DealsController();

            Deals = dlc.GetDeals();

            DisputsController dc2 = new DisputsController();
            // Each dispute status is a separate request, so building the object takes three
            // dispute calls.
            this.OpenDisputs = dc2.GetDisputs("open");
            this.CloseDisputs = dc2.GetDisputs("closed");
            this.ActiveDisputs = dc2.GetDisputs("active");

        }

        public static Data Instatiate()
        {
            if(serverData == null)
            {
                serverData = new Data(Client.GetInstance());

                return serverData;
            } else
            {
                return serverData;
            }
        }

        /// <summary>
        /// Repeats the constructor's fetches in the same order and replaces each list property with
        /// the new result.
        /// </summary>
        public void Refresh()
        {
            DepositController dc = new DepositController();

            Deposits = dc.GetDeposits();

            UsersController rc = new UsersController();

            Users = rc.GetUsers();

            DealsController dlc = new DealsController();

            Deals = dlc.GetDeals();
            DisputsController dc2 = new DisputsController();
            this.OpenDisputs = dc2.GetDisputs("open");
            this.CloseDisputs = dc2.GetDisputs("closed");
            this.ActiveDisputs = dc2.GetDisputs("active");

        }

        /// <summary>
        /// Never creates the instance, so it returns null if Instatiate has not been called yet.
        /// </summary>
        public static Data GetInstance()
        {
            return serverData;
        }


    }
}
