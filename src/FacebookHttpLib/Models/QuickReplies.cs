using Newtonsoft.Json;

namespace FacebookHttpLib.Models
{
    /// <summary>
    /// One quick reply: Messenger shows the title and sends the payload back when it is tapped.
    /// </summary>
    public class QuickReplies
    {
        [JsonProperty("content_type")]
        public string ContentType { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("payload")]
        public string Payload { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }
    }
}
