/*
 * Declares a lookup returning the user's liked movies that pass a recency check.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace BatchConversation.Notifications.MovieMayBeSeenInTheater
{
    public interface IMoviesRecentlySeenChecker
    {
        List<MovieLiked> GetMoviesRecentlySeen(UserConversations user);
    }
}
