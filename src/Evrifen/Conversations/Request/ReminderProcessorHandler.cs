/*
 * Runs a reminder for the user's movies that are ready to suggest and calls SuggestMovies only
 * when the processor reports the reminder took effect. It then clears the user's parent setup and
 * saves the user. Any exception along the way is logged instead of propagating.
 */
using System;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace Evrifen.Conversations.Request
{
    public class ReminderProcessorHandler : IConversation
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        private UserConversations _user;

        public ReminderProcessorHandler(UserConversations user)
        {
            _user = user;
        }

        public void Execute()
        {
            try
            {
                // GetMoviesReadyToSuggest is called twice: once to get its runtime type, which
                // picks the processor, and once as the argument.
                var processor = ReminderProcessorFabric.Instance.Get(_user.GetMoviesReadyToSuggest().GetType(), _user.FacebookConversations.SenderId,_user.GetMoviesReadyToSuggest());
                processor.Remind();
                if (processor.IsRemind())
                    _user.SuggestMovies();

                // Runs whether or not the reminder fired.
                this.UpdateData();

            }

            catch (Exception ex)
            {
                // Any failure, including one in UpdateData, is logged.
                Logger.Error(ex.ToString());
            }
        }

        public bool IsReady()
        {
            return _user.HasMovieToSuggested();
        }
        private void UpdateData()
        {
            _user.UnSetUpAsParent();
            MongoContext.Instance.UserConversationFactory.UpdateUser(_user);
        }

    }
}
