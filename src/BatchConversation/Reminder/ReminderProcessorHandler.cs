using System;
using System.IO;
using BatchConversation.Requests.Handler;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;

namespace BatchConversation.Reminder
{
    public class ReminderProcessorHandler:BatchConversation.Requests.Handler.IConversation
    {

        private readonly UserConversations _user;

        public ReminderProcessorHandler(UserConversations user)
        {
            _user = user;
        }
        public void Execute()
        {
            try
            {
                // GetMoviesReadyToSuggest is called twice. Its runtime type picks the processor,
                // so it has to be a List<UserMovieToRemindModel>.
                IReminderProcessor processor = ReminderProcessorFabric.Instance.Get(_user.GetMoviesReadyToSuggest().GetType(), _user.FacebookConversations.SenderId, _user.GetMoviesReadyToSuggest());
                processor.Remind();
                // The suggested movies are marked only when the post succeeded, but the user is
                // saved either way.
                if (processor.IsRemind())
                    _user.SuggestMovies();
                UpdateData();
            }
            catch (Exception e)
            {
                // Failures overwrite a single local file instead of reaching the logger, and only
                // the last error is kept.
                File.WriteAllText("D:\\error.txt", e.ToString());
            }
        }

        public bool IsReady()
        {
            return _user.HasMovieToSuggested();
        }

        private void UpdateData()
        {
            MongoContext.Instance.UserConversationFactory.UpdateUser(_user);
        }
        

    }
}
