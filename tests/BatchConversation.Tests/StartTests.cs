using System.Linq;
using Xunit;

namespace BatchConversation.Tests
{
    [Collection("stand-ins")]
    public class StartTests
    {
        private readonly StandInsFixture _standIns;

        public StartTests(StandInsFixture standIns)
        {
            _standIns = standIns;
        }

        [Theory]
        [InlineData("KeyNotFoundException: The given key |'nope|'", "batch", "nope")]
        [InlineData("KeyNotFoundException: The given key |'nope|'", "batch nope")]
        [InlineData("IndexOutOfRangeException", "batch")]
        public void AModeThatCantBeReadIsLoggedAsAnErrorAndNothingIsPosted(string expected, params string[] args)
        {
            _standIns.Store(new[] { StandInsFixture.NewUser("u1", "Alice", "1001") });

            var output = _standIns.Run(args);

            Assert.Contains(expected, output.Split('\n').Single(a => a.Contains("status='ERROR'")));
            Assert.Empty(_standIns.Posts());
            Assert.False(_standIns.Saved("u1"));
        }

        [Fact]
        public void WithNoDatabaseTheDriversTimeoutIsLoggedAsAnError()
        {
            var mongoUrl = $"mongodb://127.0.0.1:{StandInsFixture.FreePort()}/?serverSelectionTimeoutMS=500";

            var output = _standIns.RunWith(mongoUrl, _standIns.SendApiUrl, "batch", "news");

            Assert.Contains("##teamcity[message text='mode=news' status='NORMAL']", output);
            Assert.Contains("System.TimeoutException", output.Split('\n').Single(a => a.Contains("status='ERROR'")));
        }
    }
}
