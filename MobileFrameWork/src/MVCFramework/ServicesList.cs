/*
 * Maps a service name to its base URL and credentials, read from Constants, so DefRepo can build
 * request URLs and Basic authorization from one place. Only the three names in the switch are
 * matched, and matching is exact and case-sensitive.
 */
using ViewModels.Constants;

namespace MVCFramework
{
    public class ServicesList
    {
        public ServiceAttributes Services(string ServicesName)
        {
            ServiceAttributes srv = new ServiceAttributes();
            // Any other name, including null, matches no case and returns an object whose three
            // properties are all null.
            switch (ServicesName)
            {
                case "Servis1":
                    srv.URL = Constants.Servis1Link;
                    srv.UserName = Constants.Servis1KullaniciAdi;
                    srv.UserPassword = Constants.Servis1Sifre;
                    break;

                case "Servis2":
                    srv.URL = Constants.Servis2Link;
                    srv.UserName = Constants.Servis2KullaniciAdi;
                    srv.UserPassword = Constants.Servis2Sifre;
                    break;

                case "Servis3":
                    srv.URL = Constants.Servis3Link;
                    srv.UserName = Constants.Servis3KullaniciAdi;
                    srv.UserPassword = Constants.Servis3Sifre;
                    break;
            }
            return srv;
        }


        public class ServiceAttributes
        {
            public string URL { get; set; }
            public string UserName { get; set; }
            public string UserPassword { get; set; }
        }
    }
}
