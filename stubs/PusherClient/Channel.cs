// The project's own small stand-in for the Pusher Channels client library (not the real library),
// written from the callers in PushCl/PusherController.cs and Views/Chat.xaml.cs.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace PusherClient
{
    public delegate void SubscribedEventHandler(object sender);

    public delegate void MemberAddedEventHandler(object sender, KeyValuePair<string, object> member);

    public delegate void MemberRemovedEventHandler(object sender);

    public class Channel
    {
        private readonly Dictionary<string, List<Action<dynamic>>> listeners = new Dictionary<string, List<Action<dynamic>>>();

        internal Channel(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        public event SubscribedEventHandler Subscribed;

        /// <summary>
        /// The listener gets the whole event message (a JObject); its data field is the event's
        /// data as Pusher sent it, usually a JSON-encoded string.
        /// </summary>
        public void Bind(string eventName, Action<dynamic> listener)
        {
            lock (listeners)
            {
                if (!listeners.TryGetValue(eventName, out List<Action<dynamic>> bound))
                {
                    bound = new List<Action<dynamic>>();
                    listeners.Add(eventName, bound);
                }
                bound.Add(listener);
            }
        }

        /// <param name="data">The message's data, already decoded from its JSON string.</param>
        internal virtual void HandleEvent(string eventName, JObject message, JToken data)
        {
            if (eventName == "pusher_internal:subscription_succeeded")
            {
                Subscribed?.Invoke(this);
                return;
            }
            Action<dynamic>[] bound;
            lock (listeners)
            {
                bound = listeners.TryGetValue(eventName, out List<Action<dynamic>> list) ? list.ToArray() : new Action<dynamic>[0];
            }
            foreach (Action<dynamic> listener in bound)
            {
                listener(message);
            }
        }
    }

    /// <summary>
    /// Member events give the member's user_id as Key and its user_info (a JObject) as Value.
    /// </summary>
    public class PresenceChannel : Channel
    {
        internal PresenceChannel(string name)
            : base(name)
        {
        }

        public event MemberAddedEventHandler MemberAdded;

        public event MemberRemovedEventHandler MemberRemoved;

        internal override void HandleEvent(string eventName, JObject message, JToken data)
        {
            switch (eventName)
            {
                case "pusher_internal:subscription_succeeded":
                    base.HandleEvent(eventName, message, data);
                    JObject members = (data as JObject)?.SelectToken("presence.hash") as JObject;
                    foreach (JProperty member in members?.Properties() ?? new JProperty[0])
                    {
                        MemberAdded?.Invoke(this, new KeyValuePair<string, object>(member.Name, member.Value as JObject));
                    }
                    break;
                case "pusher_internal:member_added":
                    MemberAdded?.Invoke(this, new KeyValuePair<string, object>(data["user_id"].ToString(), data["user_info"] as JObject));
                    break;
                case "pusher_internal:member_removed":
                    MemberRemoved?.Invoke(this);
                    break;
                default:
                    base.HandleEvent(eventName, message, data);
                    break;
            }
        }
    }
}
