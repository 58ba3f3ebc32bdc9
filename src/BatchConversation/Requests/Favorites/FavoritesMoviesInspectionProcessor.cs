/*
 * Sends the favorite-movies questionnaire invitation to a user. It skips users who have no movie
 * data or whose favorites question is closed.
 */
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;

namespace BatchConversation.Requests.Favorites
{
    public class FavoritesMoviesInspectionProcessor : InspectionProcessor
    {
        private readonly FavoritesMoviesInspectionsQueries _localQueries;

        public FavoritesMoviesInspectionProcessor(UserConversations user, IRelaunchableElement elementToLike) : base(user, elementToLike)
        {
            _localQueries = new FavoritesMoviesInspectionsQueries();
        }

        public override bool PushProposition()
        {
            // Returning false means nothing was sent, and FavoritesMoviesProcessorHandler then
            // does not save the user.
            if (User.Movies == null || User.Movies.FavoritesMoviesQuestionIsClosed())
                return false;

            SetFaceBookModel(GetType(),_localQueries);
            return PostToFacebook();
        }
    }
}
