/*
 * Adds a readiness check and an execution step to the base conversation contract.
 */
namespace BatchConversation.Requests.Handler
{
    public interface IConversation : Evrifen.Conversations.Request.IConversation
    {
        bool IsReady();
        void Execute();
    }
}
