using Common.SharedObject.ENews;

namespace Common.ENews
{
    /// <summary>
    /// A news item picked for one user.
    /// </summary>
    public class UserNewsTracked
    {
        public News News { get; set; }
    }
}
