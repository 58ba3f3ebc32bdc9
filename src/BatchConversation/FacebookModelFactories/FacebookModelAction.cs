/*
 * Holds one answer choice: its label, its payload pattern and its image link.
 */
namespace BatchConversation.FacebookModelFactories
{
    public class FacebookModelAction
    {
        public string Text { get; set; }
        public string Pattern { get; set; }
        public string Image { get; set; }
    }
}
