/*
 * Base for conversation steps that invite a user to answer inspection questions; a subclass
 * constructor must set InspectionsProcessor, which Execute calls. The step is ready only once the
 * element has a parent user, and the user is saved only after a delivered post.
 */
using BatchConversation.Requests.Handler;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using Evrifen.Service.Utilities;

namespace Evrifen.Conversations.Request {
    public abstract class InspectionsStandardProcessorHandler : IConversation {

        public readonly ElementLikedEntities ElementLiked;

        protected InspectionProcessor InspectionsProcessor { get; set; }

        public InspectionsStandardProcessorHandler(ElementLikedEntities element) {
            ElementLiked = element;
        }
        
        public virtual bool IsReady() {
            return ElementLiked.Parent != null;
        }

        public virtual void Execute() {
            // Pushes when the element was never asked or is due to be asked again; an element
            // already asked and not due is skipped.
            if (!(ElementLiked.AreadyAsked() && !ElementLiked.ToRePushAsk())) {
                if (InspectionsProcessor.PushProposition()) {
                    if (!ElementLiked.AreadyAsked()) {
                        ElementLiked.LastAskedElement = "Begins";
                    }
                    UserConversations user = ElementLiked.Parent;
                    user.UnSetUpAsParent();
                    MongoContext.Instance.UserConversationFactory.UpdateUser(user);
                }
            }
        }
    }
}
