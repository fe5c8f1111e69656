/*
 * Fetches the deposit list from the server through the shared Client and takes it out of the JSON
 * response wrapper.
 */
using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects;
using Admin_Panel_Escrow.Objects;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    class DepositController
    {
        private Client httpClient;

        public DepositController()
        {
            httpClient = Client.GetInstance();
        }

        public List<Deposit> GetDeposits()
        {
            JsonDecoder<Deposits> jdepos =  new JsonDecoder<Deposits>(httpClient.SendRequest("depos"));

            // FromJson is called before DecodedObject is read, and only the deposits list is
            // returned while the status field goes unchecked.
            jdepos.FromJson();

            return jdepos.DecodedObject.deposits;
        }
    }
}
