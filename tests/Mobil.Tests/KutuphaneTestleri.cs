/*
 * Calls the MobileFrameWork library directly, with no App: DefRepo's GET, POST and file POST
 * against the test service, ServicesList's lookup, DefRepo's address building and Basic
 * authorization, and the Classes helpers for the device, messaging and text cleaning. No test here
 * calls Baslat, so Cikti still holds earlier output, and the Classes test reads only what it adds
 * after its starting length.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using MobileFrameWork;
using MVCFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using ViewModels.Constants;
using ViewModels.ViewModels;
using Xunit;
using static Mobil.Tests.Telefonla;

namespace Mobil.Tests
{
    /// <summary>
    /// The library's public calls (001 MobileFrameWork), called directly.
    /// </summary>
    public class KutuphaneTestleri
    {
        [Fact]
        public void DefRepo_GetPostDosya_ServisListesi()
        {
            // The app posts no file, so the test's service takes one here.
            ServisiBaslat(servis => servis.MapPost("/api/WS_Dosya/Post", async (HttpRequest r) => (await r.ReadFormAsync()).Files.Count == 1 ? Results.Ok() : Results.BadRequest()));
            // One repository is reused for two GETs, so a second call with other parameters must
            // not return the first call's data.
            var repo = new DefRepo<List<PdfViewModel>>();

            var pdfler = repo.ServiceHttpClientGet(Constants.Servis1, Constants.PdflerGet, "?KitapId=2").Result;
            var yine = repo.ServiceHttpClientGet(Constants.Servis1, Constants.PdflerGet, "?KitapId=1").Result;
            var giris = new DefRepo<GirisSonucViewModel>().ServiceHttpClientPost(Constants.Servis1, Constants.GirisYapPost, new GirisModel { Email = "ali@ornek.example", Sifre = "ali123", Dil = "tr" }).Result;
            MultipartFormDataContent Dosya() => new MultipartFormDataContent { { new StringContent("pdf"), "dosya", "a.pdf" } };

            // Each book returns its own PDF titles, in this order.
            Assert.Equal(new[] { "Dil Bilgisi Tabloları", "Fiil Çekim Tablosu" }, pdfler.Select(x => x.Baslik_TR));
            Assert.Equal(new[] { "Konuşma Kılavuzu Özeti", "Kelime Listesi" }, yine.Select(x => x.Baslik_TR));
            Assert.True(giris.Sonuc);
            Assert.Equal("Kaya", giris.Soyisim);
            // File POST returns a value for the route the test added, but null for an unknown
            // route and for an unknown service name.
            Assert.NotNull(new DefRepo<string>().ServiceHttpClientFilePost(Constants.Servis1, "WS_Dosya/Post", Dosya(), null, null).Result);
            Assert.Null(new DefRepo<string>().ServiceHttpClientFilePost(Constants.Servis1, "WS_Yok/Post", Dosya(), null, null).Result);
            Assert.Null(new DefRepo<string>().ServiceHttpClientFilePost("Yok", "WS_Dosya/Post", Dosya(), null, null).Result);
            var servisler = new ServicesList();
            Assert.Equal(Constants.Servis1Link, servisler.Services("Servis1").URL);
            // Servis2 and Servis3 resolve to empty addresses, while an unknown name gives a null
            // address.
            Assert.Equal("", servisler.Services("Servis2").URL);
            Assert.Equal("", servisler.Services("Servis3").URL);
            Assert.Null(servisler.Services("Yok").URL);
        }

        [Fact]
        public void DefRepo_AdresParametreleriVeKimlik()
        {
            var repo = new DefRepo<string>();
            var yok = new DefRepo<string>();

            // The null parameter is skipped and a slash comes before the query: "?A=1", "&B=",
            // null, "&C=3" gives "WS_X/Get/?A=1&B=&C=3" after the service address.
            var servis = repo.ServicesUrlCreate("Servis1", "WS_X/Get", "?A=1", "&B=", null, "&C=3").Result;
            repo.HttpClientAuthorization().Wait();
            yok.ServicesUrlCreate("Yok", "WS_X/Get", null, null, null, null).Wait();
            // For an unknown service no Authorization header is set at all.
            yok.HttpClientAuthorization().Wait();

            Assert.Equal(Constants.Servis1Link + "WS_X/Get/?A=1&B=&C=3", servis.URL);
            // The header is "Basic " followed by the Base64 of the ASCII bytes of user name, colon
            // and password.
            var kimlik = Convert.ToBase64String(Encoding.ASCII.GetBytes(Constants.Servis1KullaniciAdi + ":" + Constants.Servis1Sifre));
            Assert.Equal("Basic " + kimlik, Istemci(repo).DefaultRequestHeaders.Authorization.ToString());
            Assert.Null(Istemci(yok).DefaultRequestHeaders.Authorization);
        }

        /// <summary>
        /// Reads DefRepo's private Client field by reflection, since the header is not exposed
        /// otherwise.
        /// </summary>
        static HttpClient Istemci(DefRepo<string> repo) => (HttpClient)typeof(DefRepo<string>).GetField("Client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(repo);

        [Fact]
        public void Classes_CihazMesajlasmaBildirim()
        {
            // Only the output added after this length belongs to this test.
            var once = Cikti.Length;
            var c = new Classes();

            c.SendSms("905001112233", "Merhaba");
            c.SendEmail("ali@ornek.example", "Konu", "Metin");
            c.MakePhoneCall("905001112233", "Ali");

            Assert.Equal("Android", c.DevicePlatform());
            Assert.False(string.IsNullOrEmpty(c.DeviceModel()));
            Assert.True(c.LocalNotification("Başlık", "Gövde"));
            var cikti = Cikti.Substring(once);
            Assert.Contains("SMS to 905001112233: Merhaba", cikti);
            Assert.Contains("e-mail to ali@ornek.example, subject Konu: Metin", cikti);
            Assert.Contains("call 905001112233 (Ali)", cikti);
            // The notification is written with id 0 before its title and body.
            Assert.Contains("notification 0: Başlık: Gövde", cikti);
        }

        [Fact]
        public void HtmlCodeClear_SatirlaraYayilanEtiketler_BosVeNull()
        {
            var c = new Classes();

            // Removes tags even when one spans lines, like the p tag with a newline inside it,
            // while keeping the newline between the two words.
            Assert.Equal("merhaba\ndünya", c.HtmlCodeClear("<b>merhaba</b>\n<p\nclass=\"x\">dünya</p>"));
            Assert.Equal("", c.HtmlCodeClear(""));
            // Null input gives an empty string, the same as empty input.
            Assert.Equal("", c.HtmlCodeClear(null));
        }

        [Fact]
        public void SqlInj_IfadelerTekKarakterlerdenOnce()
        {
            var c = new Classes();

            // Whole expressions are expected to be removed before single characters, so of the
            // first input only "ali" is left, and quotes, brackets, = and ; disappear from the
            // others.
            Assert.Equal("ali", c.SqlInj("ali' or 'x'='x"));
            Assert.Equal("alert1", c.SqlInj("<script>alert(1)</script>"));
            Assert.Equal("ab", c.SqlInj("a=\"b\";"));
        }
    }
}
