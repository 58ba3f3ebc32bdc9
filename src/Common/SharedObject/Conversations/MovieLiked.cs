using System;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Conversations
{
    public class MovieLiked
    {
        public Data Movie { get; set; }

        public LocalCritics LocalCritics { get; set; }

        /// <summary>
        /// When the user asked to be reminded to watch the movie.
        /// </summary>
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime? RemindDate { get; set; }

        public bool IsSuggested { get; set; }
    }
}
