using System.Linq;
using BatchConversation.Notifications.MovieInTheater;
using Common.SharedObject.Conversations;

namespace BatchConversation.Notifications.MoviesSeenInTheater
{
    /// <summary>
    /// Follows up after a booked film, one film per run.
    /// </summary>
    public class MoviesSeenInTheaterProcessor : UserMoviesInTheaterProcessor
    {
        public MoviesSeenInTheaterProcessor(UserConversations user) : base(user)
        {
        }

        protected override void Compute()
        {
            if ((User.Contacts.BookedItems.Movies?.Count ?? 0) == 0)
                return;
            // The Any check leaves ComputedProjected as it was when no booked film is ready.
            if (!User.Contacts.BookedItems.Movies.Any(a => a.ReadyToNotifyAfterTimeBooked()))
                return;
            ComputedProjected = User.Contacts.BookedItems.Movies.Where(a => a.ReadyToNotifyAfterTimeBooked()).ToList();
        }

        public override void Execute()
        {
            // Only the first ready film is sent per run; the rest wait for later runs once this
            // one is flagged.
            var movie = ComputedProjected.FirstOrDefault();
            if (movie == null)
                return;

            var delivery = new MoviesSeenInTheaterDelivery(User, movie);
            if (!delivery.Sent())
                return;

            // The flag is set only after Sent delivered, then the whole user is saved, so a
            // throwing or failed send leaves the film eligible again.
            movie.IsNotifiedAfterBooked = true;
            Common.Datas.MongoContext.Instance.UserConversationFactory.UpdateUser(User);
        }
    }
}
