using FacebookHttpLib;

namespace Evrifen.Conversations.Response
{
    public class FacebookQuickRepliesModelFactory : FacebookModelFactory
    {
        Request.InspectionsQueries _inspectionQueries;
        public FacebookQuickRepliesModelFactory(Common.SharedObject.UserConversations user, Common.SharedObject.ElementsSystemLiked elementToLike, Request.InspectionsQueries categoryInspectionsQuery) : base(user, elementToLike, categoryInspectionsQuery)
        {
            _inspectionQueries = categoryInspectionsQuery;
        }

        public override FacebookModel GetModel()
        {
            var generatedInspectionsQuestion = string.Empty;

            // ToRePushAsk() chooses the wording: the re-proposition sentence when asking again,
            // otherwise the first proposition sentence.
            if (ElementToLike.ToRePushAsk())
                generatedInspectionsQuestion = _inspectionQueries.InspectionsRePropositionSentence;
            else
                generatedInspectionsQuestion = _inspectionQueries.InspectionsPropositionSentence;

            var messageText = new Message()
            {
                text = generatedInspectionsQuestion,
                quick_replies = new Quick_Replies[] {
                    new Quick_Replies()
                    {
                        // With content type "text", Messenger shows the title as a button and
                        // sends the payload back when it is tapped. The reply handler therefore
                        // receives the Yes/No pattern values, not the titles.
                        content_type= "text",
                        title =     _inspectionQueries.InspectionsPropositionYes,
                        payload =   _inspectionQueries.InspectionsPropositionYesPattern
                    },
                    new Quick_Replies()
                    {
                        content_type="text",
                        title= _inspectionQueries.InspectionsPropositionNo,
                        payload =_inspectionQueries.InspectionsPropositionNoPattern
                    }
                }
            };

            // The recipient is the sender of the incoming message, so the question goes back to
            // the same user.
            return new FacebookModel()
            {
                recipient = new Recipient()
                {
                    id = UserConversations.FacebookConversations.SenderId
                },
                message = messageText
            };
        }
    }
}
