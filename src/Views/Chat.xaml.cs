/*
 * Shows a dispute's chat. On load it sets the client and deal buttons to open their cards, loads
 * earlier messages, and subscribes to a Pusher presence channel for new messages and file notices.
 * Incoming messages pass through Progress callbacks created on the UI thread, so rendering happens
 * there. AddMessage stacks each label below the previous one by top margin. Messages from the
 * dispute's arbiter render as admin messages, other messages with a user id render as client
 * messages, and messages without one are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Admin_Panel_Escrow.ChatObj;
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.Objects;
using static Admin_Panel_Escrow.Objects.Media;
using Admin_Panel_Escrow.PushCl;
using PusherClient;

namespace Admin_Panel_Escrow.Views
{
    /// <summary>
    /// Логика взаимодействия для Chat.xaml
    /// </summary>
    public partial class Chat : Window
    {
        Disput currentDisput;
        PusherController pusherController;
        PresenceChannel prChannel;
        FilleStorage filleStorage;
        /// <summary>
        /// Labels in display order; the last one fixes the vertical position of the next.
        /// </summary>
        List<TextBlock> messages = new List<TextBlock>();

        public Chat(Disput currentDisput, PusherController p_c)
        {
            InitializeComponent();
            this.currentDisput = currentDisput;
            this.pusherController = p_c;
            // The file storage window opens alongside the chat and is filled as file notices
            // arrive.
            this.filleStorage = new FilleStorage();
            this.filleStorage.Show();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string message = this.MessageText.Text;
            IMessage myMessage = new AdminMessage(currentDisput.DisputArbitr, message, currentDisput.id);
            myMessage.SendMessage();
            this.MessageText.Clear();
        }

        public void AddMessage(IMessage msgObject)
        {
            TextBlock messageLable = msgObject.GetMessageLable();
            if(messages.Count > 0)
            {
                TextBlock lastMess = messages.Last();
                // The next top margin is the previous top plus its rendered height plus 10, so top
                // 40 and height 25 give 75. ActualHeight stays 0 until WPF has laid the label out.
                double lastMessHeight = lastMess.ActualHeight + 10;
                messageLable.Margin = new Thickness(10, lastMess.Margin.Top + lastMessHeight, 10, lastMess.Margin.Bottom);
            } else
            {
                messageLable.Margin = new Thickness(10, 0, 10, 0);
            }
            
            this.ChatField.Children.Add(messageLable);
            this.messages.Add(messageLable);
        }

        void renderMessage(MsgBody msg)
        {
            if(msg.user_id != null)
            {
                if (msg.user_id == currentDisput.arbiter_id)
                {
                    this.AddMessage(new AdminMessage(currentDisput.DisputArbitr, msg.msg, currentDisput.id, msg.created_at));
                }
                else
                {
                    this.AddMessage(new ClientMessage(currentDisput.DisputUser, msg.msg, msg.created_at));
                }
            }
        }

        async void LoadMessages(DisputsController disp_c)
        {
            List<MsgBody> messages = disp_c.GetOldMessage(currentDisput.id);
            var progressOldMessages = new Progress<MsgBody>(msg => {
                this.renderMessage(msg);
            });
            foreach(MsgBody msg in messages)
            {
                ((IProgress<MsgBody>)progressOldMessages).Report(msg);
                // The pause yields the UI thread between reports, letting each label be rendered
                // before the next one reads its height.
                await Task.Delay(10);
            }
        }

        private async void ChatWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.ClientBut.Content = currentDisput.DisputUser.name;
            this.ClientBut.Click += (s, ee) => {
                UserCard uc = new UserCard(this.currentDisput.DisputUser);
                uc.Show();
            };

            this.DealBut.Content = "id: " + currentDisput.DisputDeal.id;
            this.DealBut.Click += (s, ee) => {
                DealCard dc = new DealCard(this.currentDisput.DisputDeal);
                dc.Show();
            };

            DisputsController disp_c = new DisputsController();
            // Awaited first, so prChannel is set before the handlers below are bound.
            this.prChannel = await pusherController.PusherConnectAsync();
            var progress = new Progress<MsgBody>(msg => {
                this.renderMessage(msg);
            });

            var progressFiles = new Progress<File>(msg => {
                this.filleStorage.AddFile(msg);
            });

            // Not awaited: history keeps rendering while the bindings below attach, so live
            // messages can interleave with old ones.
            this.LoadMessages(disp_c);

            prChannel.Bind("msg.simple.created", (mess) =>
            {
                var response = new HttpDataFeed.JSON.JsonDecoder<MsgStruct>(mess.data.ToString());
                response.FromJson();
                MsgBody msg = response.DecodedObject.message;
                ((IProgress<MsgBody>)progress).Report(msg);
            });

            prChannel.Bind("service_msg.files", (mess) => {
                // Refetches the dispute's whole file list and passes only its last entry to the
                // storage window.
                List<File> response = disp_c.GetFiles(this.currentDisput.id);
                ((IProgress<File>)progressFiles).Report(response.Last());
            });

        }
    }
}
