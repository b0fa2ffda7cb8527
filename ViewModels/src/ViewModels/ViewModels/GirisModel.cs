/*
 * Holds login request data: credentials, device ID, a mobile flag, phone number, push player ID
 * and language.
 */
namespace ViewModels.ViewModels
{
    public class GirisModel
    {
        public string Email { get; set; }
        public string Sifre { get; set; }
        public string CihazID { get; set; }
        public bool IsMobile { get; set; }
        public string CepTelefonu { get; set; }
        public string OneSignalPlayerID { get; set; }
        public string Dil { get; set; }
    }
}
