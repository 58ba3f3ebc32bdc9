using Common.SharedObject.Conversations;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BatchConversation.Tests
{
    /// <summary>
    /// The modes category-investigations, tag-investigations and favorites-movies.
    /// </summary>
    [Collection("stand-ins")]
    public class QuestionnaireTests
    {
        private readonly StandInsFixture _standIns;

        public QuestionnaireTests(StandInsFixture standIns)
        {
            _standIns = standIns;
        }

        private static UserConversations User(string id, string senderId, ElementLikedEntities categories = null)
        {
            var user = StandInsFixture.NewUser(id, id, senderId);
            user.CategoriesLikedForMovies = categories ?? new ElementLikedEntities();
            return user;
        }

        private static void AssertQuestion(JObject post, string textStart, string patternSuffix)
        {
            Assert.StartsWith(textStart, (string)post["message"]["text"]);
            Assert.Equal(
                new JArray(
                    new JObject { ["content_type"] = "text", ["title"] = "Oui", ["payload"] = "****Yes_for_Inspections" + patternSuffix },
                    new JObject { ["content_type"] = "text", ["title"] = "non", ["payload"] = "****No_for_Inspections" + patternSuffix }),
                post["message"]["quick_replies"]);
        }

        [Fact]
        public void CategoriesAreProposedToNewUsersAndProposedAgainUntilClosed()
        {
            _standIns.Store(new[]
            {
                User("u0", null),
                User("u1", "1001"),
                User("u2", "1002", new ElementLikedEntities { LastAskedElement = "action" }),
                User("u3", "1003", new ElementLikedEntities { LastAskedElement = "drame", IsClosed = true })
            });

            _standIns.Run("batch", "category-investigations");

            Assert.Equal(2, _standIns.Posts().Count);
            AssertQuestion(_standIns.PostTo("1001"), "Saluut :D :D, \nEn fait,", "_category");
            Assert.Equal("Begins", _standIns.Stored("u1")["CategoriesLikedForMovies"]["LastAskedElement"]);
            AssertQuestion(_standIns.PostTo("1002"), "Hello :D, \nJe peux continuer", "_category");
            Assert.Equal("action", _standIns.Stored("u2")["CategoriesLikedForMovies"]["LastAskedElement"]);
            Assert.True(_standIns.Saved("u2"));
            Assert.False(_standIns.Saved("u3"));
            Assert.False(_standIns.Saved("u0"));
        }

        [Fact]
        public void TagsAreProposedOnlyOnceTheCategoriesAreClosed()
        {
            _standIns.Store(new[]
            {
                User("u1", "1001", new ElementLikedEntities { LastAskedElement = "drame", IsClosed = true }),
                User("u2", "1002", new ElementLikedEntities { LastAskedElement = "action" })
            });

            _standIns.Run("batch", "tag-investigations");

            AssertQuestion(Assert.Single(_standIns.Posts()), "Salut :D, \nJe souhaite vous intérroger une seconde fois", "_tag");
            Assert.Equal("1001", (string)_standIns.Posts()[0]["recipient"]["id"]);
            Assert.Equal("Begins", _standIns.Stored("u1")["TagsLikedForMovies"]["LastAskedElement"]);
            Assert.False(_standIns.Saved("u2"));
        }

        [Fact]
        public void FavoritesAreAskedWhileTheQuestionIsOpen()
        {
            var closed = User("u2", "1002");
            closed.Movies.IsClosed = true;
            var noMovieData = User("u3", "1003");
            noMovieData.Movies = null;
            _standIns.Store(new[] { noMovieData, User("u1", "1001"), closed });

            _standIns.Run("batch", "favorites-movies");

            AssertQuestion(Assert.Single(_standIns.Posts()), "Hello, c'est moi :)\nJe souhaite savoir les films", "_favorites_movies");
            Assert.Equal("1001", (string)_standIns.Posts()[0]["recipient"]["id"]);
            Assert.True(_standIns.Saved("u1"));
            Assert.False(_standIns.Saved("u2"));
            Assert.False(_standIns.Saved("u3"));
        }

        [Fact]
        public void WhenTheSendApiCantBeReachedTheUserIsNotMarkedAsked()
        {
            _standIns.Store(new[] { User("u1", "1001") });

            _standIns.RunWith(_standIns.MongoUrl, $"http://127.0.0.1:{StandInsFixture.FreePort()}/me/messages", "batch", "category-investigations");

            Assert.False(_standIns.Saved("u1"));
        }
    }
}
