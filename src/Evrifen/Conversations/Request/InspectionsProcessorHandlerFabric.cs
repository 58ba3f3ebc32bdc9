/*
 * Maps processor-mode strings to functions that build an IConversation for a given user. One
 * shared Instance is created on first use of the type, and every mode is registered in the
 * constructor. Get looks up the mode and invokes its function with the user. An unregistered mode
 * throws KeyNotFoundException from the dictionary indexer.
 */
using System;
using System.Collections.Generic;
using BatchConversation.Notifications.MovieToSeeInTheater;
using BatchConversation.Notifications.MoviesSeenInTheater;
using Common.Datas;
using Common.SharedObject.ConversationBase;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Notification;
using Evrifen.Conversations.Request;
using Evrifen.Conversations.Response;

namespace Evrifen.Conversations.Request
{
    public class InspectionsProcessorHandlerFabric : Dictionary<string, Func<UserConversations, IConversation>>
    {
        public static InspectionsProcessorHandlerFabric Instance { get; } = new InspectionsProcessorHandlerFabric();

        public InspectionsProcessorHandlerFabric()
        {
            ///////////////////Request/////////////////
            Add(ProcessorMode.CategoryInvestigations, user => new CategoryInspectionsProcessorHandler(user.CategoriesLikedForMovies));
            // Dictionary.Add throws ArgumentException on a repeated key, so every ProcessorMode
            // constant registered here must be distinct.
            Add(ProcessorMode.TagInvestigatios, user => new TagInspectionsProcessorHandler(user.TagsLikedForMovies));
            Add(ProcessorMode.Reminder, user => new BatchConversation.Reminder.ReminderProcessorHandler(user));
            // Passes the user's Movies entity, and that handler then reads Parent from it.
            Add(ProcessorMode.FavoritesMovies, user => new FavoritesMoviesProcessorHandler(user.Movies));

            //////////////////////Notification///////////////////////
            Add(ProcessorMode.News, user => new UserNewsProcessor(user));
            // Notification modes build their handlers directly from the whole user.
            Add(ProcessorMode.MoviesToSeeInTheater, user => new BatchConversation.Notifications.MovieToSeeInTheater.UserMoviesToSeeInTheaterProcessor(user));
            Add(ProcessorMode.MoviesSeenInTheater, user => new BatchConversation.Notifications.MoviesSeenInTheater.MoviesSeenInTheaterProcessor(user));
        }

        /// <summary>
        /// Each call invokes the factory again, so it returns a new handler rather than a cached
        /// one.
        /// </summary>
        public IConversation Get(string mode, UserConversations user)
        {
            return this[mode](user);
        }
    }
}
