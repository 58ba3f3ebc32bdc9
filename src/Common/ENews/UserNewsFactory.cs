using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;

namespace Common.ENews
{
    /// <summary>
    /// Picks the news for one user: every given news, those about the user's movies first.
    /// </summary>
    public class UserNewsFactory
    {
        private readonly List<News> _news;
        private readonly UserConversations _user;
        private readonly List<Cinema> _movies;

        public List<UserNewsTracked> UserNews { get; private set; }
        public string Text { get; private set; }

        public UserNewsFactory(List<News> news, UserConversations user, List<Cinema> movies)
        {
            _news = news;
            _user = user;
            _movies = movies;
        }

        public void Compute()
        {
            var links = _movies.Select(a => a.GetLink()).ToList();
            // OrderBy is stable, so each group keeps the order the news came in.
            UserNews = _news
                .OrderBy(a => !(a.Movies?.Any(links.Contains) ?? false))
                .Select(a => new UserNewsTracked { News = a })
                .ToList();
            Text = $"Hello {_user.GetName()}, voici les news ciné du jour";
        }
    }
}
