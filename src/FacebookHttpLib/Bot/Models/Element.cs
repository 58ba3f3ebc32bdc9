/*
 * Serialized under the Send API's field names; null fields are not sent, since FacebookApiHandler
 * ignores nulls, and each button writes the fields of its runtime type.
 */
using Newtonsoft.Json;

namespace FacebookHttpLib.Bot.Models
{
    /// <summary>
    /// One card of a generic template.
    /// </summary>
    public class Element
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subtitle")]
        public string Subtitle { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("buttons")]
        public Button[] Buttons { get; set; }
    }
}
