/*
 * Shared send-and-save flow for the category and tag questionnaires. Subclasses only assign
 * InspectionsProcessor in their constructor, and that has to happen before Execute runs.
 */
using Common.Datas;
using Common.SharedObject.Conversations;

namespace BatchConversation.Requests.Handler
{
    public abstract class InspectionsStandardProcessorHandler :IConversation
    {
        public readonly ElementLikedEntities ElementLiked;

        protected InspectionProcessor InspectionsProcessor { get; set; }

        protected InspectionsStandardProcessorHandler(ElementLikedEntities element)
        {
            ElementLiked = element;
        }

        public virtual bool IsReady()
        {
            return ElementLiked.Parent != null;
        }

        public virtual void Execute()
        {
            //Come for the rePush method :-)
                if (!ElementLiked.AreadyAsked() || ElementLiked.ToRePushAsk())
                {
                    // The user is saved only when delivery succeeds, so a failed post leaves the
                    // element and the stored user unchanged.
                    if (InspectionsProcessor.PushProposition())
                    {

                        // Only the first successful ask sets this marker; an element that was
                        // already asked keeps its current value.
                        if (!ElementLiked.AreadyAsked()) ElementLiked.LastAskedElement = "Begins";

                        MongoContext.Instance.UserConversationFactory.UpdateUser(ElementLiked.Parent);

                    }
                }
        }
    }
}
