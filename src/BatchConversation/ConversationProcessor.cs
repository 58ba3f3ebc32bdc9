/*
 * Runs one batch pass. It loads every stored user that has Facebook conversation data and asks the
 * mode-keyed handler registry for a handler for each user. It then executes only the handlers that
 * report themselves ready.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Notification;
using Evrifen.Conversations.Request;
using FacebookHttpLib;

namespace BatchConversation
{
    public class ConversationProcessor
    {
        
        internal void Process(string arg)
        {
            GetFacebookUsers().ForEach(user =>

            {
                // A mode with no registry entry throws here, and the exception leaves ForEach, so
                // none of the remaining users are processed.
                var conversation = Requests.Handler.InspectionsProcessorHandlerFabric.Instance.Get(arg, user);
                if(conversation.IsReady()) conversation.Execute();
            });
        }


        /// <summary>
        /// Keeps only users whose FacebookConversations is set, since handlers read the sender id
        /// from it.
        /// </summary>
        private static List<UserConversations> GetFacebookUsers()
        {
            return MongoContext.Instance.UserConversationFactory.GetItems()
                .Where(a => a.FacebookConversations != null).ToList();
        }

       
    }
}
