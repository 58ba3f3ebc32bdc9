/*
 * Sends the tag questionnaire invitation, but only once the user's category preferences are
 * complete.
 */
using Common.Datas;
using Common.SharedObject.Conversations;

namespace BatchConversation.Requests.Tag
{
    public class TagInspectionsProcessor : InspectionProcessor
    {
        private readonly Evrifen.Conversations.Request.TagInspectionsQueries _localQueries;

        public TagInspectionsProcessor(UserConversations user, ElementLikedEntities elementToLike) : base(user, elementToLike)
        {
            _localQueries = new Evrifen.Conversations.Request.TagInspectionsQueries();
        }

        public override bool PushProposition()
        {
           // Returning false skips the post, and the standard handler then skips the save as well.
           if (User.CategoriesLikedIsComplete())
            {
                SetFaceBookModel(GetType(), _localQueries);
                return PostToFacebook();
            }
           else
                return false;

        }
    }
}
