/*
 * Runs one notification mode across every user who has a Facebook conversation. For each user, the
 * mode argument and the user select a processor, which is executed only when its IsReady returns
 * true.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Request
{
    public class ConversationProcessor
    {
        internal void Process(string arg)
        {
            GetFacebookUsers().ForEach(user =>
            {
                var processor = InspectionsProcessorHandlerFabric.Instance.Get(arg, user);
                if (processor.IsReady())
                    processor.Execute();
            });
        }

        private List<UserConversations> GetFacebookUsers()
        {
            return MongoContext.Instance.UserConversationFactory.GetItems()
                .Select(a =>
                    {
                        // Every loaded item gets SetupAsParent before the filter, so users without
                        // a Facebook conversation are set up too.
                        a.SetupAsParent();
                        return a;
                    })
                .Where(a => a.FacebookConversations != null).ToList();
        }
    }
}
