using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BatchConversation.Tests
{
    /// <summary>
    /// The reminder mode.
    /// </summary>
    [Collection("stand-ins")]
    public class ReminderTests
    {
        private readonly StandInsFixture _standIns;

        public ReminderTests(StandInsFixture standIns)
        {
            _standIns = standIns;
        }

        private static MovieLiked Liked(string link, DateTime remindDate)
        {
            return new MovieLiked { Movie = new Data { Name = link, Link = link }, RemindDate = remindDate };
        }

        private void StoreUserWithTwoMoviesDue()
        {
            var due = StandInsFixture.NewUser("u1", "Alice", "1001");
            due.Movies.Elements = new List<MovieLiked> { Liked("http://m/amelie", DateTime.Today.AddHours(20)), Liked("http://m/bleu", DateTime.Today.AddDays(-1)) };
            var later = StandInsFixture.NewUser("u2", "Bruno", "1002");
            later.Movies.Elements = new List<MovieLiked> { Liked("http://m/amelie", DateTime.Today.AddDays(1)) };
            _standIns.Store(new[] { due, later }, new[]
            {
                new Cinema { Name = "Amélie", Link = "http://m/amelie", Photo = "http://img/amelie.jpg", Tags = new List<string> { "Comédie", "Romance" } },
                new Cinema { Name = "Le Grand Bleu", Link = "http://m/bleu", Photos = new List<Photo> { new Photo { Image = "http://img/bleu.jpg" } }, Tags = new List<string> { "Drame" } }
            });
        }

        private IEnumerable<bool> Suggested(string userId)
        {
            return _standIns.Stored(userId)["Movies"]["Elements"].AsBsonArray.Select(a => a["IsSuggested"].AsBoolean);
        }

        [Fact]
        public void MoviesDueAreRemindedOnceThenMarkedSuggested()
        {
            StoreUserWithTwoMoviesDue();

            _standIns.Run("batch", "reminder");

            var message = Assert.Single(_standIns.Posts())["message"];
            Assert.Equal("1001", (string)_standIns.Posts()[0]["recipient"]["id"]);
            Assert.Equal("Hello,\nC'est l'heure :), \nVous avez souhaité que je vous rappelle de visionner 'Amélie' et Le Grand Bleu \n aujourd'hui à 20h", (string)message["text"]);
            var cards = message["attachment"]["payload"]["elements"];
            Assert.Equal(new[] { "Amélie", "Le Grand Bleu" }, cards.Select(a => (string)a["title"]));
            Assert.Equal(new[] { "Comédie, Romance", "Drame" }, cards.Select(a => (string)a["subtitle"]));
            Assert.Equal(new[] { "http://img/amelie.jpg", "http://img/bleu.jpg" }, cards.Select(a => (string)a["image_url"]));
            Assert.Equal(new[] { "VOD", "Plus" }, cards[0]["buttons"].Select(a => (string)a["title"]));
            Assert.Equal(
                new[] { "yes_to_watch", "no_to_watch", "aready_watched", "remind_again" }.Select(a => $"****remind_movie_answer_{a}_http://m/amelie||http://m/bleu"),
                message["quick_replies"].Select(a => (string)a["payload"]));
            Assert.Equal(new[] { true, true }, Suggested("u1"));
            Assert.False(_standIns.Saved("u2"));

            _standIns.Run("batch", "reminder");

            Assert.Single(_standIns.Posts());
        }

        [Fact]
        public void MoviesWithNoCinemaFoundOrNoPhotoAreStillReminded()
        {
            var notFound = StandInsFixture.NewUser("u1", "Alice", "1001");
            notFound.Movies.Elements = new List<MovieLiked> { Liked("http://m/inconnu", DateTime.Today.AddHours(20)) };
            var noPhoto = StandInsFixture.NewUser("u2", "Bruno", "1002");
            noPhoto.Movies.Elements = new List<MovieLiked> { Liked("http://m/leon", DateTime.Today.AddHours(21)) };
            _standIns.Store(new[] { notFound, noPhoto }, new[] { new Cinema { Name = "Léon", Link = "http://m/leon", Photos = new List<Photo>() } });

            _standIns.Run("batch", "reminder");

            Assert.Empty(_standIns.PostTo("1001")["message"]["attachment"]["payload"]["elements"]);
            var card = _standIns.PostTo("1002")["message"]["attachment"]["payload"]["elements"].Single();
            Assert.Equal("Léon", (string)card["title"]);
            Assert.Null(card["image_url"]);
            Assert.Equal(new[] { true }, Suggested("u1"));
            Assert.Equal(new[] { true }, Suggested("u2"));
        }

        [Fact]
        public void WhenTheSendApiCantBeReachedTheMoviesStayUnsuggestedAndTheUserIsSaved()
        {
            StoreUserWithTwoMoviesDue();

            var output = _standIns.RunWith(_standIns.MongoUrl, $"http://127.0.0.1:{StandInsFixture.FreePort()}/me/messages", "batch", "reminder");

            Assert.DoesNotContain("status='ERROR'", output);
            Assert.Equal(new[] { false, false }, Suggested("u1"));
            Assert.True(_standIns.Saved("u1"));
        }
    }
}
