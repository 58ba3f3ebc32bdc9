/*
 * Builds a Facebook generic-template message for one user's conversation. GetModel runs fixed
 * steps in order: InitModel creates a fresh model addressed to the user's sender id, then
 * subclasses fill the text and attachment, and quick replies are built from the actions a subclass
 * returns. Every step writes to the shared Model field, which each GetModel call replaces.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Response;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;

namespace Evrifen.Conversations.Notification
{
    public abstract class UserMovieInTheaterFacebookModelFactory
    {
        protected readonly UserConversations User;
        protected FacebookModel Model;

        protected UserMovieInTheaterFacebookModelFactory(UserConversations user)
        {
            User = user;
        }

        protected virtual void InitModel()
        {
            Model = new FacebookModel
            {
                Recipient = new Recipient
                {
                    Id = User.FacebookConversations.SenderId
                },
                Message = new Message
                {
                    Attachment = new Attachment
                    {
                        Type = "template",
                        Payload = new Payload
                        {
                            TemplateType = "generic"
                        }
                    }
                }
            };
        }

        public FacebookModel GetModel()
        {
            // Must run first, because the later steps write into Model and its Message, which are
            // null until created here.
            InitModel();
            SetText();
            SetAttachment();
            SetQuickReply();
            return Model;
        }

        protected virtual void SetQuickReply()
        {
            var actions = GetActions();
            // The array length equals the action count, so an empty action list gives an empty
            // array. Each action fills the slot at its own index; for example, the third action
            // goes into slot 2.
            Model.Message.QuickReplies = new QuickReplies[actions.Count];
            actions.Select((a, i) => new {action = a, index = i}).ForEach(item =>
            {
                Model.Message.QuickReplies[item.index] = new QuickReplies()
                {
                    ContentType = "text",
                    Title = item.action.Text,
                    Payload = item.action.Pattern,
                    ImageUrl = item.action.Image
                };
            });
        }

        protected abstract void SetText();
        protected abstract void SetAttachment();
        protected abstract List<FacebookModelAction> GetActions();
    }
}
