/*
 * Holds the texts of the inspection invitation: a first sentence asking whether the user is free
 * for questions about film tastes, a shorter one for asking again, the titles of the two answer
 * buttons and the payload patterns that identify each answer.
 */
using Common.SharedObject.Conversations;

namespace Evrifen.Conversations.Request {
    public abstract class InspectionsQueries {

        public virtual string InspectionsPropositionSentence {
            get {
                return "Saluut :D :D, \n" + "En fait, pour que je comprenne mieux tes goûts en matière de cinéma et que " +
                    "je te suggère des très bon films par la suite, je souhaiterai te poser quelques questions. \n" +
                    "Est-tu dispo maintenant ?";
            }
        }

        public virtual string InspectionsRePropositionSentence {
            get {
                return "Hello :D, \n" +
                    "Je peux continuer mes questions concernants les genres de film que vous aimez ? ";
            }
        }

        public string InspectionsPropositionYes { get { return "Oui"; } }

        public string InspectionsPropositionNo { get { return "non"; } }

        /// <summary>
        /// Subclasses may override the sentences and these patterns, while the Yes and No titles
        /// stay fixed.
        /// </summary>
        public virtual string InspectionsPropositionYesPattern { get { return "****Yes_for_Inspections"; } }
        public virtual string InspectionsPropositionNoPattern { get { return "****No_for_Inspections"; } }
    }
}
