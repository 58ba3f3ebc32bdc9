using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// A movie's page, as stored in the Cinemas collection.
    /// </summary>
    public class Cinema : Data
    {
        public string Photo { get; set; }
        public List<Photo> Photos { get; set; }

        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime ReleaseDate { get; set; }

        public List<string> Tags { get; set; }

        /// <summary>
        /// The poster, else the first photo.
        /// </summary>
        public string GetImage()
        {
            return string.IsNullOrEmpty(Photo) ? Photos?.FirstOrDefault()?.Image : Photo;
        }

        public string GetTagChainNames()
        {
            return string.Join(", ", Tags ?? new List<string>());
        }
    }
}
