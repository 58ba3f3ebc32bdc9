/*
 * Offers the tag inspection only after the user's liked categories are complete; otherwise it
 * reports false so the handler changes nothing. Its own runtime type selects the model builder.
 */
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Response;

namespace Evrifen.Conversations.Request {
    public class TagInspectionsProcessor : InspectionProcessor {

        private TagInspectionsQueries _localQueries;

        public TagInspectionsProcessor(UserConversations user, ElementLikedEntities elementToLike) : base(user, elementToLike) {
            _localQueries = new TagInspectionsQueries();
        }

        public override bool PushProposition() {
            if (User.CategoriesLikedIsComplete()) {
                SetFaceBookModel(GetType(), _localQueries);
                return PostToFacebook();
            }

            return false;
        }
    }
}
