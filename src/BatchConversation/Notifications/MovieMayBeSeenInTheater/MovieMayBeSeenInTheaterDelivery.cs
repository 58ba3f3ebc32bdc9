/*
 * Plugs the "seen another film?" prompt into the in-theater delivery base class: its one override
 * hands the base a MovieMayBeSeenInTheaterFacebookModel built for the same user.
 */
using BatchConversation.Notifications.MovieInTheater;
using Common.SharedObject.Conversations;

namespace BatchConversation.Notifications.MovieMayBeSeenInTheater
{
    public class MovieMayBeSeenInTheaterDelivery : UserMoviesInTheaterDelivery
    {
        public MovieMayBeSeenInTheaterDelivery(UserConversations user) : base(user)
        {
        }

        protected override UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory()
        {
            return new MovieMayBeSeenInTheaterFacebookModel(User);
        }
    }
}
