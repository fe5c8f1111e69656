using Admin_Panel_Escrow.Objects;

namespace Admin_Panel_Escrow.ChatObj
{
    /// <summary>
    /// A message of the user who opened the dispute.
    /// </summary>
    public class ClientMessage : ChatMessage
    {
        public ClientMessage(User user, string text, string created_at) : base(user, text, created_at) { }

        /// <summary>
        /// The user writes from the exchange itself, so the panel has nothing to send.
        /// </summary>
        public override void SendMessage() { }
    }
}
