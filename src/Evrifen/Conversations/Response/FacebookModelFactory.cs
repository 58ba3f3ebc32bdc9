/*
 * Defines a reply option with text, payload pattern and image, and the base for builders that
 * produce a Facebook message model addressed to the sender id given at construction.
 */
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using FacebookHttpLib;

namespace Evrifen.Conversations.Response {
    public class FacebookModelAction {
        public string Text { get; set; }

        public string Pattern { get; set; }

        public string Image { get; set; }
    }

    public abstract class FacebookModelFactory {
        protected readonly string FacebookSenderId;

        public abstract FacebookModel GetModel();

        protected FacebookModelFactory(string senderId) {
            FacebookSenderId = senderId;
        }
    }
}
