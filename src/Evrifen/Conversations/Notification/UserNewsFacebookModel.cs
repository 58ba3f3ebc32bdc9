/*
 * Builds a Messenger generic-template message for one user from a list of tracked news items, with
 * one card per item and a fixed row of quick replies. GetModel creates the whole message tree
 * first, sizing the card array to the news count. It then fills each card slot by position, giving
 * it a truncated title and subtitle, an image and one to three buttons. Finally it joins the news
 * links into one string for GetActions and copies the returned actions into quick replies. The
 * constructor only stores the user and the list, and all the work happens in GetModel.
 */
using System.Collections.Generic;
using System.Linq;
using Common.ENews;
using Common.SharedObject.ENews;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Response;
using Evrifen.Service.Utilities;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using MoreLinq;
using FacebookHttpLib.Models;

namespace Evrifen.Conversations.Notification
{
    public class UserNewsFacebookModel
    {
        /// <summary>
        /// Tracked news to show, where list order decides card order and each entry's News must be
        /// non-null for GetModel.
        /// </summary>
        private readonly IList<UserNewsTracked> _news;
        private readonly UserConversations _user;

        public UserNewsFacebookModel(UserConversations user, string txt, IList<UserNewsTracked> news)
        {
            _user = user;
            _news = news;
        }

        /// <summary>
        /// The recipient is the user's Messenger sender id, so FacebookConversations must be set
        /// before calling this.
        /// </summary>
        public FacebookModel GetModel()
        {
            var model = new FacebookModel
            {
                Recipient = new Recipient
                {
                    Id = _user.FacebookConversations.SenderId
                },
                Message = new Message
                {
                    Text = "Voici quelques news ciné d'aujourd'hui...",
                    Attachment = new Attachment
                    {
                        Type = "template",
                        Payload = new Payload
                        {
                            TemplateType = "generic",
                            Elements = new Element[_news.Count]
                        }
                    }
                }
            };

            // Each news item is paired with its index so that it writes into the matching
            // preallocated slot; for example, three news items fill Elements[0], [1] and [2].
            _news.Select((n, i) => new { news = n, index = i }).ForEach(item =>
            {
                // Titles longer than 78 characters keep only their first 78, so a 100-character
                // title is cut to 78.
                model.Message.Attachment.Payload.Elements[item.index] = new Element
                {
                    Title = item.news.News.Title.Length > 78 ? item.news.News.Title.Substring(0,78) : item.news.News.Title
                };

                // When the content is empty, the title is used again as the subtitle so that the
                // card never shows a blank subtitle.
                var subtitle = item.news.News.Content.IsNullOrEmpty() ? item.news.News.Title : item.news.News.Content;
                // The same 78-character cap as the title.
                model.Message.Attachment.Payload.Elements[item.index].Subtitle = subtitle.Length > 78 ? subtitle.Substring(0, 78) : subtitle;
                model.Message.Attachment.Payload.Elements[item.index].ImageUrl = item.news.News.GetImage();

                // The button array is sized exactly: 3 when the news has both movies and persons,
                // 2 when it has just one of them, and 1 otherwise.
                if (item.news.News.Movies != null && item.news.News.Movies.Any() && item.news.News.Persons != null && item.news.News.Persons.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons = new Button[3];
                else if ((item.news.News.Movies != null && item.news.News.Movies.Any()) || (item.news.News.Persons != null && item.news.News.Persons.Any()))
                    model.Message.Attachment.Payload.Elements[item.index].Buttons = new Button[2];
                else
                    model.Message.Attachment.Payload.Elements[item.index].Buttons = new Button[1];

                // Slot 0 always holds the article link, whatever the array size.
                model.Message.Attachment.Payload.Elements[item.index].Buttons[0] = GetViewArticles(item.news.News);

                // These branches must mirror the sizing above. With both lists, films go to slot 1
                // and personalities to slot 2. With only one list, that button takes slot 1.
                if (item.news.News.Movies != null && item.news.News.Movies.Any() && item.news.News.Persons != null && item.news.News.Persons.Any())
                {
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[1] = GetViewFilms(item.news.News);
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[2] = GetViewPersonnalities(item.news.News);
                }
                else if (item.news.News.Movies != null && item.news.News.Movies.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[1] = GetViewFilms(item.news.News);
                else if (item.news.News.Persons != null && item.news.News.Persons.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[1] = GetViewPersonnalities(item.news.News);

            });


            // Links are joined with "||", so links a and b become "a||b". LINQ Aggregate without a
            // seed throws on an empty sequence, so an empty news list fails here.
            var actions = this.GetActions(_news.Select(a => a.News.Link).Aggregate((a, b) => a + "||" + b)).Select((a, i) => new { action = a, index = i }).ToList();

            // The array is sized to the action count and then filled by index, which keeps the
            // quick reply order equal to the GetActions order.
            model.Message.QuickReplies = new QuickReplies[actions.Count];
            actions.ForEach(item =>
            {
                model.Message.QuickReplies[item.index] = new QuickReplies
                {
                    ContentType = "text",
                    Title = item.action.Text,
                    Payload = item.action.Pattern,
                    ImageUrl = item.action.Image

                };
            });

            return model;
        }
        /// <summary>
        /// A web_url button that opens the URL that the news item's GetLink returns.
        /// </summary>
        private Button GetViewArticles(News model)
        {
            return new UrlButton
            {
                Title = "Lire l'article",
                Type = "web_url",
                Url = model.GetLink()
            };
        }

        /// <summary>
        /// A postback button whose payload is the intent code followed by "_View_Personnalities".
        /// </summary>
        private Button GetViewPersonnalities(News model)
        {
            return new PayLoadButton
            {
                Title = "Personnalités",
                Type = "postback",
                Payload = $"{FacebookKeyWords.INTENT_CODE}_View_Personnalities"
            };
        }

        /// <summary>
        /// A postback button whose payload is the intent code followed by "_View_Films".
        /// </summary>
        private Button GetViewFilms(News model)
        {
            return new PayLoadButton
            {
                Title = "Films",
                Type = "postback",
                Payload = $"{FacebookKeyWords.INTENT_CODE}_View_Films"
            };
        }

        /// <summary>
        /// Returns three fixed actions, in this order: Configurer, Mes news and De mes contacts.
        /// Each carries a label, a postback pattern and an icon URL.
        /// </summary>
        private List<FacebookModelAction> GetActions(string urls)
        {
            return new List<FacebookModelAction>
            {
                new FacebookModelAction
                {
                    Text = "Configurer",
                    Pattern = $"{FacebookKeyWords.INTENT_CODE}_Configurer_Notification_News",
                    Image = "http://bot.service.example/Images/settings.png"
                },
                new FacebookModelAction
                {
                    Text = "Mes news",
                    Pattern = $"{FacebookKeyWords.INTENT_CODE}_Configurer_Notification_News",
                    Image = "http://bot.service.example/Images/my.news.png"
                },
                new FacebookModelAction
                {
                    Text = "De mes contacts",
                    Pattern = $"{FacebookKeyWords.INTENT_CODE}_Configurer_Notification_News",
                    Image = "http://bot.service.example/Images/news.friend.png"
                }
            };
        }
    }
}
