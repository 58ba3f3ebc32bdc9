/*
 * The message of a Send API request; text, attachment or quick replies left null are not sent,
 * since FacebookApiHandler ignores nulls.
 */
using FacebookHttpLib.Bot.Models.Standard;
using Newtonsoft.Json;

namespace FacebookHttpLib.Models
{
    public class Message
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("attachment")]
        public Attachment Attachment { get; set; }

        [JsonProperty("quick_replies")]
        public QuickReplies[] QuickReplies { get; set; }
    }
}
