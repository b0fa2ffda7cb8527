namespace ViewModels.ViewModels
{
    /// <summary>
    /// One intro card; the names are lower case because the card binds them as they are.
    /// </summary>
    public class Banner
    {
        public string title { get; set; }
        public string description { get; set; }
    }
}
