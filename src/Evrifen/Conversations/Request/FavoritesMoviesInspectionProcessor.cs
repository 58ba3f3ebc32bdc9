using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Request {
    public class FavoritesMoviesInspectionProcessor : InspectionProcessor
    {
        private FavoritesMoviesInspectionsQueries _localQueries;

        public FavoritesMoviesInspectionProcessor(UserConversations user, IRelaunchableElement elementToLike) : base(user, elementToLike)
        {
            _localQueries = new FavoritesMoviesInspectionsQueries();
        }

        /// <summary>
        /// Posts only when the user has movies and the favourites question is still open, and
        /// returns whether the post was delivered; returning false leaves the element unchanged.
        /// </summary>
        public override bool PushProposition() {
            if (User.Movies != null && !User.Movies.FavoritesMoviesQuestionIsClosed()) {
                SetFaceBookModel(GetType(), _localQueries);
                return PostToFacebook();
            }

            return false;
        }
    }
}
