/*
 * Builds a Facebook message that asks a yes/no question about inspections and sends it back to the
 * conversation's sender. The constructor passes the sender id from the user's Facebook
 * conversation to the base class and keeps the query texts and the liked-element state. GetModel
 * uses the re-proposition sentence when ElementToLike.ToRePushAsk() is true and the first
 * proposition sentence otherwise. It then attaches two text quick replies whose titles and
 * payloads come from the same queries object.
 */
using FacebookHttpLib;
using FacebookHttpLib.Models;

namespace Evrifen.Conversations.Response
{
    public class FacebookQuickRepliesModelFactory : FacebookModelFactory
    {
        BatchConversation.Requests.InspectionsQueries _inspectionQueries;
        readonly Common.SharedObject.Conversations.ElementLikedEntities ElementToLike;
        public FacebookQuickRepliesModelFactory(Common.SharedObject.Conversations.UserConversations user, Common.SharedObject.Conversations.ElementLikedEntities elementToLike, BatchConversation.Requests.InspectionsQueries categoryInspectionsQuery) : base(user.FacebookConversations.SenderId)
        {
            _inspectionQueries = categoryInspectionsQuery;
            ElementToLike = elementToLike;
        }

        public override FacebookModel GetModel()
        {
            var generatedInspectionsQuestion = string.Empty;

            if (ElementToLike.ToRePushAsk())
                generatedInspectionsQuestion = _inspectionQueries.InspectionsRePropositionSentence;
            else
                generatedInspectionsQuestion = _inspectionQueries.InspectionsPropositionSentence;

            var messageText = new Message()
            {
                Text = generatedInspectionsQuestion,
                QuickReplies = new QuickReplies[] {
                    new QuickReplies()
                    {
                        // Facebook returns the payload, not the title, when a quick reply is
                        // tapped, so the Yes and No patterns are what tell the answers apart.
                        ContentType= "text",
                        Title =     _inspectionQueries.InspectionsPropositionYes,
                        Payload =   _inspectionQueries.InspectionsPropositionYesPattern
                    },
                    new QuickReplies()
                    {
                        ContentType="text",
                        Title= _inspectionQueries.InspectionsPropositionNo,
                        Payload =_inspectionQueries.InspectionsPropositionNoPattern
                    }
                }
            };

            // The recipient id is the sender id given to the base constructor.
            return new FacebookModel()
            {
                Recipient = new Recipient()
                {
                    Id = FacebookSenderId
                },
                Message = messageText
            };
        }
    }
}
