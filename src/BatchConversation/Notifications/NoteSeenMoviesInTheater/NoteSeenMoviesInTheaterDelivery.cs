/*
 * Declares an empty internal class in this namespace, with no members.
 */
namespace BatchConversation.Notifications.NoteSeenMoviesInTheater
{
    class NoteSeenMoviesInTheaterDelivery
    {
    }
}
