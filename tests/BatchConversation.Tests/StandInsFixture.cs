using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json.Linq;
using StandIns;
using Xunit;

namespace BatchConversation.Tests
{
    /// <summary>
    /// Both stand-ins, started in-process, and the built program run against them as the scheduler
    /// runs it.
    /// </summary>
    public sealed class StandInsFixture : IDisposable
    {
        private readonly MongoStandIn _mongo = new MongoStandIn(0);
        private readonly SendApiStandIn _sendApi;
        private readonly IMongoDatabase _database;
        public readonly string MongoUrl;
        public readonly string SendApiUrl;

        public StandInsFixture()
        {
            var port = FreePort();
            _sendApi = new SendApiStandIn(port);
            SendApiUrl = $"http://127.0.0.1:{port}/me/messages";
            MongoUrl = $"mongodb://127.0.0.1:{_mongo.Port}";
            _database = new MongoClient(MongoUrl).GetDatabase("Evrifen");
        }

        public void Dispose()
        {
            _mongo.Dispose();
            _sendApi.Dispose();
        }

        public static UserConversations NewUser(string id, string name, string senderId)
        {
            return new UserConversations { Id = id, Name = name, FacebookConversations = senderId == null ? null : new FacebookConversations { SenderId = senderId } };
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Replaces the stored data and forgets the posts. Each user is stored with an "Unsaved" mark
        /// that the program's save drops.
        /// </summary>
        public void Store(IEnumerable<UserConversations> users, IEnumerable<Cinema> cinemas = null, IEnumerable<News> news = null)
        {
            Replace("UserConversations", users.Select(a => a.ToBsonDocument().Add("Unsaved", true)));
            Replace("Cinemas", (cinemas ?? new Cinema[0]).Select(a => a.ToBsonDocument()));
            Replace("News", (news ?? new News[0]).Select(a => a.ToBsonDocument()));
            lock (_sendApi.Posts) _sendApi.Posts.Clear();
        }

        private void Replace(string name, IEnumerable<BsonDocument> documents)
        {
            _database.DropCollection(name);
            var list = documents.ToList();
            if (list.Any()) _database.GetCollection<BsonDocument>(name).InsertMany(list);
        }

        public BsonDocument Stored(string userId)
        {
            return _database.GetCollection<BsonDocument>("UserConversations").Find(new BsonDocument("_id", userId)).Single();
        }

        public bool Saved(string userId)
        {
            return !Stored(userId).Contains("Unsaved");
        }

        public List<JObject> Posts()
        {
            lock (_sendApi.Posts) return _sendApi.Posts.Select(JObject.Parse).ToList();
        }

        public JObject PostTo(string senderId)
        {
            return Posts().Single(a => (string)a["recipient"]["id"] == senderId);
        }

        /// <summary>
        /// Runs `dotnet BatchConversation.dll args` and returns what it printed.
        /// </summary>
        public string Run(params string[] args)
        {
            return RunWith(MongoUrl, SendApiUrl, args);
        }

        public string RunWith(string mongoUrl, string sendApiUrl, params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
            start.ArgumentList.Add("BatchConversation.dll");
            args.ToList().ForEach(start.ArgumentList.Add);
            start.Environment["MONGO_URL"] = mongoUrl;
            start.Environment["MONGO_DATABASE"] = "Evrifen";
            start.Environment["FACEBOOK_SEND_API_URL"] = sendApiUrl;
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the program did not end");
                return output;
            }
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandInsFixture>
    {
    }
}
