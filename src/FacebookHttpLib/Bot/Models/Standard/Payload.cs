using Newtonsoft.Json;

namespace FacebookHttpLib.Bot.Models.Standard
{
    /// <summary>
    /// A template's payload: its kind and its cards.
    /// </summary>
    public class Payload
    {
        [JsonProperty("template_type")]
        public string TemplateType { get; set; }

        [JsonProperty("elements")]
        public Element[] Elements { get; set; }
    }
}
