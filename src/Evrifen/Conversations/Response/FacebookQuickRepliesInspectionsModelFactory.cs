/*
 * Builds a text message with two quick replies, yes and no, for an inspection invitation. The
 * message text, the button titles and their payloads all come from the queries object; the element
 * only decides whether the first or the repeated invitation sentence is used.
 */
using Common.SharedObject.Conversations;
using BatchConversation.Requests;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;

namespace Evrifen.Conversations.Response {
    public class FacebookQuickRepliesInspectionsModelFactory : FacebookModelFactory {

        private readonly InspectionsQueries _inspectionQueries;
        private readonly IRelaunchableElement _elementToLike;

        public FacebookQuickRepliesInspectionsModelFactory(string senderid, IRelaunchableElement elementToLike, InspectionsQueries categoryInspectionsQuery) : base(senderid) {
            _inspectionQueries = categoryInspectionsQuery;
            _elementToLike = elementToLike;
        }

        public override FacebookModel GetModel() {

            // When the element is due to be asked again the shorter repeat sentence is sent,
            // otherwise the full first invitation.
            string text = _elementToLike.ToRePushAsk() ? _inspectionQueries.InspectionsRePropositionSentence : _inspectionQueries.InspectionsPropositionSentence;

            return new FacebookModel {
                Recipient = new Recipient() { Id = FacebookSenderId },
                Message = new Message() {
                    Text = text,
                    QuickReplies = new[] {
                        new QuickReplies() { ContentType = "text", Title = _inspectionQueries.InspectionsPropositionYes  ,Payload = _inspectionQueries.InspectionsPropositionYesPattern},
                        new QuickReplies() { ContentType = "text", Title = _inspectionQueries.InspectionsPropositionNo ,Payload = _inspectionQueries.InspectionsPropositionNoPattern}
                    }
                }
            };
        }
    }
}
