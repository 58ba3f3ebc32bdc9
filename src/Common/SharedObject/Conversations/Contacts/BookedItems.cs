using System.Collections.Generic;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// What the user booked with contacts.
    /// </summary>
    public class BookedItems
    {
        public List<MovieProjectedBooked> Movies { get; set; }
    }
}
