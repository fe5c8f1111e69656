/*
 * Connects an admin to one dispute's Pusher presence channel and shows connection, error and join
 * events in message boxes. The constructor reads the shared HTTP client's token and stores the
 * dispute id. PusherConnectAsync then creates the client with an HTTP authorizer that uses that
 * token, subscribes, attaches handlers and connects. Separately, setActive joins the dispute
 * through ChatController.
 */
using PusherClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using WebSocket4Net;
using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;

namespace Admin_Panel_Escrow.PushCl
{
    public class PusherController
    {
        Pusher pusher;
        PresenceChannel presenceChannel;

        String token;
        int disputeId;

        private const string AUTH_LINK = "https://dev-escrow.example/api/broadcasting/auth";
        
        Admin_Panel_Escrow.HttpDataFeed.Client httpClient;
        /// <summary>
        /// The token is read only once, so a token set on the shared Client later is not used by
        /// this controller.
        /// </summary>
        public PusherController(int id) { 
        
            httpClient = Admin_Panel_Escrow.HttpDataFeed.Client.GetInstance();
            token = httpClient.Token;
            disputeId = id;
        }

        /// <summary>
        /// Creates a new ChatController on each call and joins the stored dispute; it uses none of
        /// the Pusher fields.
        /// </summary>
        public void setActive() { 
        

            ChatController controller = new ChatController();
            controller.Join(disputeId);          

        }
        public async Task<PresenceChannel> PusherConnectAsync()
        {

            pusher = new Pusher("YOUR_PUSHER_APP_KEY", new PusherOptions()
            {
                Authorizer = new HttpAuthorizer(AUTH_LINK, token),

                Cluster = "eu"
            });
            // The channel name is the prefix plus the id, so dispute 42 gives
            // "presence-dispute_chat.42". Result waits for the subscription task to finish, and
            // the cast expects a PresenceChannel back.
            presenceChannel = (PresenceChannel)pusher.SubscribeAsync("presence-dispute_chat." + disputeId).Result;



            presenceChannel.Subscribed += _presenceChannel_Subscribed;
            presenceChannel.MemberAdded += _presenceChannel_MemberAdded;
            presenceChannel.MemberRemoved += _presenceChannel_MemberRemoved;
            
            pusher.ConnectionStateChanged += _pusher_ConnectionStateChanged;
            pusher.Error += _pusher_Error;
            
            // Connects only after the channel and all handlers are set up, then returns the same
            // channel stored in presenceChannel.
            await pusher.ConnectAsync();
            return presenceChannel;

        }

        private static void _pusher_ConnectionStateChanged(object sender, ConnectionState state)
        {
            MessageBox.Show("Connection state: " + state.ToString());
        }

        private static void _pusher_Error(object sender, PusherException error)
        {
            MessageBox.Show(String.Format("Pusher Channels Error: {0}", error));
        }
        private static void _presenceChannel_MemberAdded(object sender, KeyValuePair<string, object> member)
        {
            
            // Reads the member through dynamic, so Value must have a name member that itself has a
            // Value; otherwise this throws at runtime.
            MessageBox.Show($"{(string)((dynamic)member.Value).name.Value} has joined" );
        }
        /// <summary>
        /// Departures are received, but no message is shown for them.
        /// </summary>
        private static void _presenceChannel_MemberRemoved(object sender)
        {
        }
        private static void _presenceChannel_Subscribed(object sender)
        {
            MessageBox.Show("Subscribed!");

        }

    }
}
