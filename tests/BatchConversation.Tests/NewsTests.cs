using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Xunit;

namespace BatchConversation.Tests
{
    /// <summary>
    /// The news mode.
    /// </summary>
    [Collection("stand-ins")]
    public class NewsTests
    {
        private const string LongTitle = "Amélie : vingt-cinq ans après, la réalisatrice revient sur le tournage à Montmartre";
        private const string LongContent = "Souvenirs de plateau, de la rue Lepic aux studios de Boulogne, racontés par l'équipe entière.";

        private readonly StandInsFixture _standIns;

        public NewsTests(StandInsFixture standIns)
        {
            _standIns = standIns;
        }

        private static News News(string title, string content, int daysAgo, List<string> movies = null, List<string> persons = null)
        {
            return new News
            {
                Title = title, Content = content, Link = "http://news/" + daysAgo, Images = new List<string> { "http://img/" + daysAgo },
                Date = DateTime.Now.AddDays(-daysAgo), Movies = movies, Persons = persons
            };
        }

        [Fact]
        public void TheWeeksNewsAreSentWithTheUsersMoviesFirst()
        {
            var fan = StandInsFixture.NewUser("u1", "Alice", "1001");
            fan.Movies.Elements = new List<MovieLiked> { new MovieLiked { Movie = new Data { Name = "Amélie", Link = "http://m/amelie" } } };
            _standIns.Store(
                new[] { fan, StandInsFixture.NewUser("u2", "Bruno", "1002") },
                new[] { new Cinema { Name = "Amélie", Link = "http://m/amelie" } },
                new[]
                {
                    News("Les sorties de la semaine", "", 1),
                    News(LongTitle, LongContent, 2, new List<string> { "http://m/amelie" }, new List<string> { "http://p/jeunet" }),
                    News("Un festival à Lyon", "Trois jours de projections.", 3, persons: new List<string> { "http://p/varda" }),
                    News("Trop ancienne", "Hors de la semaine.", 8)
                });

            _standIns.Run("batch", "news");

            Assert.Equal(2, _standIns.Posts().Count);
            var message = _standIns.PostTo("1001")["message"];
            Assert.Equal("Voici quelques news ciné d'aujourd'hui...", (string)message["text"]);
            var cards = message["attachment"]["payload"]["elements"];
            Assert.Equal(new[] { LongTitle.Substring(0, 78), "Les sorties de la semaine", "Un festival à Lyon" }, cards.Select(a => (string)a["title"]));
            Assert.Equal(new[] { LongContent.Substring(0, 78), "Les sorties de la semaine", "Trois jours de projections." }, cards.Select(a => (string)a["subtitle"]));
            Assert.Equal("http://img/2", (string)cards[0]["image_url"]);
            Assert.Equal(new[] { "Lire l'article", "Films", "Personnalités" }, cards[0]["buttons"].Select(a => (string)a["title"]));
            Assert.Equal(new[] { "Lire l'article" }, cards[1]["buttons"].Select(a => (string)a["title"]));
            Assert.Equal(new[] { "Lire l'article", "Personnalités" }, cards[2]["buttons"].Select(a => (string)a["title"]));
            Assert.Equal("http://news/2", (string)cards[0]["buttons"][0]["url"]);
            Assert.Equal(new[] { "Configurer", "Mes news", "De mes contacts" }, message["quick_replies"].Select(a => (string)a["title"]));
            var newestFirst = _standIns.PostTo("1002")["message"]["attachment"]["payload"]["elements"];
            Assert.Equal(new[] { "Les sorties de la semaine", LongTitle.Substring(0, 78), "Un festival à Lyon" }, newestFirst.Select(a => (string)a["title"]));
        }

        [Fact]
        public void WithNoNewsNothingIsSent()
        {
            _standIns.Store(new[] { StandInsFixture.NewUser("u1", "Alice", "1001") });

            _standIns.Run("batch", "news");

            Assert.Empty(_standIns.Posts());
        }
    }
}
