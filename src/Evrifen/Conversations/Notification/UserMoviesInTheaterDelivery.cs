/*
 * Builds movie-booking reminders for a Facebook bot, posts them, and records which bookings were
 * handled. Each processor's Compute selects bookings from the user's booked movies, and Execute
 * hands them to a delivery that posts one message and reports whether it got through. Only after a
 * successful post does the processor flag the bookings and save the user, so a failed post leaves
 * them unflagged. One flow lists every booking ready to watch today. The other asks about a single
 * booking, with yes and no actions, whether it was watched as planned yesterday.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations.Contacts;
using Evrifen.Service.Utilities;
using FacebookHttpLib;
using FacebookHttpLib.Bot.Models;
using MoreLinq;

namespace Evrifen.Conversations.Notification
{
    /// <summary>
    /// Subclasses supply only the model factory. Sent does the posting and returns the outcome that
    /// the processors use to decide whether to persist anything.
    /// </summary>
    public abstract class UserMoviesInTheaterDelivery
    {
        protected readonly UserConversations User;

        protected UserMoviesInTheaterDelivery(UserConversations user)
        {
            User = user;
        }

        /// <summary>
        /// Called on every Sent, so each send builds its model from scratch.
        /// </summary>
        protected abstract UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory();

        public virtual bool Sent()
        {
            var factory = GetFacebookModelFactory();
            // Each call builds a fresh handler and posts exactly one message built by the
            // subclass's factory, and returns whether it was delivered.
            var handler = new FacebookApiHandler();
            return handler.PostRequest(factory.GetModel()).Result;
        }
    }

    public class UserMoviesToSeeInTheaterProcessor : UserMoviesInTheaterProcessor
    {
        public UserMoviesToSeeInTheaterProcessor(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// The first guard treats a null list the same as an empty one. The second returns early
        /// when no booking is ready, leaving ComputedProjected untouched.
        /// </summary>
        protected override void Compute()
        {
            if ((User.Contacts.BookedItems.Movies?.Count ?? 0) == 0) return;
            if (!User.Contacts.BookedItems.Movies.Any(a => a.IsReadyToNotifyBeforToSee()))
                return;

            ComputedProjected = User.Contacts.BookedItems.Movies.Where(a => a.IsReadyToNotifyBeforToSee()).ToList();

        }

        public override void Execute()
        {
            var delivery = new UserMoviesToSeeInTheaterDelivery(User, ComputedProjected);
            if (!delivery.Sent()) return;

            // Seances are marked notified only after the post delivered. A repeat run before this
            // point would send the same reminder again.
            ComputedProjected.ForEach(a => a.Seance.SetNotifiedState());
            // Saving the user is what makes the seance flags set above persist, because the
            // bookings come from the user's own booked list.
            MongoContext.Instance.UserConversationFactory.UpdateUser(User);

        }
    }

    public class UserMovieToSeeInTheaterFacebookModelFactory : UserMovieInTheaterFacebookModelFactory
    {
        private readonly List<MovieProjectedBooked> _movieProjecteds;
        /// <summary>
        /// Matched to bookings in SetAttachment by comparing each entry's GetLink with the
        /// booking's Url.
        /// </summary>
        private readonly List<Cinema> _movies;

        public UserMovieToSeeInTheaterFacebookModelFactory(UserConversations user, List<MovieProjectedBooked> movieProjecteds, List<Cinema> movies) : base(user)
        {
            _movieProjecteds = movieProjecteds;
            _movies = movies;
        }

        protected override void InitModel()
        {
            base.InitModel();
            // One slot per booking, so each element lands at its booking's index. Slots left null
            // are removed at the end of SetAttachment.
            Model.Message.Attachment.Payload.Elements = new Element[_movieProjecteds.Count];
        }

        protected override void SetText()
        {
            Model.Message.Text = $"Hello {User.GetName()},";
            Model.Message.Text += "|@paragraph@|";
            Model.Message.Text +=
                    $"Juste pour t'informer que vous avez {GetSentenceSeanceNumber()} à regarder aujourd'hui";

        }

        protected override void SetAttachment()
        {
            _movieProjecteds.Select((m, i) => new { movie = m, index = i })
                 .ForEach(item =>
                    {
                        var contacts = MongoContext.Instance.UserConversationFactory.GetUsersAsContact(item.movie.Contacts);
                        // SingleOrDefault yields null when no entry has this link and throws
                        // InvalidOperationException if two entries share it.
                        var movie = _movies.SingleOrDefault(a => a.GetLink() == item.movie.Url);
                        // A movie with no matching cinema, or with no seance, leaves its element
                        // null. The gaps are dropped once every booking is done.
                        if (movie == null) return;
                        if (item.movie.Seance == null) return;

                        var seance = $"à la séance {item.movie.Seance.GetSeance()}";

                        // For example, with contacts A and B the subtitle reads "à voir avec A,B
                        // à la séance X"; with no contacts it is just "à la séance X".
                        Model.Message.Attachment.Payload.Elements[item.index] = new Element()
                        {
                            Title = $"{movie.Name} ({movie.ReleaseDate})",
                            Subtitle = contacts.Any()
                                ? $"à voir avec {(contacts.Select(a => a.GetName()).Aggregate((a, b) => a + "," + b))}  {seance}"
                                : seance,
                            ImageUrl = movie.GetImage(),
                            Buttons = new Button[1]
                        };

                        // Fills the single button slot allocated just above with a link to the
                        // movie's page.
                        Model.Message.Attachment.Payload.Elements[item.index].Buttons[0] = new UrlButton()
                        {
                            Title = "Plus",
                            Type = "web_url",
                            Url = movie.GetLink()
                        };
                    });
            // Compacting keeps booking order. For example, three bookings where the middle one has
            // no matching cinema end up as two elements, first then third.
            Model.Message.Attachment.Payload.Elements = Model.Message.Attachment.Payload.Elements.Where(a => a != null).ToArray();
        }

        private string GetSentenceSeanceNumber()
        {
            // For example, one booking gives " une séance" and three give " 3 séances ".
            return _movieProjecteds.Count == 1 ? " une séance" : $" {_movieProjecteds.Count} séances ";
        }

        protected override List<Evrifen.Conversations.Response.FacebookModelAction> GetActions()
        {
            return new List<Evrifen.Conversations.Response.FacebookModelAction>()
            {
                new Evrifen.Conversations.Response.FacebookModelAction()
                {
                    Text = "Plus..",
                    Pattern = "****No_Implement",
                    Image = "http://bot.service.example/Images/settings.png"
                }
            };
        }
    }

    public class MoviesSeenInTheaterDelivery : UserMoviesInTheaterDelivery
    {
        private readonly MovieProjectedBooked _projectedMovie;

        public MoviesSeenInTheaterDelivery(UserConversations user, MovieProjectedBooked projectedMovie) : base(user)
        {
            _projectedMovie = projectedMovie;
        }

        /// <summary>
        /// Looks up the cinema entry by the booking's Url each time a model is needed, so every
        /// Sent costs one store lookup.
        /// </summary>
        protected override UserMovieInTheaterFacebookModelFactory GetFacebookModelFactory()
        {
            var movie = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(_projectedMovie.Url);
            return new MovieSeenInTheaterFacebookModel(User, _projectedMovie,movie);
        }
    }
    public class MovieSeenInTheaterFacebookModel : UserMovieInTheaterFacebookModelFactory
    {
        private readonly MovieProjectedBooked _movieProjected;
        private readonly Cinema _movie;
        private readonly List<UserConversations> _contacts;

        public MovieSeenInTheaterFacebookModel(UserConversations user, MovieProjectedBooked movieProjected, Cinema movie) : base(user)
        {
            _movieProjected = movieProjected;
            _movie = movie;
            // Resolved once, when the model is constructed, and shared by both sentence helpers
            // below.
            _contacts = MongoContext.Instance.UserConversationFactory.GetUsersAsContact(_movieProjected.Contacts);
        }

        protected override void InitModel()
        {
            base.InitModel();
            Model.Message.Attachment.Payload.Elements = new Element[1];
        }

        protected override void SetText()
        {
            Model.Message.Text = $"Hello {User.GetName()},";
            Model.Message.Text += "|@paragraph@|";
            Model.Message.Text +=
                        $"Avez-vous finalement pu regarder '{_movie.GetName()}' comme prévue hier {GetWithContactsSentence()} ? ";

        }

        protected override void SetAttachment()
        {
            // When there is no seance, that part of the subtitle is empty rather than the build
            // failing.
            var seance = _movieProjected.Seance != null ? $"à la séance {_movieProjected.Seance.GetSeance()}" : string.Empty;

            // For example, with contacts A and B and seance S, the subtitle is " prévu de regarder
            // avec A, B  à la séance S". With no contacts it starts with two spaces.
            Model.Message.Attachment.Payload.Elements[0] = new Element()
            {
                Title = $"{_movie.Name} ({_movie.ReleaseDate})",
                Subtitle = $"{GetWatchWithContactsSentence()}  {seance}",
                ImageUrl = _movie.GetImage(),
                Buttons = new Button[1]
            };

            Model.Message.Attachment.Payload.Elements[0].Buttons[0] = new UrlButton()
            {
                Title = "Plus",
                Type = "web_url",
                Url = _movie.GetLink()
            };
        }

        private string GetWithContactsSentence()
        {
            var contactNames = GetContactNames();

            return !Utility.IsNullOrEmpty(contactNames)
                ? $" avec {contactNames}"
                : string.Empty;
        }

        private string GetWatchWithContactsSentence()
        {
            var contactNames = GetContactNames();

            return !Utility.IsNullOrEmpty(contactNames)
                ? $" prévu de regarder avec {contactNames}"
                : string.Empty;
        }

        /// <summary>
        /// Joins the names with ", ". Aggregate throws on an empty sequence, which the Any check
        /// prevents.
        /// </summary>
        private string GetContactNames()
        {
            return _contacts.Any()
                ? _contacts.Select(a => a.GetName()).Aggregate((a, b) => a + ", " + b)
                : string.Empty;
        }

        protected override List<Evrifen.Conversations.Response.FacebookModelAction> GetActions()
        {
            return new List<Evrifen.Conversations.Response.FacebookModelAction>()
            {
                new Evrifen.Conversations.Response.FacebookModelAction()
                {
                    // Both patterns carry the booking's Url after a fixed prefix, which keeps the
                    // yes and no replies for different bookings distinct.
                    Text = "Oui",
                    Pattern = $"****User_Movie_Seen_In_Theater_Yes_url{_movieProjected.Url}",
                    Image = "http://bot.service.example/Images/like.png"
                },new Evrifen.Conversations.Response.FacebookModelAction()
                {
                    Text = "Non",
                    Pattern = $"****User_Movie_Seen_In_Theater_No_url{_movieProjected.Url}",
                    Image = "http://bot.service.example/Images/dislike.png"
                }
            };
        }
    }

    public class MoviesSeenInTheaterProcessor : UserMoviesInTheaterProcessor
    {
        public MoviesSeenInTheaterProcessor(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Selects every past booking that has a seance and was not asked about yet. Execute still
        /// sends only the first one per run.
        /// </summary>
        protected override void Compute()
        {
            if ((User.Contacts.BookedItems.Movies?.Count ?? 0) == 0) return;
            if (!User.Contacts.BookedItems.Movies.Any(a => a.Seance != null && a.ReadyToNotifyAfterTimeBooked()))
                return;

            ComputedProjected = User.Contacts.BookedItems.Movies.Where(a => a.Seance != null && a.ReadyToNotifyAfterTimeBooked()).ToList();
            
        }

        public override void Execute()
        {
            // Only this booking gets IsNotifiedAfterBooked set below. The others computed in this
            // run keep their current state.
            var movie = ComputedProjected.FirstOrDefault();
            if (movie == null) return;
            var moviesSeenInTheaterDelivery = new MoviesSeenInTheaterDelivery(User, movie);
            if (!moviesSeenInTheaterDelivery.Sent()) return;
            // Set only after a successful post, then persisted with the whole user document.
            movie.IsNotifiedAfterBooked = true;
            MongoContext.Instance.UserConversationFactory.UpdateUser(User);
        }
    }
}
