/*
 * Builds the French prompt that asks a user whether they recently saw another film they want to
 * rate or suggest to someone close. SetText names up to two films returned by the recently-seen
 * checker and falls back to a generic question when there are none. No attachment is set.
 * GetActions offers yes and no quick replies whose patterns identify this prompt.
 */
using System.Collections.Generic;
using System.Linq;
using BatchConversation.FacebookModelFactories;
using BatchConversation.Notifications.MovieInTheater;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;

namespace BatchConversation.Notifications.MovieMayBeSeenInTheater
{
    public class MovieMayBeSeenInTheaterFacebookModel : UserMovieInTheaterFacebookModelFactory
    {
        private readonly IMoviesRecentlySeenChecker _recentlySeenChecker;

        public MovieMayBeSeenInTheaterFacebookModel(UserConversations user) : base(user)
        {
            _recentlySeenChecker = new MoviesRecentlySeenChecker();
        }

        protected override void SetText()
        {
            // At most two films are kept. If the checker returns five, only the first two in its
            // order are named, and an empty result switches to the generic wording below.
            var movies = _recentlySeenChecker.GetMoviesRecentlySeen(User).Take(2).ToList();
            Model.Message.Text = $"Hey {User.GetName()} 😀😀";
            // The |@paragraph@| token is appended as literal text and separates the greeting from
            // the question.
            Model.Message.Text += "|@paragraph@|";
            if (!movies.Any())
            {
                Model.Message.Text += "As-tu vu un film récemment dont tu souhaites apporter ta critique";
                Model.Message.Text += "|@paragraph@|";
                Model.Message.Text += "ou suggérer à un proche ? ✌\uFE0F";
            }
            else
            {
                var movieNames = movies.Select(a => a.Movie.GetName()).ToList().ListToSentence();
                Model.Message.Text += $"À part {movieNames}, il y a-t-il un autre film vu récement que tu souhaites noter";
                Model.Message.Text += "|@paragraph@|";
                Model.Message.Text += "ou suggérer à un proche ? ✌\uFE0F✌\uFE0F";
            }
        }

        /// <summary>
        /// Nothing is set here, so the message carries only the text and the two quick replies.
        /// </summary>
        protected override void SetAttachment()
        {
            
        }

        protected override List<FacebookModelAction> GetActions()
        {
            return new List<FacebookModelAction>
            {
                new FacebookModelAction
                {
                    // The Pattern string identifies the answer when the user taps a quick reply;
                    // the yes and no patterns differ only in their suffix.
                    Text = "Oui",
                    Pattern = "****User_May_Be_Seen_Movie_In_Theater_yes",
                    Image =
                       "http://bot.service.example/Images/like.png"
                },
                new FacebookModelAction
                {
                    Text = "Non",
                    Pattern = "****User_May_Be_Seen_Movie_In_Theater_no",
                    Image =
                       "http://bot.service.example/Images/dislike.png"
                }
            };
        }
    }
}
