/*
 * Contract for every handler that the factory builds: a readiness check plus the action to run.
 */
namespace Evrifen.Conversations.Request
{
    public interface IConversation
    {
        bool IsReady();
        void Execute();
    }
}
