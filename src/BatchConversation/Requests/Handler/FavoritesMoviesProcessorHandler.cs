/*
 * Runs the favorite-movies questionnaire for one user's liked-movies element and saves the parent
 * user when the invitation is delivered.
 */
using BatchConversation.Requests.Favorites;
using Common.Datas;
using Common.SharedObject.Conversations;

namespace BatchConversation.Requests.Handler
{
    public class FavoritesMoviesProcessorHandler : IConversation
    {
        public readonly MovieLikedEntities ElementLiked;
        protected FavoritesMoviesInspectionProcessor Processor { get; set; }

        public FavoritesMoviesProcessorHandler(MovieLikedEntities elementLiked)
        {
            ElementLiked = elementLiked;
            // The null-conditional lets construction succeed with a null element; IsReady then
            // returns false, so the batch loop never reaches Execute, which dereferences the
            // parent.
            Processor = new FavoritesMoviesInspectionProcessor(elementLiked?.Parent, elementLiked);
        }

        public void Execute()
        {
            if (Processor.PushProposition())

            {
                MongoContext.Instance.UserConversationFactory.UpdateUser(ElementLiked.Parent);
            }
        }

        public bool IsReady()
        {
            return ElementLiked?.Parent != null;
        }
    }
}
