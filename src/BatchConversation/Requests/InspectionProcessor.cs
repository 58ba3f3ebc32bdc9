using System;
using System.Security.Policy;
using BatchConversation.FacebookModelFactories;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using FacebookHttpLib.Models;

namespace BatchConversation.Requests
{
    /// <summary>
    /// Base for questionnaire senders. PushProposition returns true when a message was sent off,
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
            var model = FacebookModelFactoryFabric.Instance.Get(type, User.FacebookConversations.SenderId,
                RelaunchableElement, inspectionsQueries);
            FacebookModel = model.GetModel();
        }

        /// <summary>
        /// async void returns before the post completes, and its exceptions cannot be caught by
        /// callers. PushProposition therefore reports true without knowing whether delivery
        /// succeeded.
        /// </summary>
        protected async void PostToFacebook()
        {
            var facebookApiHandler = new FacebookApiHandler();
            await facebookApiHandler.PostRequest(FacebookModel);
        }
    }
}
