/*
 * Reads and changes disputes through the shared Client, so every request carries the token that
 * sign-in set. Lists come from GET "disputes" filtered by status, and a dispute's chat from GET
 * "disputes/chat". Closing goes as a form POST whose reply text is returned undecoded.
 * GetOldMessage and GetFiles each fetch the whole chat anew, so showing both costs two requests.
 */
using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;
using static Admin_Panel_Escrow.Objects.Media;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    class DisputsController
    {
        private Client httpClient;

        public DisputsController()
        {
            httpClient = Client.GetInstance();
        }

        /// <summary>
        /// Disputes in one state: "open", "active" or "closed".
        /// </summary>
        public List<Disput> GetDisputs(string status)
        {
            JsonDecoder<Disputs> jdisputs = new JsonDecoder<Disputs>(httpClient.SendRequest("disputes", new Param { Key = "status", Value = status }));
            // FromJson must run before DecodedObject is read, because until then it holds null.
            jdisputs.FromJson();
            return jdisputs.DecodedObject.disputes;
        }

        public string CloseDisput(int disputId)
        {
            return httpClient.SendPost("disputes/close", new Param { Key = "dispute_id", Value = disputId.ToString() });
        }

        public List<MsgBody> GetOldMessage(int disputId)
        {
            return getChat(disputId).messages;
        }

        public List<File> GetFiles(int disputId)
        {
            return getChat(disputId).files;
        }

        private Media getChat(int disputId)
        {
            JsonDecoder<Media> jmedia = new JsonDecoder<Media>(httpClient.SendRequest("disputes/chat", new Param { Key = "dispute_id", Value = disputId.ToString() }));
            jmedia.FromJson();
            return jmedia.DecodedObject;
        }
    }
}
