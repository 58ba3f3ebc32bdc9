/*
 * Sets a fixed build order for message factories. GetModel first resets the model with the user's
 * sender id and an empty generic template, then lets subclasses set the text and the attachment,
 * and finally turns their GetActions list into quick replies. All steps share the protected Model
 * field, so subclass overrides write into the object that InitModel has just created.
 */
using System.Collections.Generic;
using System.Linq;
using BatchConversation.FacebookModelFactories;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;

namespace BatchConversation.Notifications.MovieInTheater
{
    public abstract class UserMovieInTheaterFacebookModelFactory
    {
        protected readonly UserConversations User;
        /// <summary>
        /// Null until InitModel runs; each GetModel call assigns a new one, so a model returned
        /// earlier is not changed by a later build.
        /// </summary>
        protected FacebookModel Model;

        protected abstract void SetText();
        protected abstract void SetAttachment();
        protected abstract List<FacebookModelAction> GetActions();

        protected UserMovieInTheaterFacebookModelFactory(UserConversations user)
        {
            User = user;
        }
        protected virtual void InitModel()
        {
            Model = new FacebookModel
            {
                Recipient = new Recipient { Id = User.GetSenderId() },
                Message = new Message { Attachment = new Attachment { Type = "template", Payload = new Payload { TemplateType = "generic" } } }
            };
        }
        public FacebookModel GetModel()
        {
            InitModel();
            SetText();
            SetAttachment();
            SetQuickReply();
            return Model;
        }

        protected virtual void SetQuickReply()
        {
            var actions = GetActions();
            // Sized to the actions list, so any number of answers fits; an empty list yields an
            // empty quick-reply array.
            Model.Message.QuickReplies = new QuickReplies[actions.Count];

            actions
                .Select((a, i) => new { action = a, index = i })
                .ForEach(item =>
                {
                    Model.Message.QuickReplies[item.index] = new QuickReplies
                    {
                        ContentType = "text",
                        Title = item.action.Text,
                        Payload = item.action.Pattern,
                        ImageUrl = item.action.Image
                    };
                });
        }
    }
}
