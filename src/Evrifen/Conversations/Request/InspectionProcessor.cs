using System;
using Common.Datas;
using Common.SharedObject.Conversations;
using FacebookHttpLib;

namespace Evrifen.Conversations.Request {
    public abstract class InspectionProcessor {

        public readonly UserConversations User;
        public readonly IRelaunchableElement RelaunchableElement;
        protected FacebookModel _facebookModel;

        public abstract bool PushProposition();

        public InspectionProcessor(UserConversations user, IRelaunchableElement relaunchable) {
            this.RelaunchableElement = relaunchable;
            this.User = user;
        }

        /// <summary>
        /// The processor type picks the factory from the map, so each subclass must pass GetType()
        /// and have a registered entry.
        /// </summary>
        protected void SetFaceBookModel(Type type, BatchConversation.Requests.InspectionsQueries inspectionsQueries) {
            _facebookModel = Request.FacebookModelFactoryFabric.Instance.Get(type, User.FacebookConversations.SenderId, RelaunchableElement, inspectionsQueries).GetModel();
        }

        /// <summary>
        /// A new API handler is created on every post; SetFaceBookModel must run first, or a null
        /// model is posted. Returns once the post has completed, true when it was delivered.
        /// </summary>
        protected bool PostToFacebook() {
            FacebookApiHandler manager = new FacebookApiHandler();
            return manager.PostRequest(_facebookModel).Result;
        }
    }
}
