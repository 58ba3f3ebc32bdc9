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
        /// Being async void, this returns to the caller before the post has finished. The caller
        /// cannot await the request or observe its outcome.
        /// </summary>
        public virtual async void Sent()
        {
            var modelFactory = GetFacebookModelFactory();
            var facebookApiHandler = new FacebookApiHandler();
            await facebookApiHandler.PostRequest(modelFactory.GetModel());
        }
    }
}
