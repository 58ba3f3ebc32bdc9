using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations.Contacts;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A user of the bot, as stored in the UserConversations collection.
    /// </summary>
    public class UserConversations
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public FacebookConversations FacebookConversations { get; set; }
        public ElementLikedEntities CategoriesLikedForMovies { get; set; } = new ElementLikedEntities();
        public ElementLikedEntities TagsLikedForMovies { get; set; } = new ElementLikedEntities();
        public MovieLikedEntities Movies { get; set; } = new MovieLikedEntities();
        public UserContacts Contacts { get; set; } = new UserContacts();

        public string GetName()
        {
            return Name;
        }

        public string GetSenderId()
        {
            return FacebookConversations.SenderId;
        }

        /// <summary>
        /// Links the liked elements back to this user; the handlers reach the user through them.
        /// </summary>
        public void SetupAsParent()
        {
            CategoriesLikedForMovies.Parent = this;
            TagsLikedForMovies.Parent = this;
            if (Movies != null) Movies.Parent = this;
        }

        public void UnSetUpAsParent()
        {
            CategoriesLikedForMovies.Parent = null;
            TagsLikedForMovies.Parent = null;
            Movies.Parent = null;
        }

        public bool CategoriesLikedIsComplete()
        {
            return CategoriesLikedForMovies.IsClosed;
        }

        /// <summary>
        /// The liked movies whose reminder date has come and that were not suggested yet.
        /// </summary>
        public List<UserMovieToRemindModel> GetMoviesReadyToSuggest()
        {
            return Movies.Elements
                .Where(a => !a.IsSuggested && a.RemindDate.HasValue && a.RemindDate.Value.Date <= DateTime.Today)
                .Select(a => new UserMovieToRemindModel { Movie = a, Date = a.RemindDate.Value })
                .ToList();
        }

        public bool HasMovieToSuggested()
        {
            return GetMoviesReadyToSuggest().Any();
        }

        public void SuggestMovies()
        {
            GetMoviesReadyToSuggest().ForEach(a => a.Movie.IsSuggested = true);
        }
    }
}
