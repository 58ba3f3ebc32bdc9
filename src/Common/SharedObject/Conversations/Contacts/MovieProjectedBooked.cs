using System;
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// A showing of a movie that the user booked to see with contacts.
    /// </summary>
    public class MovieProjectedBooked
    {
        /// <summary>
        /// The movie's link.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The ids of the users the movie is seen with.
        /// </summary>
        public List<string> Contacts { get; set; }

        public Seance Seance { get; set; }

        /// <summary>
        /// When the showing is.
        /// </summary>
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime Time { get; set; }

        public bool IsNotifiedAfterBooked { get; set; }

        public bool BookedDateIsPast()
        {
            return Time < DateTime.Now;
        }

        public bool ReadyToNotifyAfterTimeBooked()
        {
            return BookedDateIsPast() && !IsNotifiedAfterBooked;
        }

        public bool IsReadyToNotifyBeforToSee()
        {
            return Seance != null && !Seance.IsNotified && Time.Date == DateTime.Today;
        }
    }
}
