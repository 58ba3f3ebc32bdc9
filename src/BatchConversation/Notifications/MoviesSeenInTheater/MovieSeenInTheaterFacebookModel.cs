/*
 * Builds the Facebook message that asks a user whether they went to a booked showing of a movie.
 * The overridden hooks fill the model from the base factory. SetText writes the greeting and the
 * question, and SetAttachment fills one card with the movie's title, release date, image and a
 * link button. GetActions supplies yes and no replies whose patterns carry the booking's URL.
 * SetAttachment writes index 0 of the one-element array that InitModel creates, so InitModel must
 * run first. Contacts booked with the user are looked up once, in the constructor, and are named
 * in both the question and the card subtitle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BatchConversation.FacebookModelFactories;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Evrifen.Service.Utilities;
using BatchConversation.Notifications.MovieInTheater;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using FacebookHttpLib.Bot.Models.Standard;
using FacebookHttpLib.Models;

namespace BatchConversation.Notifications.MoviesSeenInTheater
{
    public class MovieSeenInTheaterFacebookModel : UserMovieInTheaterFacebookModelFactory
    {
        private readonly MovieProjectedBooked _movieProjected;
        private readonly Cinema _movie;
        private readonly List<UserConversations> _contacts;

        public MovieSeenInTheaterFacebookModel(UserConversations user, MovieProjectedBooked movieProjected, Cinema movie) : base(user)
        {
            _movieProjected = movieProjected;
            _movie = movie;
            // Resolving contacts once here makes the question and the subtitle list the same
            // names; an empty result leaves both without a contacts phrase.
            _contacts = MongoContext.Instance.UserConversationFactory.GetUsersAsContact(_movieProjected.Contacts);
        }

        protected override void InitModel()
        {
            base.InitModel();
            // Exactly one card slot is allocated; without this, Elements stays null and the write
            // in SetAttachment throws.
            Model.Message.Attachment.Payload.Elements = new Element[1];
        }

        protected override void SetText()
        {
            Model.Message.Text = $"Hey {User.GetName()},";
            Model.Message.Text += "|@paragraph@|";
            // Example: with contacts A and B and a showing yesterday, the question ends with
            // "comme prévue hier  avec A, B ? ", where the double space comes from the contacts
            // phrase's own leading space.
            Model.Message.Text += $"Avez-vous finalement pu regarder '{_movie.GetName()}' comme prévue {GetSeanceDate()} {GetWithContactsSentence()} ? ";
        }
        /// <summary>
        /// Example: a showing three days before today gives a difference of 3, so the date is
        /// written in the fr-FR long form: weekday, day, month name and year.
        /// </summary>
        private string GetSeanceDate()
        {
            // "hier" is used for a showing dated yesterday (or earlier today). Older showings get a
            // full French date.
            return (DateTime.Today - _movieProjected.Time.Date).Days <= 1 ? "hier" : _movieProjected.Time.ToString("dddd, dd MMMM yyyy", new System.Globalization.CultureInfo("fr-FR"));
        }

        protected override void SetAttachment()
        {
            // The showing phrase is optional; without a Seance, the subtitle ends with the spaces
            // that follow the contacts phrase.
            string sentence = _movieProjected.Seance != null ? 
                $"à la séance {_movieProjected.Seance.GetSeance()}" : string.Empty;

            // The title puts the release date, in the current culture's short date format, in
            // brackets after the movie name.
            Model.Message.Attachment.Payload.Elements[0] = new Element()
            {
                Title = $"{_movie.GetName()} ({_movie.ReleaseDate.ToShortDateString()})",
                Subtitle = $"{GetWatchWithContactsSentence()}  {sentence}",
                ImageUrl = _movie.GetImage(),
                Buttons = new Button[1]
            };

            // Buttons was sized to one just above, so this fills its only slot with a link to the
            // URL returned by GetLink.
            Model.Message.Attachment.Payload.Elements[0].Buttons[0] = new UrlButton()
            {
                Title = "Plus",
                Type = "web_url",
                Url = _movie.GetLink()
            };
        }

        private string GetWithContactsSentence()
        {
            string contacts = GetContactNames();
            return !Utility.IsNullOrEmpty(contacts) ? $" avec {contacts}" : string.Empty;
        }

        private string GetWatchWithContactsSentence()
        {
            string contacts = GetContactNames();
            return !Utility.IsNullOrEmpty(contacts) ? $" prévu de regarder avec {contacts}" : string.Empty;
        }
        

        private  string GetContactNames()
        {
            // Joins names with a comma and space; for example, three contacts give "A, B, C". The
            // Any check matters because Aggregate without a seed throws on an empty sequence.
            return _contacts.Any() ? _contacts.Select(a=>a.GetName()).Aggregate((a,b)=>a + ", " + b) : string.Empty;
        }

        /// <summary>
        /// Each reply pattern is a fixed prefix followed directly by the booking's URL, with no
        /// separator between them.
        /// </summary>
        protected override List<FacebookModelAction> GetActions()
        {
            return new List<FacebookModelAction>()
            {
                new FacebookModelAction
                {
                    Text = "Oui",
                    Pattern = $"****User_Movie_Seen_In_Theater_Yes_url{_movieProjected.Url}",
                    Image = "http://bot.service.example/Images/like.png"
                },
                new FacebookModelAction
                {
                    Text = "Non",
                    Pattern = $"****User_Movie_Seen_In_Theater_No_url{_movieProjected.Url}",
                    Image = "http://bot.service.example/Images/dislike.png"
                },
            };
        }
    }
}
