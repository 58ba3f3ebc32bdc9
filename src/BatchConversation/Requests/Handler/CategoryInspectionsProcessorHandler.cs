/*
 * Standard inspection handler for liked categories: it wires a CategoryInspectionsProcessor for
 * the element's parent user, and the base class decides when to send and save.
 */
using BatchConversation.Requests.Category;
using Common.SharedObject.Conversations;

namespace BatchConversation.Requests.Handler
{
    public class CategoryInspectionsProcessorHandler : InspectionsStandardProcessorHandler
    {
        public CategoryInspectionsProcessorHandler(ElementLikedEntities element) : base(element)
        {
            InspectionsProcessor = new CategoryInspectionsProcessor(element.Parent, element);
        }
    }
}
