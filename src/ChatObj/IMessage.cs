using System.Windows.Controls;

namespace Admin_Panel_Escrow.ChatObj
{
    /// <summary>
    /// A message of a dispute's chat: it can be sent, and shown as a label in the chat window.
    /// </summary>
    public interface IMessage
    {
        void SendMessage();

        TextBlock GetMessageLable();
    }
}
