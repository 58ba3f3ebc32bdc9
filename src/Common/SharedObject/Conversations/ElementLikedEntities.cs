using Common.SharedObject.ConversationBase;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The questionnaire on the film categories or tags that a user likes.
    /// </summary>
    public class ElementLikedEntities : ElementsSystemLikedBase
    {
    }
}
