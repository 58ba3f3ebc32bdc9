/*
 * Standard inspection handler for liked tags: it wires a TagInspectionsProcessor for the element's
 * parent user, and the base class decides when to send and save.
 */
using BatchConversation.Requests.Tag;
using Common.SharedObject.Conversations;
using FacebookHttpLib;

namespace BatchConversation.Requests.Handler
{
    public class TagInspectionsProcessorHandler : InspectionsStandardProcessorHandler
    {
        public TagInspectionsProcessorHandler(ElementLikedEntities element) : base(element)
        {
            InspectionsProcessor = new TagInspectionsProcessor(element.Parent, element);
        }
    }
}
