// Stand-in for the phone (the start of the app on a phone): starts the app as the Android head
// would, prints its screen and takes typed taps from standard input, one command a line:
//   tap N|NAME, type N|NAME TEXT, pick N|NAME ITEM, wait SECONDS, show, quit
// Start: SERVIS1_LINK=http://127.0.0.1:5080/api/ dotnet run --project stubs/MobilHost
using System;
using System.Globalization;
using System.Threading;

namespace MobilHost
{
    public static class Program
    {
        static readonly TimeSpan Sessiz = TimeSpan.FromSeconds(1.5);
        static readonly TimeSpan Sinir = TimeSpan.FromSeconds(10);

        public static void Main()
        {
            var ekran = new Ekran();
            Telefon.Baslat();
            Goster(ekran);

            string satir;
            while ((satir = Console.ReadLine()) != null)
            {
                satir = satir.Trim();
                if (satir.Length == 0)
                    continue;
                Console.WriteLine("> " + satir);
                var parca = satir.Split(' ', 3);
                string neden = null;
                switch (parca[0])
                {
                    case "quit":
                        return;
                    case "show":
                        break;
                    case "wait" when parca.Length == 2 && double.TryParse(parca[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var saniye):
                        Thread.Sleep(TimeSpan.FromSeconds(saniye));
                        break;
                    case "tap" when parca.Length == 2:
                        neden = Telefon.Ui.Calistir(() => ekran.Dokun(parca[1]));
                        break;
                    case "type" when parca.Length >= 2:
                        neden = Telefon.Ui.Calistir(() => ekran.Yazi(parca[1], parca.Length == 3 ? parca[2] : ""));
                        break;
                    case "pick" when parca.Length == 3:
                        neden = Telefon.Ui.Calistir(() => ekran.Sec(parca[1], parca[2]));
                        break;
                    default:
                        neden = "unknown command; use tap N|NAME, type N|NAME TEXT, pick N|NAME ITEM, wait SECONDS, show, quit";
                        break;
                }
                if (neden != null)
                {
                    Console.WriteLine(neden);
                    continue;
                }
                Goster(ekran);
            }
        }

        static void Goster(Ekran ekran)
        {
            Telefon.Ui.Sessizlik(Sessiz, Sinir);
            Console.Write(Telefon.Ui.Calistir(ekran.Oku));
        }
    }
}
