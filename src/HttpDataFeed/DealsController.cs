using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects.DealObjects;
using System.Collections.Generic;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    class DealsController
    {
        private Client httpClient;

        public DealsController()
        {
            httpClient = Client.GetInstance();
        }

        public List<Deal> GetDeals()
        {
            JsonDecoder<Deals> jdeals = new JsonDecoder<Deals>(httpClient.SendRequest("deals"));
            jdeals.FromJson();
            return jdeals.DecodedObject.deals;
        }

        /// <summary>
        /// Completes the deal of the dispute with this id and returns the server's reply text.
        /// </summary>
        public string AcceptDeal(int disputId)
        {
            return httpClient.SendPost("deals/accept", new Param { Key = "dispute_id", Value = disputId.ToString() });
        }

        /// <summary>
        /// Cancels the deal of the dispute with this id and returns the server's reply text.
        /// </summary>
        public string CancleDeal(int disputId)
        {
            return httpClient.SendPost("deals/cancel", new Param { Key = "dispute_id", Value = disputId.ToString() });
        }
    }
}
