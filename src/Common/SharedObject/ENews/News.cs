using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.ENews
{
    /// <summary>
    /// A cinema news article, as stored in the News collection.
    /// </summary>
    public class News : Data
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public List<string> Images { get; set; }

        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime Date { get; set; }

        /// <summary>
        /// Links of the movies the article is about.
        /// </summary>
        public List<string> Movies { get; set; }

        /// <summary>
        /// Links of the persons the article is about.
        /// </summary>
        public List<string> Persons { get; set; }

        public string GetImage()
        {
            return Images?.FirstOrDefault();
        }
    }
}
