/*
 * Base conversation step that, once the element has a parent conversation, pushes a proposition
 * through a subclass-supplied processor and then saves that parent.
 */
namespace Evrifen.Conversations.Request
{
    using Common.Datas;
    using Common.SharedObject.Conversations;

    public abstract class InspectionsProcessorHandler : IConversation
    {

        public readonly ElementLikedEntities ElementLiked;
        /// <summary>
        /// Subclasses must assign this before Execute runs, because Execute calls it without a null
        /// check.
        /// </summary>
        protected InspectionProcessor InspectionsProcessor { get; set; }

        public InspectionsProcessorHandler(ElementLikedEntities element)
        {
            this.ElementLiked = element;
        }

        public virtual bool IsReady()
        {
            return this.ElementLiked.Parent != null;
        }

        public virtual void Execute()
        {
            // Only asks the first time, or again when a re-push is flagged.
            if (!this.ElementLiked.AreadyAsked() ||
                this.ElementLiked.ToRePushAsk())
            {
                if (this.InspectionsProcessor.PushProposition())
                {
                    // On a re-push, the existing LastAskedElement is kept.
                    if (!this.ElementLiked.AreadyAsked())
                        this.ElementLiked.LastAskedElement = "Begins";

                    // Execute relies on IsReady, so Parent must be non-null here.
                    UserConversations conv = this.ElementLiked.Parent;
                    conv.UnSetUpAsParent();
                    MongoContext.Instance.UserConversationFactory.UpdateUser(conv);
                }
            }
        }
    }
}
