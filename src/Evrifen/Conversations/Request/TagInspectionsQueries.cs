/*
 * Tag questionnaire texts: its own invitation sentence, the base resume sentence, and reply
 * patterns that end in "_tag".
 */
using Common.Datas;
using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Request
{
    public class TagInspectionsQueries : BatchConversation.Requests.InspectionsQueries
    {
     
        /// <summary>
        /// Rebuilt by GetSentence on every read, replacing the base first-contact sentence.
        /// </summary>
        public override string InspectionsPropositionSentence => GetSentence();
        /// <summary>
        /// Example: the no pattern becomes "****No_for_Inspections_tag", and the yes pattern on the
        /// next line becomes "****Yes_for_Inspections_tag".
        /// </summary>
        public override string InspectionsPropositionNoPattern => $"{base.InspectionsPropositionNoPattern}_tag";
        public override string InspectionsPropositionYesPattern => $"{base.InspectionsPropositionYesPattern}_tag";

        private string GetSentence()
        {
            string sentence = "Salut :D, \n";
            sentence += "Je souhaite vous intérroger une seconde fois sur vos préférences au cinema. \n";
            sentence += "Cette fois-ci, ça vas concerner les types les plus recherchés sur internet. \n";
            sentence += "Etes-vous disponible maintenant ?";
            return sentence;    
        }
    }
}
