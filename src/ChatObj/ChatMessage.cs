using Admin_Panel_Escrow.Objects;
using System.Windows;
using System.Windows.Controls;

namespace Admin_Panel_Escrow.ChatObj
{
    /// <summary>
    /// What every chat message shows: who wrote it, its text and its time.
    /// </summary>
    public abstract class ChatMessage : IMessage
    {
        protected User author;
        protected string text;
        protected string created_at;

        protected ChatMessage(User author, string text, string created_at)
        {
            this.author = author;
            this.text = text;
            this.created_at = created_at;
        }

        public abstract void SendMessage();

        /// <summary>
        /// Top-aligned, as Chat stacks the labels by their top margins.
        /// </summary>
        public TextBlock GetMessageLable()
        {
            return new TextBlock()
            {
                Text = author.name + ": " + text + "\n" + created_at,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Top
            };
        }
    }
}
