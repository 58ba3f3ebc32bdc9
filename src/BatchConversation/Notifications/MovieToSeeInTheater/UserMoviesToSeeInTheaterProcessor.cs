using System.Linq;
using BatchConversation.Notifications.MovieInTheater;
using Common.Datas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;

namespace BatchConversation.Notifications.MovieToSeeInTheater
{
    /// <summary>
    /// Reminds the user of booked screenings that are ready for the before-screening notice, all in
    /// one message.
    /// </summary>
    public class UserMoviesToSeeInTheaterProcessor : UserMoviesInTheaterProcessor
    {
        public UserMoviesToSeeInTheaterProcessor(UserConversations user) : base(user)
        {
        }

        protected override void Compute()
        {
            if ((User.Contacts.BookedItems.Movies?.Count ?? 0) == 0)
                return;
            // The Any check leaves ComputedProjected as it was when no booking qualifies.
            if (!User.Contacts.BookedItems.Movies.Any(a => a.IsReadyToNotifyBeforToSee()))
                return;
            ComputedProjected = User.Contacts.BookedItems.Movies.Where(a => a.IsReadyToNotifyBeforToSee()).ToList();
        }

        public override void Execute()
        {
            var delivery = new UserMoviesToSeeInTheaterDelivery(User,ComputedProjected);
            if (!delivery.Sent())
                return;

            // Every sent seance is marked notified, then the user is saved, so a run that throws
            // or fails during sending saves nothing and retries the same list.
            ComputedProjected.ForEach(a => a.Seance.SetNotifiedState());
            Common.Datas.MongoContext.Instance.UserConversationFactory.UpdateUser(User);
        }
    }
}
