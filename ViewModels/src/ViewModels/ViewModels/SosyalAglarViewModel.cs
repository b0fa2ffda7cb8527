namespace ViewModels.ViewModels
{
    /// <summary>
    /// Social network links; an empty link hides its icon.
    /// </summary>
    public class SosyalAglarViewModel
    {
        public string Facebook { get; set; }
        public string Twitter { get; set; }
        public string Youtube { get; set; }
        public string Instagram { get; set; }
    }
}
