/*
 * Lists all users with GET "users" and writes a user's is_banned and ga flags back with a form
 * POST. Both go through the shared Client, which carries the sign-in token.
 */
using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    class UsersController
    {
        private Client httpClient;

        public UsersController()
        {
            httpClient = Client.GetInstance();
        }

        public List<User> GetUsers()
        {
            JsonDecoder<Users> jusers = new JsonDecoder<Users>(httpClient.SendRequest("users"));
            jusers.FromJson();
            return jusers.DecodedObject.users;
        }

        /// <summary>
        /// Sends the user's is_banned and ga to the server and returns its reply text.
        /// </summary>
        public string SetStatus(User user)
        {
            // bool.ToString gives "True" or "False", and the form carries them that way, keyed by
            // the user's id. The reply text is returned without being decoded.
            return httpClient.SendPost("users/status",
                new Param { Key = "user_id", Value = user.id.ToString() },
                new Param { Key = "is_banned", Value = user.is_banned.ToString() },
                new Param { Key = "ga", Value = user.ga.ToString() });
        }
    }
}
