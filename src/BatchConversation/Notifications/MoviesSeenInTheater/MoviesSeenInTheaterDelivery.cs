/*
 * Supplies the model factory for the seen-in-theater delivery of one booked showing. The override
 * looks up the movie by the booking's URL and passes the user, the booking and the movie to
 * MovieSeenInTheaterFacebookModel.
 */
using Common.Datas;
using Common.SharedObject.Cinemas;
using BatchConversation.Notifications.MovieInTheater;
using BatchConversation.FacebookModelFactories;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;


namespace BatchConversation.Notifications.MoviesSeenInTheater
{
    public class MoviesSeenInTheaterDelivery:UserMoviesInTheaterDelivery
    {
        private readonly MovieProjectedBooked _projectedMovie;

        public MoviesSeenInTheaterDelivery(UserConversations user, MovieProjectedBooked projectedMovie) : base(user)
        {
            _projectedMovie = projectedMovie;
        }

        protected override UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory()
        {
            // The movie is fetched when the factory is requested, not in the constructor; the
            // model reads its name, image and link, so this lookup has to find a movie.
            var movie = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(_projectedMovie.Url);
            return new MovieSeenInTheaterFacebookModel(User, _projectedMovie, movie);
        }
    }
}
