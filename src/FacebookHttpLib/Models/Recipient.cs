/*
 * The receiver of a Send API request, written as "id".
 */
using Newtonsoft.Json;

namespace FacebookHttpLib.Models
{
    public class Recipient
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
