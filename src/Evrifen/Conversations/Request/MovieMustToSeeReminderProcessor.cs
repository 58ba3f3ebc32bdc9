/*
 * The only reminder processor registered in ReminderProcessorFabric. It builds a quick-replies
 * reminder model for the user's movies and posts it.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;
using FacebookHttpLib;

namespace Evrifen.Conversations.Request
{
    public class MovieMustToSeeReminderProcessor:MovieReminderProcessor
    {
        public MovieMustToSeeReminderProcessor(string userid, IList<UserMovieToRemindModel> movies) : base(userid, movies)
        {
         
        }

        protected override void SetFacebookModel()
        {
            var facebookModelFactory = new BatchConversation.FacebookModelFactories.FacebookQuickRepliesReminderFactory(UserId,Movies);
            FacebookModel = facebookModelFactory.GetModel();
        }

        public override void Remind()
        {
            // The model must be set before posting, because PostToFacebook sends whatever
            // FacebookModel holds; the base class records the delivery result for IsRemind.
            SetFacebookModel();
            PostToFacebook();
            
        }
    }
}
