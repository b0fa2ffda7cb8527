namespace ViewModels.ViewModels
{
    /// <summary>
    /// Member details sent when the phone number is verified; e-mail and password identify the
    /// member.
    /// </summary>
    public class UyeBilgileriViewModel
    {
        public string Email { get; set; }
        public string Sifre { get; set; }
        public string Cep { get; set; }
        public string Isim { get; set; }
        public string Soyisim { get; set; }
    }
}
