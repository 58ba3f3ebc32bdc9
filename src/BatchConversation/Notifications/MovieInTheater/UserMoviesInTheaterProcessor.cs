/*
 * Base processor that reports ready only when its subclass's Compute leaves at least one entry in
 * ComputedProjected. Execute and Compute are left to subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using BatchConversation.Requests.Handler;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;

namespace BatchConversation.Notifications.MovieInTheater
{
    public abstract class UserMoviesInTheaterProcessor : IConversation
    {
        protected readonly UserConversations User;
        protected List<MovieProjectedBooked> ComputedProjected;

        private UserMoviesInTheaterProcessor()
        {
            // Subclasses can only reach this through the chained protected constructor, so
            // ComputedProjected starts as an empty list rather than null.
            ComputedProjected = new List<MovieProjectedBooked>();
        }

        protected UserMoviesInTheaterProcessor(UserConversations user)
            : this()
        {
            User = user;
        }
        /// <summary>
        /// Runs Compute on each call, so the answer reflects the data at that moment, and
        /// ComputedProjected holds results only after this has run.
        /// </summary>
        public virtual bool IsReady()
        {
            Compute();
            return ComputedProjected.Any();
        }

        public abstract void Execute();

        protected abstract void Compute();
    }
}
