/*
 * Singleton registry that maps a questionnaire processor type to a builder for its quick-replies
 * model factory. InspectionProcessor.SetFaceBookModel passes its own runtime type here. Each entry
 * casts the generic queries object to the queries class that the matching processor creates.
 */
using System;
using System.Collections.Generic;
using BatchConversation.FacebookModelFactories;
using BatchConversation.Requests.Category;
using BatchConversation.Requests.Favorites;
using BatchConversation.Requests.Tag;
using Common.SharedObject.Conversations;
using Evrifen.Conversations.Request;
using FacebookHttpLib;

namespace BatchConversation.Requests
{
    public class FacebookModelFactoryFabric: Dictionary<Type,Func<string,IRelaunchableElement,InspectionsQueries,FacebookModelFactory>>
    {
        public static FacebookModelFactoryFabric Instance => instance;

        /// <summary>
        /// Instance reads this field through an expression-bodied getter, so callers get the object
        /// built during static initialization.
        /// </summary>
        private static readonly FacebookModelFactoryFabric instance = new FacebookModelFactoryFabric();

        public FacebookModelFactoryFabric()
        {
            // The casts throw InvalidCastException if a processor is paired with the wrong queries
            // class; each processor registered here constructs the matching one.
            Add(typeof(Category.CategoryInspectionsProcessor), (string facebookSenderId, IRelaunchableElement elementToLike, InspectionsQueries queries) => new FacebookQuickRepliesInspectionsModelFactory(facebookSenderId, elementToLike, (CategoryInspectionsQueries)queries));
            Add(typeof(Tag.TagInspectionsProcessor), (string facebookSenderId, IRelaunchableElement elementToLike, InspectionsQueries queries) => new FacebookQuickRepliesInspectionsModelFactory(facebookSenderId, elementToLike, (TagInspectionsQueries)queries));
            Add(typeof(Favorites.FavoritesMoviesInspectionProcessor), (string facebookSenderId, IRelaunchableElement elementToLike, InspectionsQueries queries) => new FacebookQuickRepliesInspectionsModelFactory(facebookSenderId, elementToLike, (FavoritesMoviesInspectionsQueries)queries));
        }

        public FacebookModelFactory Get(Type type,string facebookSenderId, IRelaunchableElement elementToLike,InspectionsQueries queries)
        {
            // The key is the exact Type, so a subclass of a registered processor is not found and
            // this throws KeyNotFoundException.
            return this[type].Invoke(facebookSenderId, elementToLike, queries);
        }
    }
}
