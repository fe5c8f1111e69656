/*
 * Fetches one user's balances with GET "purses" and the user_id as its query, through the shared
 * Client, which carries the sign-in token. The reply is decoded into Purses, and only its purse
 * list is handed back.
 */
using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    class PurseRequest
    {
        private Client httpClient;

        public PurseRequest()
        {
            httpClient = Client.GetInstance();
        }

        /// <summary>
        /// The balances of one user, one purse per currency.
        /// </summary>
        public List<Purse> GetPurse(int userId)
        {
            JsonDecoder<Purses> jpurses = new JsonDecoder<Purses>(httpClient.SendRequest("purses", new Param { Key = "user_id", Value = userId.ToString() }));
            jpurses.FromJson();
            return jpurses.DecodedObject.purses;
        }
    }
}
