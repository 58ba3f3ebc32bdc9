/*
 * The attachment of a Message; for a template, Payload carries the cards.
 */
using Newtonsoft.Json;

namespace FacebookHttpLib.Bot.Models.Standard
{
    public class Attachment
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("payload")]
        public Payload Payload { get; set; }
    }
}
