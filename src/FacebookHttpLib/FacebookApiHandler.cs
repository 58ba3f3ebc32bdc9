using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FacebookHttpLib
{
    /// <summary>
    /// Posts messages to the Messenger Send API, at FACEBOOK_SEND_API_URL with the page access token
    /// FACEBOOK_PAGE_ACCESS_TOKEN.
    /// </summary>
    public class FacebookApiHandler
    {
        private static readonly HttpClient Client = new HttpClient();

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// The exchange is over when this returns, since some callers don't await it. The result is
        /// true on a 2xx answer and false on any failure.
        /// </summary>
        public Task<bool> PostRequest(FacebookModel model)
        {
            try
            {
                var url = (Environment.GetEnvironmentVariable("FACEBOOK_SEND_API_URL") ?? "https://graph.facebook.com/v2.6/me/messages")
                          + "?access_token=" + Uri.EscapeDataString(Environment.GetEnvironmentVariable("FACEBOOK_PAGE_ACCESS_TOKEN") ?? string.Empty);
                var json = JsonConvert.SerializeObject(model, Settings);
                using (var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") })
                using (var response = Client.Send(request))
                {
                    return Task.FromResult(response.IsSuccessStatusCode);
                }
            }
            catch (Exception)
            {
                return Task.FromResult(false);
            }
        }
    }
}
