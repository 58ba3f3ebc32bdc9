using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ConversationBase;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The movies a user likes, and the favourites question about them.
    /// </summary>
    public class MovieLikedEntities : ElementsSystemLikedBase
    {
        public List<MovieLiked> Elements { get; set; } = new List<MovieLiked>();

        public List<string> GetLinks()
        {
            return Elements.Select(a => a.Movie.Link).ToList();
        }

        public bool FavoritesMoviesQuestionIsClosed()
        {
            return IsClosed;
        }
    }
}
