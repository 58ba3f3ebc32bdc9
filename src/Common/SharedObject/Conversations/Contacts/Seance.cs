/*
 * One booked showing and whether the user was told of it; MovieProjectedBooked reads IsNotified
 * for the same-day notice, and SetNotifiedState sets it.
 */
namespace Common.SharedObject.Conversations.Contacts
{
    public class Seance
    {
        public string Theater { get; set; }

        /// <summary>
        /// The hour of the showing, e.g. "20:30".
        /// </summary>
        public string Hour { get; set; }

        public bool IsNotified { get; set; }

        public string GetTime()
        {
            return Hour;
        }

        public string GetSeance()
        {
            return $"{Hour}, {Theater}";
        }

        public void SetNotifiedState()
        {
            IsNotified = true;
        }
    }
}
