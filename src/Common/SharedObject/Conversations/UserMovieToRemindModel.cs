using System;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A liked movie due for its reminder, with the date the user chose.
    /// </summary>
    public class UserMovieToRemindModel
    {
        public MovieLiked Movie { get; set; }
        public DateTime Date { get; set; }
    }
}
