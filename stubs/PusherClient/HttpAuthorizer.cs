// The project's own small stand-in for the Pusher Channels client library (not the real library),
// written from the callers in PushCl/PusherController.cs and Views/Chat.xaml.cs.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace PusherClient
{
    public interface IAuthorizer
    {
        /// <summary>
        /// Answers the auth JSON text for a private- or presence- channel: "auth" and, for
        /// presence channels, "channel_data".
        /// </summary>
        string Authorize(string channelName, string socketId);
    }

    /// <summary>
    /// POSTs socket_id and channel_name as a form to the auth link, with the token as a Bearer header.
    /// </summary>
    public class HttpAuthorizer : IAuthorizer
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Uri authLink;
        private readonly string token;

        public HttpAuthorizer(string authLink, string token)
        {
            this.authLink = new Uri(authLink);
            this.token = token;
        }

        public string Authorize(string channelName, string socketId)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, authLink);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            request.Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "socket_id", socketId },
                { "channel_name", channelName }
            });
            using (HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult())
            {
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    throw new PusherException("Authorization of " + channelName + " failed with HTTP " + (int)response.StatusCode + ": " + body, ErrorCodes.AuthorizationFailed);
                }
                return body;
            }
        }
    }
}
