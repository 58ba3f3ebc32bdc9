/*
 * Builds a yes-or-no question message for one recipient, taking every text and payload from the
 * InspectionsQueries given at construction. The element's ToRePushAsk result picks between the
 * first-time question sentence and the repeat one. The two quick replies are the same in both
 * cases, and each one carries its answer's pattern as its payload.
 */
using BatchConversation.Requests;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Models;

namespace BatchConversation.FacebookModelFactories
{
    public class FacebookQuickRepliesInspectionsModelFactory : FacebookModelFactory
    {
        private readonly InspectionsQueries _inspectionQueries;
        /// <summary>
        /// Read only for its ToRePushAsk flag, which is checked on each GetModel call.
        /// </summary>
        private readonly IRelaunchableElement _elementToLike;

        public FacebookQuickRepliesInspectionsModelFactory(
            string senderid,
            IRelaunchableElement elementToLike,
            InspectionsQueries categoryInspectionsQuery)
            : base(senderid)
        {
            _inspectionQueries = categoryInspectionsQuery;
            _elementToLike = elementToLike;
        }

        public override FacebookModel GetModel()
        {
            // False means a first ask and uses the proposition sentence; true switches to the
            // re-proposition sentence.
            var proposition = !_elementToLike.ToRePushAsk()
                ? _inspectionQueries.InspectionsPropositionSentence
                : _inspectionQueries.InspectionsRePropositionSentence;

            return new FacebookModel
            {
                Recipient = new Recipient { Id = FacebookSenderId },
                Message = new Message
                {
                    Text = proposition,
                    QuickReplies = new[]
                    {
                        new QuickReplies {ContentType = "text", Title = _inspectionQueries.InspectionsPropositionYes, Payload = _inspectionQueries.InspectionsPropositionYesPattern},
                        new QuickReplies {ContentType = "text", Title = _inspectionQueries.InspectionsPropositionNo, Payload = _inspectionQueries.InspectionsPropositionNoPattern}
                    }
                }
            };
        }
    }
}
