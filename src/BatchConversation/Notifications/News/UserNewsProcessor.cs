/*
 * Sends the news notification for one user. Execute creates a UserNewsDelivery and calls Sent but
 * discards the result, so nothing is recorded here after a failed send.
 */
using BatchConversation.Requests.Handler;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Notification;

namespace BatchConversation.Notifications.News
{
    public class UserNewsProcessor : IConversation
    {
        private readonly UserConversations _user;

        public UserNewsProcessor(UserConversations user)
        {
            _user = user;
        }

        public void Execute()
        {
            var delivery = new UserNewsDelivery(_user);
            delivery.Sent();
        }

        /// <summary>
        /// Always true: the news go out without any precondition.
        /// </summary>
        public bool IsReady()
        {
            return true;
        }
    }
}
