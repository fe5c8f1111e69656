// The project's own small stand-in for the Pusher Channels client library (not the real library),
// written from the callers in PushCl/PusherController.cs and Views/Chat.xaml.cs.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WebSocket4Net;

namespace PusherClient
{
    /// <summary>
    /// In this stub a connection has only these three states, and a closed socket simply ends in
    /// Disconnected; the public Pusher .NET client has more states, such as WaitingToReconnect, and
    /// reconnects on its own.
    /// </summary>
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }

    public enum ErrorCodes
    {
        ConnectionFailed = 1,
        AuthorizationFailed,
        SubscriptionFailed,
        ServerError,
        MessageHandlingFailed
    }

    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionState state);

    public delegate void ErrorEventHandler(object sender, PusherException error);

    /// <summary>
    /// One connection speaking protocol 7. Channels may be registered before ConnectAsync; every
    /// registered channel is (re)subscribed when the server reports the connection established.
    /// </summary>
    public class Pusher
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
        private readonly string appKey;
        private readonly PusherOptions options;
        private ConnectionState state = ConnectionState.Disconnected;
        private WebSocket socket;
        private TaskCompletionSource<bool> connected;
        private string socketId;

        public event ConnectionStateChangedEventHandler ConnectionStateChanged;

        public event ErrorEventHandler Error;

        public Pusher(string appKey, PusherOptions options)
        {
            this.appKey = appKey;
            this.options = options ?? new PusherOptions();
        }

        /// <summary>
        /// Registers the channel and returns it at once; it is subscribed as soon as the connection
        /// is (or already was) established.
        /// </summary>
        public Task<Channel> SubscribeAsync(string channelName)
        {
            Channel channel;
            bool subscribeNow = false;
            lock (sync)
            {
                if (!channels.TryGetValue(channelName, out channel))
                {
                    channel = channelName.StartsWith("presence-", StringComparison.Ordinal)
                        ? new PresenceChannel(channelName)
                        : new Channel(channelName);
                    channels.Add(channelName, channel);
                    subscribeNow = state == ConnectionState.Connected;
                }
            }
            if (subscribeNow)
            {
                Subscribe(channel);
            }
            return Task.FromResult(channel);
        }

        /// <summary>
        /// Completes once the connection is established or has failed; a failure is reported only
        /// through Error and ConnectionStateChanged.
        /// </summary>
        public Task ConnectAsync()
        {
            lock (sync)
            {
                if (state != ConnectionState.Disconnected)
                {
                    return connected.Task;
                }
                connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                string scheme = options.Encrypted ? "wss" : "ws";
                // In this stub, the client name and version in the query string are fixed.
                socket = new WebSocket(scheme + "://" + options.Host + "/app/" + appKey + "?protocol=7&client=admin-panel&version=1.0");
                socket.MessageReceived += (s, e) => OnMessage(e.Message);
                socket.Error += (s, e) => OnSocketError(e.Exception);
                socket.Closed += (s, e) => OnSocketClosed();
            }
            SetState(ConnectionState.Connecting);
            socket.Open();
            return connected.Task;
        }

        private void OnMessage(string text)
        {
            try
            {
                JObject message = JObject.Parse(text);
                string eventName = (string)message["event"];
                JToken data = ParseData(message["data"]);
                switch (eventName)
                {
                    case "pusher:connection_established":
                        OnConnectionEstablished((string)data["socket_id"]);
                        break;
                    case "pusher:ping":
                        Send("pusher:pong", new JObject());
                        break;
                    case "pusher:error":
                        JObject info = data as JObject;
                        RaiseError(new PusherException("pusher:error " + info?["code"] + ": " + info?["message"], ErrorCodes.ServerError));
                        break;
                    case "pusher:subscription_error":
                        RaiseError(new PusherException("Subscription to " + message["channel"] + " failed: " + data, ErrorCodes.SubscriptionFailed));
                        break;
                    default:
                        Channel channel = null;
                        string channelName = (string)message["channel"];
                        lock (sync)
                        {
                            if (channelName != null)
                            {
                                channels.TryGetValue(channelName, out channel);
                            }
                        }
                        channel?.HandleEvent(eventName, message, data);
                        break;
                }
            }
            catch (Exception ex)
            {
                RaiseError(new PusherException("Could not handle message " + text + ": " + ex.Message, ErrorCodes.MessageHandlingFailed));
            }
        }

        /// <summary>
        /// Pusher sends most data as a JSON-encoded string; this decodes it, leaving other values as they are.
        /// </summary>
        private static JToken ParseData(JToken data)
        {
            if (data != null && data.Type == JTokenType.String)
            {
                try
                {
                    return JToken.Parse((string)data);
                }
                catch (JsonReaderException)
                {
                }
            }
            return data;
        }

        private void OnConnectionEstablished(string id)
        {
            Channel[] registered;
            lock (sync)
            {
                // Set together with the snapshot, so a channel registered meanwhile is subscribed by SubscribeAsync.
                socketId = id;
                state = ConnectionState.Connected;
                registered = channels.Values.ToArray();
            }
            foreach (Channel channel in registered)
            {
                Subscribe(channel);
            }
            ConnectionStateChanged?.Invoke(this, ConnectionState.Connected);
            connected.TrySetResult(true);
        }

        /// <summary>
        /// Runs off the socket's thread, since the authorizer makes an HTTP request.
        /// </summary>
        private void Subscribe(Channel channel)
        {
            string id;
            lock (sync)
            {
                id = socketId;
            }
            Task.Run(() =>
            {
                try
                {
                    JObject data = new JObject { ["channel"] = channel.Name };
                    if (channel.Name.StartsWith("private-", StringComparison.Ordinal) || channel.Name.StartsWith("presence-", StringComparison.Ordinal))
                    {
                        if (options.Authorizer == null)
                        {
                            throw new PusherException("Channel " + channel.Name + " needs an Authorizer", ErrorCodes.AuthorizationFailed);
                        }
                        JObject auth = JObject.Parse(options.Authorizer.Authorize(channel.Name, id));
                        data["auth"] = auth["auth"];
                        JToken channelData = auth["channel_data"];
                        if (channelData != null)
                        {
                            data["channel_data"] = channelData.Type == JTokenType.String ? channelData : channelData.ToString(Formatting.None);
                        }
                    }
                    Send("pusher:subscribe", data);
                }
                catch (PusherException ex)
                {
                    RaiseError(ex);
                }
                catch (Exception ex)
                {
                    RaiseError(new PusherException("Could not subscribe to " + channel.Name + ": " + ex.Message, ErrorCodes.SubscriptionFailed));
                }
            });
        }

        private void Send(string eventName, JObject data)
        {
            JObject message = new JObject { ["event"] = eventName, ["data"] = data };
            socket.Send(message.ToString(Formatting.None));
        }

        private void OnSocketError(Exception exception)
        {
            PusherException error = new PusherException("WebSocket error: " + exception?.Message, ErrorCodes.ConnectionFailed);
            RaiseError(error);
            connected?.TrySetResult(false);
        }

        private void OnSocketClosed()
        {
            connected?.TrySetResult(false);
            // No reconnect follows here, unlike the public client; a later ConnectAsync opens a
            // new socket, and OnConnectionEstablished resubscribes every channel still registered.
            SetState(ConnectionState.Disconnected);
        }

        private void SetState(ConnectionState value)
        {
            lock (sync)
            {
                if (state == value)
                {
                    return;
                }
                state = value;
            }
            ConnectionStateChanged?.Invoke(this, value);
        }

        private void RaiseError(PusherException error)
        {
            Error?.Invoke(this, error);
        }
    }
}
