using System;
using System.Security.Policy;
using BatchConversation.FacebookModelFactories;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using FacebookHttpLib.Models;

namespace BatchConversation.Requests
{
    /// <summary>
    /// Base for questionnaire senders. PushProposition returns true when a message was delivered,
    /// and the caller then saves the user.
    /// </summary>
    public abstract class InspectionProcessor
    {
        public readonly UserConversations User;
        public readonly IRelaunchableElement RelaunchableElement;

        protected FacebookModel FacebookModel;

        protected InspectionProcessor(UserConversations user, IRelaunchableElement relaunchable)
        {
            RelaunchableElement = relaunchable;
            User = user;
        }
        public abstract bool PushProposition();

        protected void SetFaceBookModel(Type type, InspectionsQueries inspectionsQueries)
        {
            // Needs User.FacebookConversations to be set, which ConversationProcessor guarantees
            // by filtering on it.
            FacebookModel = FacebookModelFactoryFabric.Instance.Get(type, User.FacebookConversations.SenderId,
                RelaunchableElement, inspectionsQueries).GetModel();
        }

        /// <summary>
        /// Returns once the post has completed, true when it was delivered, so PushProposition
        /// reports the delivery.
        /// </summary>
        protected bool PostToFacebook()
        {
            var facebookApiHandler = new FacebookApiHandler();
            return facebookApiHandler.PostRequest(FacebookModel).Result;
        }
    }
}
