using Common.SharedObject.Conversations;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.ConversationBase
{
    /// <summary>
    /// State of one questionnaire put to a user: the last step asked, and whether it is over.
    /// </summary>
    public abstract class ElementsSystemLikedBase : IRelaunchableElement
    {
        /// <summary>
        /// The user the element belongs to, set by UserConversations.SetupAsParent; not stored.
        /// </summary>
        [BsonIgnore]
        public UserConversations Parent { get; set; }

        /// <summary>
        /// "Begins" once the questionnaire was proposed; the conversation side writes the later
        /// steps.
        /// </summary>
        public string LastAskedElement { get; set; }

        /// <summary>
        /// Set by the conversation side when the questionnaire is over.
        /// </summary>
        public bool IsClosed { get; set; }

        public bool AreadyAsked()
        {
            return !string.IsNullOrEmpty(LastAskedElement);
        }

        public bool ToRePushAsk()
        {
            return AreadyAsked() && !IsClosed;
        }
    }
}
