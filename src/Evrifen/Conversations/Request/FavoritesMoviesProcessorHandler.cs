/*
 * Handles a user's liked movies. The constructor builds a FavoritesMoviesInspectionProcessor from
 * the liked-movie entity and its parent user. Execute asks that processor to push a proposition.
 * Only when the push reports true does it clear the parent's setup and save the user through the
 * Mongo context.
 */
using Common.Datas;
using Common.SharedObject.ConversationBase;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using Evrifen.Conversations.Response;
using Evrifen.Service.Utilities;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Models;

namespace Evrifen.Conversations.Request
{
    public class FavoritesMoviesProcessorHandler : IConversation
    {
        public readonly MovieLikedEntities ElementLiked;
        protected FavoritesMoviesInspectionProcessor processor { get; set; }
        public FavoritesMoviesProcessorHandler(MovieLikedEntities elementLiked)
        {
            ElementLiked = elementLiked;
            // Reads elementLiked.Parent immediately, so a null elementLiked throws here.
            processor = new FavoritesMoviesInspectionProcessor(elementLiked.Parent, elementLiked);
        }

        public void Execute()
        {
            if (this.processor.PushProposition())
            {
                // The parent is changed in memory before UpdateUser so that the saved document
                // includes the cleared setup.
                ElementLiked.Parent.UnSetUpAsParent();
                MongoContext.Instance.UserConversationFactory.UpdateUser(ElementLiked.Parent);
            }
        }
        public bool IsReady()
        {
            // Ready only when the liked-movie entity is attached to a parent user.
            return this.ElementLiked.Parent != null;
        }
    }
}
