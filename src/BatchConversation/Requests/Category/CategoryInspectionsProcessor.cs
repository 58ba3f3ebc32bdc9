using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using FacebookHttpLib;

namespace BatchConversation.Requests.Category
{
    public class CategoryInspectionsProcessor : InspectionProcessor
    {
        private readonly CategoryInspectionsQueries  _categoryInspectionsQueries;

        public CategoryInspectionsProcessor(UserConversations user, IRelaunchableElement elementToLike) : base(user, elementToLike)
        {
            _categoryInspectionsQueries = new CategoryInspectionsQueries();
        }
        /// <summary>
        /// Always sends and returns whether the message was delivered. Unlike the tag
        /// questionnaire, there is no precondition here.
        /// </summary>
        public override bool PushProposition()
        {
            SetFaceBookModel(GetType(),_categoryInspectionsQueries);
            return PostToFacebook();
        }
    }
}
