/*
 * Turns a list of tracked news into one generic-template message. Each news item gets a card with
 * a truncated title and subtitle, an image, and a read-the-article link. Depending on whether the
 * news names films, people or both, the card also gets postback buttons. Three quick replies are
 * appended. GetModel builds everything on each call from the user's Facebook sender id and the
 * news list given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using BatchConversation.FacebookModelFactories;
using Common.ENews;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;

namespace BatchConversation.Notifications.News
{
    public class UserNewsFacebookModel
    {
        /// <summary>
        /// One card per news item, in the order of this list.
        /// </summary>
        private readonly IList<UserNewsTracked> _news;
        private readonly UserConversations _user;

        public UserNewsFacebookModel(UserConversations user, string txt,IList<UserNewsTracked> news)
        {
            _user = user;
            _news = news;
        }

        public FacebookModel GetModel()
        {
            // Elements is sized to the news count so the loop below fills each slot by index. The
            // list must not be empty, because Aggregate without a seed, used below for the links,
            // throws on an empty sequence.
            var model = new FacebookModel
            {
                Recipient = new Recipient {Id = _user.FacebookConversations.SenderId},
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

            _news.Select((n, i) => new {news = n, index = i}).ForEach(item =>
            {
                // Title and subtitle are cut to their first 78 characters. The subtitle uses
                // Content, or the Title when IsNullOrEmpty reports Content as empty. A
                // 100-character content therefore becomes its first 78 characters, while an empty
                // content repeats the title, cut the same way.
                model.Message.Attachment.Payload.Elements[item.index] = new Element()
                {
                    Title =
                        item.news.News.Title.Length > 78 ? item.news.News.Title.Substring(0, 78) : item.news.News.Title,
                    Subtitle =
                        (item.news.News.Content.IsNullOrEmpty()
                            ? item.news.News.Title
                            : item.news.News.Content).Length > 78
                            ? (item.news.News.Content.IsNullOrEmpty()
                                ? item.news.News.Title
                                : item.news.News.Content).Substring(0, 78)
                            : (item.news.News.Content.IsNullOrEmpty() ? item.news.News.Title : item.news.News.Content),
                    ImageUrl = item.news.News.GetImage()
                };

                // The button array is sized to fit. It gets 3 slots when the news has both films
                // and people, 2 when it has only one of them, and 1 otherwise. A null list and an
                // empty list both count as absent.
                if (item.news.News.Movies != null && item.news.News.Movies.Any() && item.news.News.Persons != null &&
                    item.news.News.Persons.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons = new Button[3];
                else if ((item.news.News.Movies != null && item.news.News.Movies.Any()) || item.news.News.Persons != null &&
                         item.news.News.Persons.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons = new Button[2];
                else
                    model.Message.Attachment.Payload.Elements[item.index].Buttons = new Button[1];
                // Slot 0 is always the article link. The branches below fill the remaining slots
                // with films first, then personalities, matching the sizes chosen above so that no
                // slot is left null.
                model.Message.Attachment.Payload.Elements[item.index].Buttons[0] = GetViewArticles(item.news.News);

                if (item.news.News.Movies != null && item.news.News.Movies.Any() && item.news.News.Persons != null &&
                    item.news.News.Persons.Any())
                {
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[1] = GetViewFilms(item.news.News);
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[2] = GetViewPersonnalities(item.news.News);
                }
                else if (item.news.News.Movies != null && item.news.News.Movies.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[1] = GetViewFilms(item.news.News);
                else if (item.news.News.Persons != null && item.news.News.Persons.Any())
                    model.Message.Attachment.Payload.Elements[item.index].Buttons[1] = GetViewPersonnalities(item.news.News);
            });

            // All article links are joined with "||" and passed to GetActions; links L1 and L2
            // give "L1||L2". Each returned action then becomes a text quick reply at the same
            // index.
            var actions = GetActions(_news.Select(a => a.News.Link).Aggregate((a, b) => a + "||" + b)).Select((a, i) => new { action = a, index = i }).ToList();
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

        private Button GetViewArticles(Common.SharedObject.ENews.News model)
        {
            // Opens the article in the browser at the news item's GetLink().
            return new UrlButton
            {
                Title = "Lire l'article",
                Type = "web_url",
                Url = model.GetLink()
            };
        }

        /// <summary>
        /// A postback with a fixed payload, so the tap goes back to the bot rather than opening a
        /// page.
        /// </summary>
        private Button GetViewPersonnalities(Common.SharedObject.ENews.News model)
        {
            return new PayLoadButton()
            {
                Title = "Personnalités",
                Type = "postback",
                Payload = "*****View_Personnalities"
            };
        }

        /// <summary>
        /// Like the personalities button, the payload is fixed and the same on every card that
        /// names films.
        /// </summary>
        private Button GetViewFilms(Common.SharedObject.ENews.News model)
        {
            return new PayLoadButton()
            {
                Title = "Films",
                Type = "postback",
                Payload = "*****View_Films"
            };
        }

        /// <summary>
        /// Returns three quick replies. All of them share the ****Configurer_Notification_News
        /// pattern, so the handler receives the same payload whichever one is tapped.
        /// </summary>
        private List<FacebookModelAction> GetActions(string urls)
        {
            return new List<FacebookModelAction>
            {
                new FacebookModelAction
                {
                    Text = "Configurer",
                    Pattern = "****Configurer_Notification_News",
                    Image =
                        "http://bot.service.example/Images/settings.png"
                },
                new FacebookModelAction
                {
                    Text = "Mes news",
                    Pattern = "****Configurer_Notification_News",
                    Image =
                        "http://bot.service.example/Images/my.news.png"
                },
                new FacebookModelAction
                {
                    Text = "De mes contacts",
                    Pattern = "****Configurer_Notification_News",
                    Image =
                        "http://bot.service.example/Images/news.friend.png"
                }
            };
        }
    }
}
