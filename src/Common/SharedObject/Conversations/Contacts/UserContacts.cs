/*
 * The user's bookings; a new user has BookedItems, but its Movies is null.
 */
namespace Common.SharedObject.Conversations.Contacts
{
    public class UserContacts
    {
        public BookedItems BookedItems { get; set; } = new BookedItems();
    }
}
