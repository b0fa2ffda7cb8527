namespace ViewModels.ViewModels
{
    /// <summary>
    /// Contact details of the company with its social network links.
    /// </summary>
    public class IletisimViewModel
    {
        public string FirmaIsmi { get; set; }
        public string Adres { get; set; }
        public string Sehir { get; set; }
        public string Ulke { get; set; }
        public string Gsm { get; set; }
        public string Email { get; set; }
        public string Facebook { get; set; }
        public string Twitter { get; set; }
        public string Youtube { get; set; }
        public string Instagram { get; set; }
    }
}
