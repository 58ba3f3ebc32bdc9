/*
 * Filters a user's booked movies down to those whose BookedDateIsPast check holds and stores them
 * in ComputedProjected; the overridden Execute does nothing.
 */
using System.Linq;
using Common.SharedObject.Conversations;
using FacebookHttpLib;
using Common;
using MoreLinq;

namespace Evrifen.Conversations.Notification
{
    public class NoteSeenMoviesInTheaterProcessor : UserMoviesInTheaterProcessor
    {
        public NoteSeenMoviesInTheaterProcessor(UserConversations user) : base(user)
        {
        }

        public override void Execute()
        {
        }

        protected override void Compute()
        {
            // A null or empty movie list returns early, leaving ComputedProjected unchanged.
            if (User.Contacts.BookedItems.Movies == null || User.Contacts.BookedItems.Movies.Count == 0)
                return;
            // ComputedProjected is only reassigned when at least one movie passes the check.
            if (!User.Contacts.BookedItems.Movies.Any(a => a.BookedDateIsPast()))
                return;
            ComputedProjected = User.Contacts.BookedItems.Movies
                .Where(a => a.BookedDateIsPast())
                .ToList();
        }
    }
}
