/*
 * Notification handler for user news. Execute wraps the stored user in a UserNewsDelivery and
 * calls its Sent, and IsReady always answers false.
 */
using Common.ENews;
using Evrifen.Conversations.Request;
using Evrifen.Conversations.Response;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;
using Evrifen.Service.Utilities;
using Common.Datas;
using Common.SharedObject.ConversationBase;
using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Notification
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

        public bool IsReady()
        {
            return false;
        }
    }
}
