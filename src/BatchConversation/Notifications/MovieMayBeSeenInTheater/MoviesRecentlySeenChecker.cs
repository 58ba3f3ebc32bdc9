/*
 * Filters a user's movies to those with at least one local critic dated less than fourteen whole
 * days before now, keeping the original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace BatchConversation.Notifications.MovieMayBeSeenInTheater
{
    public class MoviesRecentlySeenChecker : IMoviesRecentlySeenChecker
    {
        public List<MovieLiked> GetMoviesRecentlySeen(UserConversations user)
        {
            if (user == null) throw new ArgumentException("user");
            if (user.Movies == null) throw new ArgumentException("Movies");
            if (user.Movies.Elements == null) throw new ArgumentNullException("Elements");

            return user.Movies.Elements
                .Select(movie =>
                    new
                    {
                        movie,
                        check = movie.LocalCritics?.Elements?.Any(a => a.Date.HasValue && (DateTime.Now - a.Date.Value).Days < 14)
                    })
                .Where(a => a.check.HasValue && a.check.Value)
                .Select(a => a.movie)
                .ToList();
        }
    }
}
