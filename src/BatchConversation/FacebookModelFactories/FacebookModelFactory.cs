/*
 * Base for factories that each build one FacebookModel, keeping the sender id given at
 * construction for use as the recipient.
 */
using FacebookHttpLib;

namespace BatchConversation.FacebookModelFactories
{
    public abstract class FacebookModelFactory
    {
        protected readonly string FacebookSenderId;
        public abstract FacebookModel GetModel();

        protected FacebookModelFactory(string senderId)
        {
            FacebookSenderId = senderId;
        }
    }
}
