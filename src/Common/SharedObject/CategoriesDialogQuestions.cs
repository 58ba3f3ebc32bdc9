using System.Collections.Generic;

namespace Common.SharedObject
{
    /// <summary>
    /// Classe singleton.
    /// Le principe de cette classe est de contenir, pour chaque genre de film, la phrase qui le présente.
    /// Par exemple:
    ///     à l'entrée 'thriller' on associera sa valeur 'les films de type thriller'
    /// </summary>
    public class CategoriesDialogQuestions
    {
        /// <summary>
        /// Created on the first read of Instance and shared after that. Every caller sees the same
        /// dictionary, so a change made through Entities reaches all of them.
        /// </summary>
        static CategoriesDialogQuestions instance;

        public Dictionary<string, string> Entities { get; set; }

        /// <summary>
        /// Creer le chemin d'acces global de la classe singleton
        /// </summary>
        public static CategoriesDialogQuestions Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CategoriesDialogQuestions();
                }
                return instance;
            }
        }

        /// <summary>
        /// Constructeur par defaut de la classe, tout les genres de films apparaissent ici,
        /// chaque entité sera referencer à son genre precis.
        /// </summary>
        private CategoriesDialogQuestions()
        {
            // The keys are lowercase and use French accents. The default comparer is case- and
            // accent-sensitive, so "Comédie" or "comedie" will not find an entry.
            Entities = new Dictionary<string, string>();

            // Add throws ArgumentException on a duplicate key. A repeated genre would make this
            // constructor, and so the first Instance access, fail.
            Entities.Add("action", "les films d'action");
            Entities.Add("comédie", "les films de comédie");
            Entities.Add("romance", "les films de romance");
            // "\n" puts the example films on a second line of the message.
            Entities.Add("fantastique", "les films fantastiques \n (ex. Harry Potter, seigneur des anneaux)");
            Entities.Add("comédie dramatique", "les films de comédie dramatique \n (ex: Forrest Gump, Intouchables)");
            Entities.Add("animation", "les films d'animation");
            Entities.Add("aventure", "les films d'aventure \n (ex. Pirates des Caraïbes)");
            Entities.Add("espionnage", "les films d'espionnage \n (ex: James Bond, Mission impossible)");
            Entities.Add("comédie musicale", "les films de comédie musicale");
            Entities.Add("biopic", "les films de type biopic \n (ex. Steve Jobs, Le Discours d'un roi)");
            Entities.Add("dessin animé", "les dessins animés");
            Entities.Add("science fiction", "les films de science fiction");
            Entities.Add("famille", "les films de type famille \n (ex: Zootopie)");
            Entities.Add("péplum", "les films de type péplum \n (ex: Gladiator,Exodus: Gods and Kings,Troie)");
            Entities.Add("documentaire", "les films documentaires");
            Entities.Add("drame", "les films de type drame");
            Entities.Add("epouvante-horreur", "les films de type epouvante-horreur \n (ex: Exorcisme, Conjuring)");
            Entities.Add("guerre", "les films de guerre  \n (ex: Inglourious Basterds)");
            Entities.Add("judiciaire", "les films judiciaires");
            Entities.Add("musical", "les films musical");
            Entities.Add("arts martiaux", "les films d'arts martiaux \n (ex:Ip Man,Karaté Kid)");
            Entities.Add("thriller", "les films de type thriller \n (ex:Shutter Island, Seven)");
            Entities.Add("policier", "les films policiers \n (ex: Le Parrain)");
        }
    }
}
