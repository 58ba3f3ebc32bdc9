/*
 * Favorite-movies questionnaire texts: a dedicated invitation sentence, the base resume sentence,
 * and reply patterns that end in "_favorites_movies".
 */
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;

namespace Evrifen.Conversations.Request
{
    public class FavoritesMoviesInspectionsQueries : BatchConversation.Requests.InspectionsQueries
    {
        /// <summary>
        /// Rebuilt by GetSentence on every read instead of being stored.
        /// </summary>
        public override string InspectionsPropositionSentence => GetSentence();
        /// <summary>
        /// Example: the no pattern becomes "****No_for_Inspections_favorites_movies".
        /// </summary>
        public override string InspectionsPropositionNoPattern => $"{base.InspectionsPropositionNoPattern}_favorites_movies";
        public override string InspectionsPropositionYesPattern => $"{base.InspectionsPropositionYesPattern}_favorites_movies";

        private string GetSentence()
        {
            string sentence = "Hello, c'est moi :)\n";
            sentence += "Je souhaite savoir les films qui vous ont les plus marqué pour déjà pré-charger vos favoris. \n";
            sentence += "Ainsi vous pourez facilement les récommander à vos amis. \n";
            sentence += "Etes-vous partant maintenant? ";
            return sentence;
        }
    }
}
