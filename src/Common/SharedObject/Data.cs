namespace Common.SharedObject
{
    /// <summary>
    /// What the site knows of a page: its name and its link, which identifies it.
    /// </summary>
    public class Data
    {
        public string Name { get; set; }
        public string Link { get; set; }

        public string GetName()
        {
            return Name;
        }

        public string GetLink()
        {
            return Link;
        }
    }
}
