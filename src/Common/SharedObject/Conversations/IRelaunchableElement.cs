namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A questionnaire that can be proposed again while it is not over.
    /// </summary>
    public interface IRelaunchableElement
    {
        bool ToRePushAsk();
    }
}
