/*
 * Singleton registry that chooses a reminder processor by the runtime type of the movie list; the
 * private constructor makes Instance the only copy.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Request
{
    public class ReminderProcessorFabric: Dictionary<Type, Func<string,IList<UserMovieToRemindModel>, IReminderProcessor>>
    {
        public static ReminderProcessorFabric Instance { get; } = new ReminderProcessorFabric();

        private ReminderProcessorFabric()
        {
            Add(typeof(List<UserMovieToRemindModel>), (string userid,IList<UserMovieToRemindModel> movies) => new MovieMustToSeeReminderProcessor(userid,movies));
        }


        public IReminderProcessor Get(Type type,string userid,List<UserMovieToRemindModel> movies)
        {
            // The type must be exactly typeof(List<UserMovieToRemindModel>); any other key throws
            // KeyNotFoundException.
            return this[type](userid,movies);
        }



    }
}
