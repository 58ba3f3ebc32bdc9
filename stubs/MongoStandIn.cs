// Stand-in for a MongoDB server, for running the batch where none can be had. It answers on
// 127.0.0.1 only the part of the wire protocol that the program's MongoDB.Driver sends (handshake,
// find, insert, update by replacement, drop) and keeps the data in memory. Anything else
// answers ok:0, so that a gap fails loudly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace StandIns
{
    public class MongoStandIn : IDisposable
    {
        private const int OpReply = 1, OpQuery = 2004, OpMsg = 2013;

        private readonly Dictionary<string, List<BsonDocument>> _collections = new Dictionary<string, List<BsonDocument>>();
        private readonly TcpListener _listener;
        private int _lastId;

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// Port 0 takes a free port. The data file holds one array of documents per collection, in
        /// relaxed Extended JSON: {"UserConversations": [...], "Cinemas": [...], "News": [...]}.
        /// </summary>
        public MongoStandIn(int port, string dataFile = null)
        {
            if (dataFile != null)
                foreach (var collection in BsonDocument.Parse(File.ReadAllText(dataFile)))
                    _collections[collection.Name] = collection.Value.AsBsonArray.Select(a => a.AsBsonDocument).ToList();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// One connection: a legacy OP_QUERY handshake answered with OP_REPLY, then OP_MSG commands.
        /// The driver may close it at any moment.
        /// </summary>
        private void Serve(TcpClient client)
        {
            var connectionId = Interlocked.Increment(ref _lastId);
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var header = new byte[16];
                        stream.ReadExactly(header);
                        var body = new byte[BitConverter.ToInt32(header, 0) - 16];
                        stream.ReadExactly(body);
                        var requestId = BitConverter.ToInt32(header, 4);
                        var reply = BitConverter.ToInt32(header, 12) == OpQuery
                            ? ReplyToQuery(body, requestId, connectionId)
                            : ReplyToMessage(body, requestId, connectionId);
                        if (reply != null) stream.Write(reply);
                    }
                }
                catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException)
                {
                    // The driver closed the connection.
                }
            }
        }

        private byte[] ReplyToQuery(byte[] body, int requestId, int connectionId)
        {
            var reader = new BinaryReader(new MemoryStream(body));
            reader.ReadInt32(); // flags
            while (reader.ReadByte() != 0) { } // full collection name
            reader.ReadInt64(); // numberToSkip, numberToReturn
            var answer = Execute(ReadDocument(reader), connectionId).ToBson();
            var reply = new BinaryWriter(new MemoryStream());
            WriteHeader(reply, 16 + 20 + answer.Length, requestId, OpReply);
            reply.Write(0); // responseFlags
            reply.Write(0L); // cursorID
            reply.Write(0); // startingFrom
            reply.Write(1); // numberReturned
            reply.Write(answer);
            return ((MemoryStream)reply.BaseStream).ToArray();
        }

        /// <summary>
        /// Section kind 0 is the command; each kind 1 section is an array of documents that goes
        /// into the command under its identifier.
        /// </summary>
        private byte[] ReplyToMessage(byte[] body, int requestId, int connectionId)
        {
            var reader = new BinaryReader(new MemoryStream(body));
            var flags = reader.ReadUInt32();
            var end = body.Length - ((flags & 1) != 0 ? 4 : 0);
            var command = new BsonDocument();
            var sequences = new List<BsonElement>();
            while (reader.BaseStream.Position < end)
            {
                if (reader.ReadByte() == 0)
                {
                    command = ReadDocument(reader);
                    continue;
                }
                var sectionEnd = reader.BaseStream.Position + reader.ReadInt32();
                var identifier = new List<byte>();
                for (var b = reader.ReadByte(); b != 0; b = reader.ReadByte()) identifier.Add(b);
                var documents = new BsonArray();
                while (reader.BaseStream.Position < sectionEnd) documents.Add(ReadDocument(reader));
                sequences.Add(new BsonElement(System.Text.Encoding.UTF8.GetString(identifier.ToArray()), documents));
            }
            sequences.ForEach(a => command[a.Name] = a.Value);
            var answer = Execute(command, connectionId).ToBson();
            if ((flags & 2) != 0) return null; // moreToCome: no answer awaited
            var reply = new BinaryWriter(new MemoryStream());
            WriteHeader(reply, 16 + 5 + answer.Length, requestId, OpMsg);
            reply.Write(0); // flagBits
            reply.Write((byte)0);
            reply.Write(answer);
            return ((MemoryStream)reply.BaseStream).ToArray();
        }

        private void WriteHeader(BinaryWriter writer, int length, int responseTo, int opCode)
        {
            writer.Write(length);
            writer.Write(Interlocked.Increment(ref _lastId));
            writer.Write(responseTo);
            writer.Write(opCode);
        }

        private static BsonDocument ReadDocument(BinaryReader reader)
        {
            var length = reader.ReadInt32();
            reader.BaseStream.Position -= 4;
            return BsonSerializer.Deserialize<BsonDocument>(reader.ReadBytes(length));
        }

        private BsonDocument Execute(BsonDocument command, int connectionId)
        {
            var name = command.GetElement(0).Name;
            lock (_collections)
            {
                switch (name)
                {
                    case "isMaster":
                    case "ismaster":
                    case "hello":
                        return new BsonDocument
                        {
                            { "ismaster", true }, { "isWritablePrimary", true }, { "helloOk", true },
                            { "maxBsonObjectSize", 16 * 1024 * 1024 }, { "maxMessageSizeBytes", 48000000 }, { "maxWriteBatchSize", 100000 },
                            { "localTime", DateTime.UtcNow }, { "minWireVersion", 0 }, { "maxWireVersion", 21 },
                            { "connectionId", connectionId }, { "ok", 1 }
                        };
                    case "find":
                        return Find(command);
                    case "insert":
                        var inserted = command["documents"].AsBsonArray.Select(a => a.AsBsonDocument).ToList();
                        // Documents are stored as sent; a real server adds an _id to a document
                        // without one, and this stub does not.
                        Collection(command).AddRange(inserted);
                        return new BsonDocument { { "n", inserted.Count }, { "ok", 1 } };
                    case "update":
                        return Update(command);
                    case "drop":
                        _collections.Remove(command["drop"].AsString);
                        return new BsonDocument("ok", 1);
                    default:
                        return new BsonDocument { { "ok", 0 }, { "errmsg", $"the MongoDB stand-in has no command '{name}'" }, { "code", 59 } };
                }
            }
        }

        private List<BsonDocument> Collection(BsonDocument command)
        {
            var name = command[0].AsString;
            if (!_collections.ContainsKey(name)) _collections[name] = new List<BsonDocument>();
            return _collections[name];
        }

        private BsonDocument Find(BsonDocument command)
        {
            var found = Collection(command).Where(a => Matches(a, command.GetValue("filter", new BsonDocument()).AsBsonDocument));
            if (command.Contains("sort"))
            {
                var sort = command["sort"].AsBsonDocument;
                found = found.OrderBy(a => a, Comparer<BsonDocument>.Create((x, y) =>
                    sort.Select(key => Lookup(x, key.Name).CompareTo(Lookup(y, key.Name)) * key.Value.ToInt32()).FirstOrDefault(c => c != 0)));
            }
            found = found.Skip(command.GetValue("skip", 0).ToInt32());
            var limit = command.GetValue("limit", 0).ToInt32();
            if (limit > 0) found = found.Take(limit);
            // Every match comes back in the first batch under cursor id 0, whereas a real server
            // may keep the rest behind an open cursor for getMore.
            var cursor = new BsonDocument { { "firstBatch", new BsonArray(found) }, { "id", 0L }, { "ns", $"{command["$db"]}.{command["find"]}" } };
            return new BsonDocument { { "cursor", cursor }, { "ok", 1 } };
        }

        /// <summary>
        /// Each update replaces the first matching document with u, the whole new document.
        /// </summary>
        private BsonDocument Update(BsonDocument command)
        {
            var matched = 0;
            foreach (var update in command["updates"].AsBsonArray.Select(a => a.AsBsonDocument))
            {
                var documents = Collection(command);
                // Only the first match of q is replaced, and multi and upsert are ignored: unlike
                // a real server, a missed update inserts nothing, and an update made of operators
                // such as $set is stored as the document itself.
                var index = documents.FindIndex(a => Matches(a, update["q"].AsBsonDocument));
                if (index < 0) continue;
                documents[index] = update["u"].AsBsonDocument;
                matched++;
            }
            return new BsonDocument { { "n", matched }, { "nModified", matched }, { "ok", 1 } };
        }

        /// <summary>
        /// Filters are equalities on fields or dotted paths, or $in lists.
        /// </summary>
        private static bool Matches(BsonDocument document, BsonDocument filter)
        {
            return filter.All(condition =>
            {
                var value = Lookup(document, condition.Name);
                // Only equality and $in are known; unlike a real server, an array field is
                // compared as a whole, so a value does not match one of its elements, and any
                // other operator document is compared for equality.
                return condition.Value is BsonDocument operators && operators.Contains("$in")
                    ? operators["$in"].AsBsonArray.Contains(value)
                    : condition.Value.Equals(value);
            });
        }

        private static BsonValue Lookup(BsonDocument document, string path)
        {
            return path.Split('.').Aggregate((BsonValue)document,
                (value, key) => value is BsonDocument inner && inner.TryGetValue(key, out var next) ? next : BsonNull.Value);
        }
    }
}
