/*
 * Builds a reminder message for one recipient: a text naming the items to watch and the hour, one
 * generic template card per cinema record, and four answer quick replies. The constructor looks up
 * the cinema records from the links of the reminded movies, and every later step reads that list.
 * It sets the size of the card array, supplies the names in the text and forms the joined links
 * placed in each answer payload. The hour comes from the first reminded movie instead.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;
using Utility = Evrifen.Service.Utilities.Utility;

namespace BatchConversation.FacebookModelFactories
{
    public class FacebookQuickRepliesReminderFactory : FacebookModelFactory
    {
        private IList<UserMovieToRemindModel> _movies;
        private List<Cinema> _cinemas;

        public FacebookQuickRepliesReminderFactory(string senderId, IList<UserMovieToRemindModel> movies)
            : base(senderId)
        {
            _movies = movies;
            // The lookup runs once, here. The cards, the name list and the answer payloads all
            // come from this list rather than from _movies, so their counts follow what the lookup
            // returns. A null movies list throws here.
            _cinemas = MongoContext.Instance.CinemaFactory.GetMovieFromCacheByUrls(_movies.Select(a => a.Movie.Movie.Link).ToList());
        }

        public override FacebookModel GetModel()
        {
            var model = new FacebookModel
            {
                Recipient = new Recipient { Id = FacebookSenderId },
                Message = new Message
                {
                    Text = GetText(),
                    Attachment = new Attachment
                    {
                        Type = "template",
                        Payload = new Payload
                        {
                            TemplateType = "generic",
                            Elements = new Element[_cinemas.Count]
                        }
                    }

                }
            };

            // Pairs each cinema with its position and writes its card into the matching slot, so
            // the cards keep the order of the list.
            _cinemas
                .Select((c, i) => new { cinema = c, index = i })
                .ForEach(item =>
                {
                    model.Message.Attachment.Payload.Elements[item.index] = new Element
                    {
                        Title = item.cinema.Name,
                        Subtitle = item.cinema.GetTagChainNames(),
                        ImageUrl = item.cinema.GetImage(),
                        Buttons = new[]{
                            new PayLoadButton
                            {
                                Title = "VOD",
                                Type = "postback",
                                Payload = "DEVELOPER_DEFINED_PAYLOAD"
                            },
                            new PayLoadButton
                            {
                                Title = "Plus",
                                Type = "postback",
                                Payload = "DEVELOPER_DEFINED_PAYLOAD"
                            },
                        }

                    };
                });

            // Fixed at four to match the four answers GetActions returns; adding a fifth answer
            // without growing this array would throw when the loop writes index 4.
            model.Message.QuickReplies = new QuickReplies[4];

            // Links are joined with "||", for example "a||b||c", and none gives an empty string.
            // The joined string goes into every answer payload, so one answer covers all listed
            // items.
            var urls = string.Join("||", _cinemas.Select(a => a.Link));

            // Each answer's Text, Pattern and Image become the quick reply's Title, Payload and
            // ImageUrl, in the order GetActions lists them.
            GetActions(urls)
            .Select((a, i) => new { action = a, index = i })
            .ForEach(item =>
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

        private string GetDate()
        {
            var movie = _movies.FirstOrDefault();
            // Only the hour of the first movie's date is used, so 20:45 gives "20h". With no
            // movies the text gets "#undefined" instead.
            return movie != null ? string.Concat(movie.Date.Hour, "h") : "#undefined";
        }

        private string GetMoviesName()
        {
            if (_cinemas.FirstOrDefault() == null) return "#undefined";

            // With three cinemas A, B and C, the first two names are quoted and comma-joined,
            // giving "'A', 'B' et " followed by C's GetName(). A single cinema gives just its
            // GetName(), and an empty list has already returned "#undefined" above.
            return _cinemas.Count > 1
                ? "'" + _cinemas.Select(a => a.Name).Take(_cinemas.Count - 1).Aggregate((a, b) => a + "', '" + b) + "' et " + _cinemas.Last().GetName()
                : _cinemas[0].GetName();
        }

        /// <summary>
        /// Public, and also used by GetModel for the message text; it reads the cinema list through
        /// GetMoviesName and the first movie through GetDate.
        /// </summary>
        public string GetText()
        {
            var text = "Hello,\n";
            text += "C'est l'heure :), \n";
            text += $"Vous avez souhaité que je vous rappelle de visionner {GetMoviesName()} \n aujourd'hui à {GetDate()}";

            return text;
        }

        /// <summary>
        /// Rebuilt on each call. The patterns differ only in the answer part before the shared link
        /// suffix, so a reply payload identifies both the answer picked and the items it covers.
        /// </summary>
        private static IEnumerable<FacebookModelAction> GetActions(string urls)
        {
            return new List<FacebookModelAction>
            {
                new FacebookModelAction
                {
                    Text = "Ok, je vais regarder",
                    Pattern = $"****remind_movie_answer_yes_to_watch_{urls}",
                    Image = "http://media.example/Images/like.png"

                },
                new FacebookModelAction
                {
                    Text = "Non, plus envie",
                    Pattern = $"****remind_movie_answer_no_to_watch_{urls}",
                    Image = "http://media.example/Images/dislike.png"
                },
                new FacebookModelAction
                {
                    Text = "Déjà regardé",
                    Pattern = $"****remind_movie_answer_aready_watched_{urls}",
                    Image = "http://media.example/Images/eye.png"
                },
                new FacebookModelAction
                {
                    Text = "Rappel moi encore",
                    Pattern = $"****remind_movie_answer_remind_again_{urls}",
                    Image = "http://media.example/Images/clock-next.png"
                }
            };
        }
    }
}
