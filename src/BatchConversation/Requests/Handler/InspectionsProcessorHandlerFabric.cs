/*
 * Singleton registry from a batch mode string to a factory that builds the conversation handler
 * for one user. ConversationProcessor calls Get once per user with the mode from the command line,
 * then checks IsReady before Execute. Questionnaire modes receive the user's liked-element
 * sub-object, while the reminder and notification modes receive the whole user.
 */
using System;
using System.Collections.Generic;
using BatchConversation.Notifications.News;
using BatchConversation.Reminder;
using Common.SharedObject.Conversations;

namespace BatchConversation.Requests.Handler
{
    public class InspectionsProcessorHandlerFabric: Dictionary<string, Func<UserConversations,IConversation>>
    {
        public static InspectionsProcessorHandlerFabric Instance { get; } = new InspectionsProcessorHandlerFabric();

        public InspectionsProcessorHandlerFabric()
        {
            {
                // Keys are ProcessorMode constants; Add throws during construction if two of them
                // hold the same string, and lookups are case-sensitive.
                Add(ProcessorMode.CategoryInvestigations,
                    (UserConversations user) => new CategoryInspectionsProcessorHandler(user.CategoriesLikedForMovies));
                Add(ProcessorMode.TagInvestigatios,
                    (UserConversations user) => new TagInspectionsProcessorHandler(user.TagsLikedForMovies));
                Add(ProcessorMode.Reminder,
                    (UserConversations user) => new ReminderProcessorHandler(user));
                // user.Movies may be null; FavoritesMoviesProcessorHandler accepts that and
                // reports itself not ready.
                Add(ProcessorMode.FavoritesMovies,
                    (UserConversations user) => new FavoritesMoviesProcessorHandler(user.Movies));
                Add(ProcessorMode.News,
                    (UserConversations user) => new UserNewsProcessor(user));
                Add(ProcessorMode.MoviesToSeeInTheater,
                    (UserConversations user) => new BatchConversation.Notifications.MovieToSeeInTheater.UserMoviesToSeeInTheaterProcessor(user));
                Add(ProcessorMode.MoviesSeenInTheater,
                     (UserConversations user) => new BatchConversation.Notifications.MoviesSeenInTheater.MoviesSeenInTheaterProcessor(user));
                Add(ProcessorMode.MovieMayBeSeenInTheater,
                     (UserConversations user) => new BatchConversation.Notifications.MovieMayBeSeenInTheater.MovieMayBeSeenInTheaterProcessor(user));
            }
        }

        public IConversation Get(string mode, UserConversations user)
        {
             // A mode with no entry throws KeyNotFoundException, which reaches Program's catch and
             // ends the whole pass.
             return this[mode].Invoke(user);
        }
    }
}
