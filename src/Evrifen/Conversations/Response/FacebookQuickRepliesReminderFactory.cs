/*
 * Builds the reminder message for movies a user asked to be reminded of: a text naming the titles
 * and the hour, a generic template with one card per cinema entry found, and four quick replies.
 * The constructor looks up the cinema entries from the cache by each movie's link, and that list,
 * not the movie list, sizes the cards, names the titles and fills the reply payloads; only the
 * hour comes from the movie list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Datas.Factories;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;

namespace Evrifen.Conversations.Response {
    public class FacebookQuickRepliesReminderFactory : FacebookModelFactory {
        IList<UserMovieToRemindModel> _movies;

        List<Cinema> _cinemas;

        public FacebookQuickRepliesReminderFactory(string senderId, IList<UserMovieToRemindModel> movies) : base(senderId) {
            _movies = movies;

            // Looked up once here, so each later GetModel or GetText call reuses the same entries.
            _cinemas = MongoContext.Instance.CinemaFactory.GetMovieFromCacheByUrls(_movies.Select(a => a.Movie.Movie.Link).ToList<string>());
        }

        public override FacebookModel GetModel() {
            // The element array is sized to the cinema count so each entry fills exactly one card
            // by its index below; no cinema gives an empty card list.
            FacebookModel model = new FacebookModel {
                Recipient = new Recipient() { Id = FacebookSenderId },
                Message = new Message() {
                    Text = GetText(),
                    Attachment = new Attachment() {
                        Type = "template",
                        Payload = new Payload() {
                            TemplateType = "generic",
                            Elements = new Element[_cinemas.Count]
                        }
                    }
                }
            };

            // Each card shows the entry's name, tag names and image, with two postback buttons
            // that carry the same fixed payload.
            _cinemas.Select((c, i) => new { cinema = c, index = i }).ForEach(item => {
                model.Message.Attachment.Payload.Elements[item.index] = new Element() {
                    Title = item.cinema.Name,
                    Subtitle = item.cinema.GetTagChainNames(),
                    ImageUrl = item.cinema.GetImage(),
                    Buttons = new PayLoadButton[] {
                        new PayLoadButton() { Title = "VOD", Type = "postback", Payload = "DEVELOPER_DEFINED_PAYLOAD"},
                        new PayLoadButton() { Title = "Plus", Type = "postback", Payload = "DEVELOPER_DEFINED_PAYLOAD"}
                    }
                };
            });

            // Four slots match the four actions GetActions returns; adding an action without
            // growing this array would throw IndexOutOfRangeException.
            model.Message.QuickReplies = new QuickReplies[4];

            // All cinema links joined with "||" are appended to every payload, e.g. links a and b
            // give "...yes_to_watch_a||b", and no cinema found gives an empty string.
            GetActions(string.Join("||", _cinemas.Select(a => a.Link))).Select((a, i) => new { action = a, index = i }).ForEach(item => {
                model.Message.QuickReplies[item.index] = new QuickReplies() { ContentType = "text", Title = item.action.Text, Payload = item.action.Pattern, ImageUrl = item.action.Image };
            });

            return model;
        }

        private String GetDate() {
            // Only the first movie's hour is shown and minutes are dropped, e.g. a date at 20:30
            // gives "20h"; with no movies the text says "#undefined".
            UserMovieToRemindModel userMovie = _movies.FirstOrDefault();

            if (userMovie != null) {
                return userMovie.Date.Hour + "h";
            }

            return "#undefined";
        }

        private String GetMoviesName() {
            Cinema cinema = _cinemas.FirstOrDefault();

            if (cinema != null) {
                // One entry is shown by GetName alone, while for several the earlier ones use Name
                // and only the last uses GetName.
                if (_cinemas.Count <= 1) {
                    return cinema.GetName();
                } else {
                    // Lists every name but the last, each quoted, then adds " et " and the last name.
                    // With three cinemas A, B, C this gives "'A', 'B' et C".
                    return "'" + _cinemas.Select(a => a.Name).Take(_cinemas.Count - 1).Aggregate((a, b) => a + "', '" + b) + "' et " + _cinemas.Last().GetName(); ;
                }
            }

            return "#undefined";
        }

        public string GetText() {
            // Joins the greeting with the names from GetMoviesName and the hour from GetDate;
            // either part reads "#undefined" when its list is empty.
            return "Hello,\n" + "C'est l'heure :), \n" + String.Format("Vous avez souhaité que je vous rappelle de visionner {0} \n aujourd'hui à {1}", GetMoviesName(), GetDate());
        }

        /// <summary>
        /// Returns the four answers in display order; each payload is a fixed prefix followed by
        /// the joined cinema links, and each answer carries its own icon.
        /// </summary>
        private static IEnumerable<FacebookModelAction> GetActions(String urls) {
            return new List<FacebookModelAction>() {
                new FacebookModelAction() { Text = "Ok, je vais regarder", Pattern = String.Format("****remind_movie_answer_yes_to_watch_{0}", urls), Image = "http://bot.service.example/Images/like.png"},
                new FacebookModelAction() { Text = "Non, plus envie", Pattern = String.Format("****remind_movie_answer_no_to_watch_{0}", urls), Image = "http://bot.service.example/Images/dislike.png"},
                new FacebookModelAction() { Text = "Déjà regardé", Pattern = String.Format("****remind_movie_answer_aready_watched_{0}", urls), Image = "http://bot.service.example/Images/eye.png"},
                new FacebookModelAction() { Text = "Rappel moi encore", Pattern = String.Format("****remind_movie_answer_remind_again_{0}", urls), Image = "http://bot.service.example/Images/clock-next.png"},
            };

        }
    }
}
