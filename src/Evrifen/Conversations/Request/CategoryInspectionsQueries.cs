/*
 * Category questionnaire texts: it keeps both base invitation sentences and adds a "_category"
 * suffix to both reply patterns.
 */
using Common.Datas;
using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Request
{
    public class CategoryInspectionsQueries : BatchConversation.Requests.InspectionsQueries
    {
       
        public override string InspectionsPropositionNoPattern => $"{base.InspectionsPropositionNoPattern}_category";
        public override string InspectionsPropositionYesPattern => $"{base.InspectionsPropositionYesPattern}_category";

        /// <summary>
        /// Returns an empty string for every call.
        /// </summary>
        public string GetNextQuery()
        {
            return string.Empty;
        }
    }
}
