using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects;

namespace Admin_Panel_Escrow.ChatObj
{
    /// <summary>
    /// A message of the dispute's arbiter, the signed-in admin.
    /// </summary>
    public class AdminMessage : ChatMessage
    {
        private int disputId;

        public AdminMessage(User arbiter, string text, int disputId) : this(arbiter, text, disputId, null) { }

        public AdminMessage(User arbiter, string text, int disputId, string created_at) : base(arbiter, text, created_at)
        {
            this.disputId = disputId;
        }

        /// <summary>
        /// Posts the text to the dispute's chat; the server stores it as written by the signed-in
        /// admin and hands it on over the live channel.
        /// </summary>
        public override void SendMessage()
        {
            Client.GetInstance().SendPost("disputes/message",
                new Param { Key = "dispute_id", Value = disputId.ToString() },
                new Param { Key = "msg", Value = text });
        }
    }
}
