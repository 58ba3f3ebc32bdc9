/*
 * A conversation that always reports ready and, on Execute, sends a
 * MovieMayBeSeenInTheaterDelivery built for its user.
 */
using BatchConversation.Requests.Handler;
using Common.SharedObject.Conversations;

namespace BatchConversation.Notifications.MovieMayBeSeenInTheater
{
    public class MovieMayBeSeenInTheaterProcessor : IConversation
    {
        private readonly UserConversations _user;
        public MovieMayBeSeenInTheaterProcessor(UserConversations user)
        {
            _user = user;
        }
        public bool IsReady()
        {
            // No condition is checked, so a caller that runs Execute whenever IsReady is true
            // always sends.
            return true;
        }

        public void Execute()
        {
            var delivery = new MovieMayBeSeenInTheaterDelivery(_user);
            delivery.Sent();
        }
    }
}
