/*
 * Base texts and reply patterns for the questionnaire invitations. Subclasses may replace the
 * first sentence, and they add a suffix to both reply patterns so that each questionnaire answers
 * with its own pattern.
 */
namespace BatchConversation.Requests
{
    public abstract class InspectionsQueries
    {
        public virtual string InspectionsPropositionSentence
        {
            get
            {
                string sentence = "Saluut :D :D, \n" ;
                sentence += "En fait, pour que je comprenne mieux tes goûts en matière de cinéma et que ";
                sentence += "je te suggère des très bon films par la suite, je souhaiterai te poser quelques questions. \n";
                sentence += "Est-tu dispo maintenant ?";
                return sentence;
            }
        }

        /// <summary>
        /// The resume wording; none of the three subclasses overrides it, so category, tag and
        /// favorites all share it.
        /// </summary>
        public virtual string InspectionsRePropositionSentence
        {
            get
            {
                string sentence = "Hello :D, \n";
                sentence +="Je peux continuer mes questions concernants les genres de film que vous aimez ? ";
                return sentence;
            }
        }

        #region Quick Replies

        /// <summary>
        /// The button labels are not virtual, so every questionnaire shows the same "Oui" and "non"
        /// buttons; only the patterns differ.
        /// </summary>
        public string InspectionsPropositionYes => "Oui";
        public string InspectionsPropositionNo => "non";
        /// <summary>
        /// Example: CategoryInspectionsQueries turns this into "****Yes_for_Inspections_category".
        /// </summary>
        public virtual string InspectionsPropositionYesPattern => "****Yes_for_Inspections";
        public virtual string InspectionsPropositionNoPattern => "****No_for_Inspections";

        #endregion
    }
}
