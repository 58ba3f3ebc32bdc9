/*
 * Builds the reminder that lists the user's booked seances for today, one card per booking. The
 * constructor takes the bookings and the cinema records fetched for their URLs. InitModel sizes
 * the card array to the booking count, SetAttachment fills it by index and then compacts it, and
 * SetText states how many seances there are. Each booking is matched to a cinema record by link,
 * and its contacts are resolved to users through MongoContext to build the card subtitle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BatchConversation.FacebookModelFactories;
using BatchConversation.Notifications.MovieInTheater;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;
using MoreLinq;

namespace BatchConversation.Notifications.MovieToSeeInTheater
{
    public class UserMovieToSeeInTheaterFacebookModelFactory : UserMovieInTheaterFacebookModelFactory
    {
        private readonly List<MovieProjectedBooked> _movieProjecteds;
        /// <summary>
        /// Holds Cinema records; a booking is matched to one by comparing GetLink() with the
        /// booking Url.
        /// </summary>
        private readonly List<Cinema> _movies;

        public UserMovieToSeeInTheaterFacebookModelFactory(UserConversations user,
            List<MovieProjectedBooked> movieProjecteds, List<Cinema> movies) : base(user)
        {
            _movieProjecteds = movieProjecteds;
            _movies = movies;
        }

        protected override void InitModel()
        {
            base.InitModel();
            // One slot is made per booking so SetAttachment can write by index. This relies on
            // base.InitModel having created Attachment and Payload, and it must run before
            // SetAttachment.
            Model.Message.Attachment.Payload.Elements = new Element[_movieProjecteds.Count];
        }

        protected override void SetText()
        {
            Model.Message.Text = $"Hello {User.GetName()},";
            Model.Message.Text += "|@paragraph@|";
            Model.Message.Text += $"Juste pour t'informer que vous avez {GetSentenceSeanceNumber()} à regarder aujourd'hui";
        }

        protected override void SetAttachment()
        {
            _movieProjecteds.Select((m, i) => new { movie = m, index = i }).ForEach(item =>
            {
                var users = MongoContext.Instance.UserConversationFactory.GetUsersAsContact(item.movie.Contacts);
                // SingleOrDefault throws if two cinema records share the same link, so the records
                // passed in must have distinct links.
                var movie = _movies.SingleOrDefault(a => a.GetLink() == item.movie.Url);
                // When no cinema matches or the seance is null the slot stays null; the gaps are
                // dropped once every booking is done.
                if (movie == null)
                    return;
                if (item.movie.Seance == null)
                    return;
                var projecteds = $"à la séance {item.movie.Seance.GetSeance()}";

                // The subtitle joins contact names with commas. Two contacts A and B give "à voir
                // avec A,B  à la séance …"; with no contacts, only the seance text is shown.
                Model.Message.Attachment.Payload.Elements[item.index] = new Element
                {
                    Title = $"{movie.GetName()} ({movie.ReleaseDate.Date.ToShortDateString()} à {item.movie.Seance.GetTime()} )",
                    Subtitle = users.Any()? $"à voir avec {users.Select(a => a.GetName()).Aggregate((a, b) => a + "," + b)}  {projecteds}" : projecteds,
                    ImageUrl = movie.GetImage(),
                    Buttons = new Button[1]
                };
                Model.Message.Attachment.Payload.Elements[item.index].Buttons[0] = new UrlButton
                {
                    Title = "Plus",
                    Type = "web_url",
                    Url = movie.GetLink()
                };
            });
            // With three bookings where the second has no matching cinema, the result holds two
            // cards, still in booking order.
            Model.Message.Attachment.Payload.Elements = Model.Message.Attachment.Payload.Elements.Where(a => a != null).ToArray();

        }

        private string GetSentenceSeanceNumber()
        {
            // One booking gives " une séance"; three give " 3 séances ", whose spaces fit the
            // SetText sentence. An empty list gives " 0 séances ".
            if (_movieProjecteds.Count == 1)
                return " une séance";
            return $" {_movieProjecteds.Count} séances ";
        }

        protected override List<FacebookModelAction> GetActions()
        {
            return new List<FacebookModelAction>
            {
                new FacebookModelAction
                {
                    Text = "Plus..",
                    Pattern = "****No_Implement",
                    Image =
                        "http://bot.service.example/Images/settings.png"
                }
            };
        }
    }
}
