/*
 * Delivers the today's-seances reminder for bookings the caller has already selected. When the
 * base asks for a model factory, the cinema records for the bookings' URLs are loaded and passed,
 * together with the bookings, to UserMovieToSeeInTheaterFacebookModelFactory.
 */
using System.Collections.Generic;
using System.Linq;
using BatchConversation.Notifications.MovieInTheater;
using Common.Datas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;

namespace BatchConversation.Notifications.MovieToSeeInTheater
{
    public class UserMoviesToSeeInTheaterDelivery : UserMoviesInTheaterDelivery
    {
        private readonly List<MovieProjectedBooked> _computedProjectedBookeds;

        public UserMoviesToSeeInTheaterDelivery(UserConversations user, List<MovieProjectedBooked> computedProjected)
            : base(user)
        {
            _computedProjectedBookeds = computedProjected;
        }

        protected override UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory()
        {
            // The records are loaded on each call, so the cards reflect cinema data at the time
            // the model is built.
            var cinemaProjecteds =
                MongoContext.Instance.CinemaFactory.GetCinemaForUserByUrls(
                    _computedProjectedBookeds.Select(a => a.Url).ToList());
            return new UserMovieToSeeInTheaterFacebookModelFactory(User, _computedProjectedBookeds, cinemaProjecteds);
        }
    }
}
