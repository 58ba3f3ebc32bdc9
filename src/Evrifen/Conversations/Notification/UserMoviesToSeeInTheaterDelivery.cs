/*
 * Delivers the movies-to-see notification. It keeps the projected entries computed for a user and
 * turns them into a Facebook model factory, together with the cinemas matching those entries.
 */
using System.Collections.Generic;
using System.Linq;
using BatchConversation.Notifications.MovieInTheater;
using BatchConversation.Notifications.MovieToSeeInTheater;
using Common.Datas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;

namespace Evrifen.Conversations.Notification
{
    public class UserMoviesToSeeInTheaterDelivery : UserMoviesInTheaterDelivery
    {
        private readonly List<MovieProjectedBooked> _computedProjectedBookeds;

        public UserMoviesToSeeInTheaterDelivery(UserConversations user,
            List<MovieProjectedBooked> computedProjected) : base(user)
        {
            _computedProjectedBookeds = computedProjected;
        }

        protected override UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory()
        {
            // Cinemas are looked up by each projected entry's Url, and any duplicate Urls are
            // passed along unchanged. Both lists then go to the to-see factory, which builds the
            // message model.
            var cinemas = MongoContext.Instance.CinemaFactory.GetCinemaForUserByUrls(_computedProjectedBookeds.Select(a => a.Url).ToList());
            return new UserMovieToSeeInTheaterFacebookModelFactory(User, _computedProjectedBookeds, cinemas);
        }
    }
}
