/*
 * Base class for per-user notification processors. IsReady calls the subclass's Compute and
 * returns true only when ComputedProjected then holds at least one entry. ConversationProcessor
 * calls Execute only after a true IsReady.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;
using Common.SharedObject.Conversations.Contacts;
using Evrifen.Conversations.Request;

namespace Evrifen.Conversations.Notification
{
    public abstract class UserMoviesInTheaterProcessor : IConversation
    {
        protected readonly UserConversations User;
        protected List<MovieProjectedBooked> ComputedProjected;

        protected UserMoviesInTheaterProcessor(UserConversations user) : this()
        {
            User = user;
        }

        /// <summary>
        /// The public constructor chains to this one, so ComputedProjected starts as an empty list
        /// rather than null.
        /// </summary>
        private UserMoviesInTheaterProcessor()
        {
            ComputedProjected = new List<MovieProjectedBooked>();
        }

        public virtual bool IsReady()
        {
            Compute();
            return ComputedProjected.Any();
        }

        public abstract void Execute();
        protected abstract void Compute();
    }
}
