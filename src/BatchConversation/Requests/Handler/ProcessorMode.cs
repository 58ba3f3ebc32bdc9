/*
 * Holds the string key of each processing mode. Since these are compile-time constants, a changed
 * value reaches other assemblies only after those assemblies are rebuilt.
 */
namespace BatchConversation.Requests.Handler
{
    public static class ProcessorMode
    {
        public const string CategoryInvestigations = "category-investigations";
        public const string TagInvestigatios = "tag-investigations";
        public const string Reminder = "reminder";
        public const string FavoritesMovies = "favorites-movies";
        public const string News = "news";
        public const string MoviesToSeeInTheater = "movies-to-see-in-theater";
        public const string MoviesSeenInTheater = "movies-seen-in-theater";
        public const string MovieMayBeSeenInTheater = "movies-may-be-seen-in-theater";
    }
}
