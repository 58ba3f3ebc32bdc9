/*
 * Handles the reminder mode for one user. When the user has movies ready to suggest, it picks a
 * reminder processor by the runtime type of that list and posts the reminder. It marks the movies
 * as suggested only if the post succeeded, and saves the user either way.
 */
using System;
using BatchConversation.Requests.Handler;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace BatchConversation.Reminder
{
    public class ReminderProcessorHandler:BatchConversation.Requests.Handler.IConversation
    {

        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        private readonly UserConversations _user;

        public ReminderProcessorHandler(UserConversations user)
        {
            _user = user;
        }
        public void Execute()
        {
            try
            {
                // The lookup key is the list's runtime type, and ReminderProcessorFabric registers
                // only List<UserMovieToRemindModel> itself, so any other type throws and is logged
                // below.
                IReminderProcessor processor = ReminderProcessorFabric.Instance.Get(_user.GetMoviesReadyToSuggest().GetType(), _user.FacebookConversations.SenderId, _user.GetMoviesReadyToSuggest());
                processor.Remind();
                if (processor.IsRemind())
                    _user.SuggestMovies();
                // Runs whether or not delivery succeeded, once Remind has returned without
                // throwing.
                UpdateData();
            }
            catch (Exception e)
            {
                // Failures are logged, and the batch goes on with the next user.
                Logger.Error(e.ToString());
            }
        }

        public bool IsReady()
        {
            // The batch loop calls this before Execute, so users with nothing to suggest are never
            // posted to or saved.
            return _user.HasMovieToSuggested();
        }

        private void UpdateData()
        {
            MongoContext.Instance.UserConversationFactory.UpdateUser(_user);
        }
        

    }
}
