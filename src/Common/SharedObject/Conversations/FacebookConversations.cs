namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The user's Messenger side: the sender id that messages are addressed to.
    /// </summary>
    public class FacebookConversations
    {
        public string SenderId { get; set; }
    }
}
