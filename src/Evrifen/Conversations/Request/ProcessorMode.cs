/*
 * Named string constants for the notification modes, seven in all. Each is a lowercase hyphenated
 * value such as "reminder" or "movies-seen-in-theater", so callers can refer to a mode by name
 * instead of a literal.
 */
namespace Evrifen.Conversations.Request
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
    }
}
