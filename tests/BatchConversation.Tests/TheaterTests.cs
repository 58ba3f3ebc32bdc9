using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Xunit;

namespace BatchConversation.Tests
{
    /// <summary>
    /// The modes movies-to-see-in-theater, movies-seen-in-theater and movies-may-be-seen-in-theater.
    /// </summary>
    [Collection("stand-ins")]
    public class TheaterTests
    {
        private static readonly DateTime AmelieRelease = new DateTime(2001, 4, 25);
        private static readonly DateTime BleuRelease = new DateTime(1988, 5, 11);

        private static readonly Cinema[] Cinemas =
        {
            new Cinema { Name = "Amélie", Link = "http://m/amelie", Photo = "http://img/amelie.jpg", ReleaseDate = AmelieRelease },
            new Cinema { Name = "Le Grand Bleu", Link = "http://m/bleu", Photos = new List<Photo> { new Photo { Image = "http://img/bleu.jpg" } }, ReleaseDate = BleuRelease }
        };

        private readonly StandInsFixture _standIns;

        public TheaterTests(StandInsFixture standIns)
        {
            _standIns = standIns;
        }

        private static UserConversations User(string id, string name, string senderId, params MovieProjectedBooked[] bookings)
        {
            var user = StandInsFixture.NewUser(id, name, senderId);
            user.Contacts.BookedItems.Movies = bookings.ToList();
            return user;
        }

        private static MovieProjectedBooked Booking(string url, DateTime time, string theater, params string[] contacts)
        {
            return new MovieProjectedBooked { Url = url, Time = time, Contacts = contacts.ToList(), Seance = new Seance { Theater = theater, Hour = time.ToString("HH:mm") } };
        }

        private IEnumerable<bool> Stored(string userId, Func<MongoDB.Bson.BsonValue, bool> flag)
        {
            return _standIns.Stored(userId)["Contacts"]["BookedItems"]["Movies"].AsBsonArray.Select(flag);
        }

        [Fact]
        public void TodaysSeancesAreAnnouncedOnce()
        {
            _standIns.Store(new[]
            {
                User("u1", "Alice", "1001",
                    Booking("http://m/amelie", DateTime.Today.AddHours(20.5), "Cinéma Lumière", "u2"),
                    Booking("http://m/bleu", DateTime.Today.AddHours(22), "Le Rex", "u2", "u3"),
                    Booking("http://m/amelie", DateTime.Today.AddDays(1).AddHours(20), "Le Rex", "u2")),
                User("u2", "Bruno", "1002", Booking("http://m/bleu", DateTime.Today.AddHours(18), "Le Rex")),
                User("u3", "Chloé", "1003", Booking("http://m/inconnu", DateTime.Today.AddHours(19), "Le Rex"), Booking("http://m/bleu", DateTime.Today.AddHours(21), "Le Rex"))
            }, Cinemas);

            _standIns.Run("batch", "movies-to-see-in-theater");

            Assert.Equal(3, _standIns.Posts().Count);
            Assert.Equal(new[] { $"Le Grand Bleu ({BleuRelease.ToShortDateString()} à 21:00 )" }, _standIns.PostTo("1003")["message"]["attachment"]["payload"]["elements"].Select(a => (string)a["title"]));
            var message = _standIns.PostTo("1001")["message"];
            Assert.Equal("Hello Alice,|@paragraph@|Juste pour t'informer que vous avez  2 séances  à regarder aujourd'hui", (string)message["text"]);
            var cards = message["attachment"]["payload"]["elements"];
            Assert.Equal(new[] { $"Amélie ({AmelieRelease.ToShortDateString()} à 20:30 )", $"Le Grand Bleu ({BleuRelease.ToShortDateString()} à 22:00 )" }, cards.Select(a => (string)a["title"]));
            Assert.Equal(new[] { "à voir avec Bruno  à la séance 20:30, Cinéma Lumière", "à voir avec Bruno,Chloé  à la séance 22:00, Le Rex" }, cards.Select(a => (string)a["subtitle"]));
            Assert.Equal(new[] { "http://img/amelie.jpg", "http://img/bleu.jpg" }, cards.Select(a => (string)a["image_url"]));
            Assert.Equal("http://m/amelie", (string)cards[0]["buttons"][0]["url"]);
            Assert.Equal("Plus..", (string)message["quick_replies"].Single()["title"]);
            message = _standIns.PostTo("1002")["message"];
            Assert.Equal("Hello Bruno,|@paragraph@|Juste pour t'informer que vous avez  une séance à regarder aujourd'hui", (string)message["text"]);
            Assert.Equal("à la séance 18:00, Le Rex", (string)message["attachment"]["payload"]["elements"][0]["subtitle"]);
            Assert.Equal(new[] { true, true, false }, Stored("u1", a => a["Seance"]["IsNotified"].AsBoolean));

            _standIns.Run("batch", "movies-to-see-in-theater");

            Assert.Equal(3, _standIns.Posts().Count);
        }

        [Fact]
        public void PastSeancesAreAskedAboutOneARun()
        {
            var yesterday = DateTime.Now.AddDays(-1);
            var longAgo = DateTime.Now.AddDays(-5);
            _standIns.Store(new[]
            {
                User("u1", "Alice", "1001",
                    Booking("http://m/amelie", yesterday, "Cinéma Lumière", "u2"),
                    Booking("http://m/bleu", longAgo, "Le Rex"),
                    Booking("http://m/bleu", DateTime.Now.AddDays(1), "Le Rex")),
                User("u2", "Bruno", "1002")
            }, Cinemas);

            _standIns.Run("batch", "movies-seen-in-theater");

            var message = Assert.Single(_standIns.Posts())["message"];
            Assert.Equal("Hey Alice,|@paragraph@|Avez-vous finalement pu regarder 'Amélie' comme prévue hier  avec Bruno ? ", (string)message["text"]);
            var card = message["attachment"]["payload"]["elements"].Single();
            Assert.Equal($"Amélie ({AmelieRelease.ToShortDateString()})", (string)card["title"]);
            Assert.Equal($" prévu de regarder avec Bruno  à la séance {yesterday:HH:mm}, Cinéma Lumière", (string)card["subtitle"]);
            Assert.Equal(
                new[] { "****User_Movie_Seen_In_Theater_Yes_urlhttp://m/amelie", "****User_Movie_Seen_In_Theater_No_urlhttp://m/amelie" },
                message["quick_replies"].Select(a => (string)a["payload"]));
            Assert.Equal(new[] { true, false, false }, Stored("u1", a => a["IsNotifiedAfterBooked"].AsBoolean));

            _standIns.Run("batch", "movies-seen-in-theater");

            var date = longAgo.ToString("dddd, dd MMMM yyyy", new CultureInfo("fr-FR"));
            Assert.Equal($"Hey Alice,|@paragraph@|Avez-vous finalement pu regarder 'Le Grand Bleu' comme prévue {date}  ? ", (string)_standIns.Posts()[1]["message"]["text"]);
            Assert.Equal(new[] { true, true, false }, Stored("u1", a => a["IsNotifiedAfterBooked"].AsBoolean));
        }

        [Fact]
        public void APastSeanceThatCantBeAskedAboutStaysToAsk()
        {
            _standIns.Store(new[] { User("u1", "Alice", "1001", Booking("http://m/amelie", DateTime.Now.AddDays(-1), "Cinéma Lumière")) }, Cinemas);

            _standIns.RunWith(_standIns.MongoUrl, $"http://127.0.0.1:{StandInsFixture.FreePort()}/me/messages", "batch", "movies-seen-in-theater");

            Assert.False(_standIns.Saved("u1"));

            _standIns.Store(new[] { User("u1", "Alice", "1001", Booking("http://m/inconnu", DateTime.Now.AddDays(-1), "Le Rex")) }, Cinemas);

            var output = _standIns.Run("batch", "movies-seen-in-theater");

            Assert.Contains("NullReferenceException", output.Split('\n').Single(a => a.Contains("status='ERROR'")));
            Assert.False(_standIns.Saved("u1"));
        }

        [Fact]
        public void EveryoneIsAskedAboutMoviesSeenNamingUpToTwoRecentlyCriticised()
        {
            MovieLiked Criticised(string name, int daysAgo) => new MovieLiked
            {
                Movie = new Data { Name = name, Link = "http://m/" + name },
                LocalCritics = new LocalCritics { Elements = new List<LocalCritic> { new LocalCritic { Date = DateTime.Now.AddDays(-daysAgo) } } }
            };
            var critic = User("u1", "Alice", "1001");
            critic.Movies.Elements = new List<MovieLiked> { Criticised("Vieux", 20), Criticised("Amélie", 3), Criticised("Le Grand Bleu", 1), Criticised("Léon", 2) };
            _standIns.Store(new[] { critic, User("u2", "Bruno", "1002"), User("u3", "Chloé", null) });

            _standIns.Run("batch", "movies-may-be-seen-in-theater");

            Assert.Equal(2, _standIns.Posts().Count);
            var message = _standIns.PostTo("1001")["message"];
            Assert.Equal("Hey Alice 😀😀|@paragraph@|À part Amélie et Le Grand Bleu, il y a-t-il un autre film vu récement que tu souhaites noter|@paragraph@|ou suggérer à un proche ? ✌\uFE0F✌\uFE0F", (string)message["text"]);
            Assert.Equal(new[] { "****User_May_Be_Seen_Movie_In_Theater_yes", "****User_May_Be_Seen_Movie_In_Theater_no" }, message["quick_replies"].Select(a => (string)a["payload"]));
            Assert.Equal("Hey Bruno 😀😀|@paragraph@|As-tu vu un film récemment dont tu souhaites apporter ta critique|@paragraph@|ou suggérer à un proche ? ✌\uFE0F", (string)_standIns.PostTo("1002")["message"]["text"]);
        }
    }
}
