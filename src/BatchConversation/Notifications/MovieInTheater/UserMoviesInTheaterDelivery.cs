using Common.SharedObject.Conversations;
using Evrifen.Teamcity.Loggers;
using FacebookHttpLib;

namespace BatchConversation.Notifications.MovieInTheater
{
    public abstract class UserMoviesInTheaterDelivery
    {
        protected readonly UserConversations User;

        protected abstract UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory();
        protected UserMoviesInTheaterDelivery(UserConversations user)
        {
            User = user;
        }

        /// <summary>
        /// Returns once the post has finished, true when it was delivered. A failure to build the
        /// message is thrown to the caller.
        /// </summary>
        public virtual bool Sent()
        {
            var modelFactory = GetFacebookModelFactory();
            var facebookApiHandler = new FacebookApiHandler();
            return facebookApiHandler.PostRequest(modelFactory.GetModel()).Result;
        }
    }
}
