using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;

namespace Admin_Panel_Escrow.PushCl
{
    class ChatController
    {
        private Client httpClient;

        public ChatController()
        {
            httpClient = Client.GetInstance();
        }

        /// <summary>
        /// Asks the server to make the signed-in admin the dispute's arbiter; returns its reply text.
        /// </summary>
        public string Join(int disputeId)
        {
            return httpClient.SendPost("disputes/join", new Param { Key = "dispute_id", Value = disputeId.ToString() });
        }
    }
}
