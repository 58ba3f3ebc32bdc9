/*
 * Wires the tag processor into the standard handler, built from the element's parent user and the
 * element, for the inherited Execute to run.
 */
using BatchConversation.Requests.Handler;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using Evrifen.Service.Utilities;

namespace Evrifen.Conversations.Request {
    public class TagInspectionsProcessorHandler : InspectionsStandardProcessorHandler {

        public TagInspectionsProcessorHandler(ElementLikedEntities element) : base(element) {
            InspectionsProcessor = new TagInspectionsProcessor(element.Parent, element);

        }
    }
}
