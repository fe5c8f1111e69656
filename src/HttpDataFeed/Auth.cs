using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects;
using System.Net.Http;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    /// <summary>
    /// Signs an admin in; on success the token goes to Client.Token and the admin to Client.admin.
    /// </summary>
    class Auth
    {
        private Admin admin;

        public Auth(Admin admin)
        {
            this.admin = admin;
        }

        /// <summary>
        /// Answers false when the server refuses the e-mail and password or cannot be reached.
        /// </summary>
        public bool DoLogin()
        {
            Client httpClient = Client.GetInstance();
            string reply;
            try
            {
                reply = httpClient.SendPost("login",
                    new Param { Key = "email", Value = admin.Email },
                    new Param { Key = "password", Value = admin.Password });
            }
            catch (HttpRequestException)
            {
                return false;
            }
            JsonDecoder<Login> jlogin = new JsonDecoder<Login>(reply);
            jlogin.FromJson();
            if (jlogin.DecodedObject.token == null)
            {
                return false;
            }
            httpClient.Token = jlogin.DecodedObject.token;
            Client.admin = admin;
            return true;
        }
    }
}
