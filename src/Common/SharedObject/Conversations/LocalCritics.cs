using System;
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The critics a user wrote on a movie.
    /// </summary>
    public class LocalCritics
    {
        public List<LocalCritic> Elements { get; set; }
    }

    public class LocalCritic
    {
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime? Date { get; set; }
    }
}
