/*
 * Maps each processor type to a builder of the quick-replies inspection factory, so a processor
 * gets its Facebook model by passing its own runtime type and its queries. Each builder casts the
 * queries to the subtype that belongs to that processor before handing them on.
 */
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;

namespace Evrifen.Conversations.Request {
    public class FacebookModelFactoryFabric : Dictionary<Type, Func<String, IRelaunchableElement, BatchConversation.Requests.InspectionsQueries, Response.FacebookModelFactory>>
    {
        /// <summary>
        /// Built once when the type is initialised; Instance hands out this shared map.
        /// </summary>
        private static readonly FacebookModelFactoryFabric instance = new FacebookModelFactoryFabric();

        public static FacebookModelFactoryFabric Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Add throws on a repeated key, so each processor type can be registered only once.
        /// </summary>
        public FacebookModelFactoryFabric() : base() {
            Add(typeof(CategoryInspectionsProcessor), (String facebookSenderId, IRelaunchableElement elementToLike, BatchConversation.Requests.InspectionsQueries queries) => { return new Response.FacebookQuickRepliesInspectionsModelFactory(facebookSenderId, elementToLike, (Request.CategoryInspectionsQueries)queries); });
            Add(typeof(TagInspectionsProcessor), (String facebookSenderId, IRelaunchableElement elementToLike, BatchConversation.Requests.InspectionsQueries queries) => { return new Response.FacebookQuickRepliesInspectionsModelFactory(facebookSenderId, elementToLike, (Request.TagInspectionsQueries)queries); });
            Add(typeof(FavoritesMoviesInspectionProcessor), (String facebookSenderId, IRelaunchableElement elementToLike, BatchConversation.Requests.InspectionsQueries queries) => { return new Response.FacebookQuickRepliesInspectionsModelFactory(facebookSenderId, elementToLike, (Request.FavoritesMoviesInspectionsQueries)queries); });
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unregistered type, and the builder's cast
        /// throws InvalidCastException when the queries do not match the processor, e.g. tag
        /// queries passed with CategoryInspectionsProcessor.
        /// </summary>
        public Response.FacebookModelFactory Get(Type type, String facebookSenderId, IRelaunchableElement elementToLike, BatchConversation.Requests.InspectionsQueries queries) {
            return this[type](facebookSenderId, elementToLike, queries);
        }
    }
}
