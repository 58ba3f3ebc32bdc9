/*
 * Declares a reminder step, Remind, and a boolean check, IsRemind.
 */
namespace Evrifen.Conversations.Request
{
    public interface IReminderProcessor
    {
        void Remind();
        bool IsRemind();
    }
}
