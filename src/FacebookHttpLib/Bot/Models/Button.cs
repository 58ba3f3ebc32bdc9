using Newtonsoft.Json;

namespace FacebookHttpLib.Bot.Models
{
    public class Button
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }

    /// <summary>
    /// A web_url button: opens the url.
    /// </summary>
    public class UrlButton : Button
    {
        [JsonProperty("url")]
        public string Url { get; set; }
    }

    /// <summary>
    /// A postback button: sends the payload back to the bot.
    /// </summary>
    public class PayLoadButton : Button
    {
        [JsonProperty("payload")]
        public string Payload { get; set; }
    }
}
