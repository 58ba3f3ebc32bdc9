using Common.SharedObject.Conversations;
using Evrifen.Conversations.Response;
namespace Evrifen.Conversations.Request {
    /// <summary>
    /// Asks the user whether they are free for questions about the film genres they like.
    /// </summary>
    public class CategoryInspectionsProcessor : InspectionProcessor {

        private CategoryInspectionsQueries _categoryInspectionsQueries;

        public CategoryInspectionsProcessor(UserConversations user, ElementLikedEntities elementToLike) : base(user, elementToLike) {
            _categoryInspectionsQueries = new CategoryInspectionsQueries();
        }

        /// <summary>
        /// Reports whether the post was delivered, so the handler marks the element as asked and
        /// saves the user only then.
        /// </summary>
        public override bool PushProposition() {
            SetFaceBookModel(GetType(), _categoryInspectionsQueries);
            return PostToFacebook();
        }
    }
}
