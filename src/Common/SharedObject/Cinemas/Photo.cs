/*
 * A movie photo; Cinema.GetImage uses the first one's Image.
 */
namespace Common.SharedObject.Cinemas
{
    public class Photo
    {
        public string Image { get; set; }
    }
}
