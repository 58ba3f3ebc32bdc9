/*
 * Base for reminder processors. Subclasses build FacebookModel in SetFacebookModel and call
 * PostToFacebook from Remind, and the delivery result is kept for IsRemind.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;
using FacebookHttpLib;

namespace Evrifen.Conversations.Request
{
    public abstract class MovieReminderProcessor: IReminderProcessor
    {
        protected IList<UserMovieToRemindModel> Movies;
        protected string UserId { get; private set; }
        protected FacebookModel FacebookModel;
        /// <summary>
        /// Stays false until a post returns true, so IsRemind called before Remind reports false.
        /// </summary>
        private bool _isRemind;

        protected MovieReminderProcessor(string userid,IList<UserMovieToRemindModel> movies)
        {
          
            Movies = movies;
            UserId = userid;
        }

        public abstract void Remind();
        protected abstract void SetFacebookModel();

        protected virtual void PostToFacebook()
        {
            var facebookApiHandler = new FacebookApiHandler();
            // Blocking on Result means Remind returns only after the post has finished; a faulted
            // task throws an AggregateException to the caller.
            _isRemind = facebookApiHandler.PostRequest(FacebookModel).Result;
        }

        public virtual bool IsRemind()
        {
            return _isRemind;
        }


    }
}
