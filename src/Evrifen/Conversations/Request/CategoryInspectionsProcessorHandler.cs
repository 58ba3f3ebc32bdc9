/*
 * Wires the category processor into the standard handler, building it from the element's parent
 * user and the element itself so the inherited Execute can drive it.
 */
using BatchConversation.Requests.Handler;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using Evrifen.Service.Utilities;

namespace Evrifen.Conversations.Request {
    public class CategoryInspectionsProcessorHandler : InspectionsStandardProcessorHandler {

        public CategoryInspectionsProcessorHandler(ElementLikedEntities element) : base(element) {
            InspectionsProcessor = new CategoryInspectionsProcessor(element.Parent, element);
        }
    }
}
