using FacebookHttpLib.Models;
using Newtonsoft.Json;

namespace FacebookHttpLib
{
    /// <summary>
    /// One Send API request: who receives the message, and the message.
    /// </summary>
    public class FacebookModel
    {
        [JsonProperty("recipient")]
        public Recipient Recipient { get; set; }

        [JsonProperty("message")]
        public Message Message { get; set; }
    }
}
