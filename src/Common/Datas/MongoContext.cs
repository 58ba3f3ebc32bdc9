using System;
using Common.Datas.Factories;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Driver;

namespace Common.Datas
{
    /// <summary>
    /// The MongoDB database at MONGO_URL, named MONGO_DATABASE, and one factory per collection.
    /// </summary>
    public class MongoContext
    {
        public static MongoContext Instance { get; } = new MongoContext();

        public UserConversationFactory UserConversationFactory { get; }
        public CinemaFactory CinemaFactory { get; }
        public NewsCollectionFactory NewsCollectionFactory { get; }

        private MongoContext()
        {
            // The documents hold more than the members the batch reads, _id of cinemas and news included.
            ConventionRegistry.Register("IgnoreExtraElements", new ConventionPack { new IgnoreExtraElementsConvention(true) }, type => true);
            var database = new MongoClient(Environment.GetEnvironmentVariable("MONGO_URL") ?? "mongodb://localhost:27017")
                .GetDatabase(Environment.GetEnvironmentVariable("MONGO_DATABASE") ?? "Evrifen");
            UserConversationFactory = new UserConversationFactory(database.GetCollection<UserConversations>("UserConversations"));
            CinemaFactory = new CinemaFactory(database.GetCollection<Cinema>("Cinemas"));
            NewsCollectionFactory = new NewsCollectionFactory(database.GetCollection<News>("News"));
        }
    }
}
