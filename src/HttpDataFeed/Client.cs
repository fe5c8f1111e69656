using Admin_Panel_Escrow.HttpDataFeed.RequestObjects;
using Admin_Panel_Escrow.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Admin_Panel_Escrow.HttpDataFeed
{
    /// <summary>
    /// The one HTTP client of the program. Requests go under the API base link with the bearer
    /// token that sign-in set; the environment variable ADMIN_PANEL_API, when set, replaces the
    /// base link.
    /// </summary>
    class Client
    {
        private const string API_LINK = "https://dev-escrow.example/api/";

        private static Client instance = null;

        /// <summary>
        /// The signed-in admin, set by Auth.
        /// </summary>
        public static Admin admin;

        private HttpClient httpClient;

        public string Token { get; set; }

        private Client()
        {
            httpClient = new HttpClient() { BaseAddress = new Uri(Environment.GetEnvironmentVariable("ADMIN_PANEL_API") ?? API_LINK) };
        }

        public static Client GetInstance()
        {
            if (instance == null)
            {
                instance = new Client();
            }
            return instance;
        }

        /// <summary>
        /// GETs the path with the parameters as its query and returns the reply text.
        /// </summary>
        public string SendRequest(string request, params Param[] parameters)
        {
            if (parameters.Length > 0)
            {
                request += "?" + String.Join("&", parameters.Select(x => x.GetURIParam()));
            }
            return send(new HttpRequestMessage(HttpMethod.Get, request));
        }

        /// <summary>
        /// POSTs the parameters as a form to the path and returns the reply text.
        /// </summary>
        public string SendPost(string request, params Param[] parameters)
        {
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, request);
            message.Content = new FormUrlEncodedContent(parameters.Select(x => new KeyValuePair<string, string>(x.Key, x.Value)));
            return send(message);
        }

        private string send(HttpRequestMessage message)
        {
            message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token);
            HttpResponseMessage response = httpClient.SendAsync(message).GetAwaiter().GetResult();
            return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        }
    }
}
