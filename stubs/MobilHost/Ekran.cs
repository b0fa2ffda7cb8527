// Stand-in for the phone's screen and finger (part of the phone stand-in): prints what the top
// popup, else MainPage, shows, numbering each element a finger can act on, and acts on them as a
// tap, typing or a picker choice would.
using CarouselView.FormsPlugin.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace MobilHost
{
    public class Ekran
    {
        readonly List<Element> _dokunulanlar = new List<Element>();
        StringBuilder _yazi;

        /// <summary>
        /// The page a user sees: the top popup, else MainPage.
        /// </summary>
        public static Page Ustteki => PopupNavigation.Instance.PopupStack.LastOrDefault() ?? (Page)Application.Current?.MainPage;

        /// <summary>
        /// The screen as text; call it on the UI thread. The numbers it gives stay valid until the
        /// next call.
        /// </summary>
        public string Oku()
        {
            _dokunulanlar.Clear();
            _yazi = new StringBuilder();
            var sayfa = Ustteki;
            if (sayfa == null)
                return "(no page)\n";
            _yazi.AppendLine("== " + (sayfa is Rg.Plugins.Popup.Pages.PopupPage ? "popup " : "") + sayfa.GetType().FullName);
            Yaz(sayfa, 1);
            return _yazi.ToString();
        }

        void Yaz(Element e, int derinlik)
        {
            if (e is VisualElement v && (!v.IsVisible || v.Opacity == 0))
                return;
            var tanim = Tanim(e);
            // An element with InputTransparent set still gets a number here and can be tapped,
            // while in Xamarin.Forms a touch passes through it.
            var dokunulur = e is Button || e is ImageButton || e is Entry || e is Picker || (e is View w && w.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            if (dokunulur)
            {
                _dokunulanlar.Add(e);
                tanim = $"[{_dokunulanlar.Count}] " + (tanim ?? "tap" + (Isim(e) == "" ? " " + e.GetType().Name : Isim(e)));
            }
            if (tanim != null)
                _yazi.Append(' ', derinlik * 2).AppendLine(tanim);
            var alt = tanim == null ? derinlik : derinlik + 1;

            switch (e)
            {
                case ItemsView liste:
                    Ogeler(liste, liste.ItemsSource, liste.ItemTemplate, (liste as Xamarin.Forms.CarouselView)?.Position, alt);
                    break;
                case CarouselViewControl karusel:
                    Ogeler(karusel, karusel.ItemsSource, null, karusel.Position, alt);
                    break;
                default:
                    foreach (var c in ((IElementController)e).LogicalChildren.ToList())
                        Yaz(c, alt);
                    break;
            }
        }

        /// <summary>
        /// The items of a list or carousel: a templated item is built from the template with the
        /// item as its BindingContext, a view item is shown as it is.
        /// </summary>
        void Ogeler(View liste, IEnumerable kaynak, DataTemplate sablon, int? konum, int derinlik)
        {
            if (kaynak == null)
                return;
            var sira = 0;
            // Every item is built and written out, not just the one at Position, whereas a real
            // carousel shows one page and a list only the rows in view.
            foreach (var oge in kaynak)
            {
                _yazi.Append(' ', derinlik * 2).AppendLine($"item {sira + 1}" + (konum == sira ? " (current)" : ""));
                var gorunum = oge as View;
                if (gorunum == null && sablon != null)
                {
                    var s = sablon is DataTemplateSelector secici ? secici.SelectTemplate(oge, liste) : sablon;
                    gorunum = (View)s.CreateContent();
                    gorunum.BindingContext = oge;
                    gorunum.Parent = liste;
                }
                if (gorunum != null)
                    Yaz(gorunum, derinlik + 1);
                else
                    _yazi.Append(' ', (derinlik + 1) * 2).AppendLine(oge?.ToString());
                sira++;
            }
        }

        static string Tanim(Element e)
        {
            switch (e)
            {
                case Label l:
                    var metin = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(x => x.Text)) : l.Text;
                    return $"label{Isim(l)} \"{metin}\"";
                case Button b:
                    return $"button{Isim(b)} \"{b.Text}\"";
                case ImageButton ib:
                    return $"image button{Isim(ib)} {Kaynak(ib.Source)}";
                case Entry en:
                    return string.IsNullOrEmpty(en.Text) ? $"entry{Isim(en)} ({en.Placeholder})" : $"entry{Isim(en)} \"{(en.IsPassword ? new string('*', en.Text.Length) : en.Text)}\"";
                case Picker p:
                    return $"picker{Isim(p)} \"{p.Title}\" [{string.Join(" | ", p.Items)}] selected: {p.SelectedItem ?? "none"}";
                case Image i:
                    return $"image{Isim(i)} {Kaynak(i.Source)}";
                case ActivityIndicator a:
                    return a.IsRunning ? $"activity indicator{Isim(a)}" : null;
                case WebView w:
                    return $"web view{Isim(w)} {(w.Source as UrlWebViewSource)?.Url}";
                case MediaManager.Forms.VideoView vv:
                    return $"video view{Isim(vv)}";
                case Xamarin.Forms.CarouselView c:
                    return $"carousel{Isim(c)}";
                case CarouselViewControl k:
                    return $"carousel{Isim(k)}";
                case ItemsView liste:
                    return $"list{Isim(liste)}";
                default:
                    return null;
            }
        }

        static string Isim(Element e) => string.IsNullOrEmpty(e.StyleId) ? "" : " " + e.StyleId;

        static string Kaynak(ImageSource s) => s is FileImageSource f ? f.File : s is UriImageSource u ? u.Uri?.ToString() : s?.ToString();

        /// <summary>
        /// Finds an element of the last screen by its number or its x:Name.
        /// </summary>
        Element Bul(string ad, out string neden)
        {
            neden = null;
            if (int.TryParse(ad, out var n))
            {
                if (n >= 1 && n <= _dokunulanlar.Count)
                    return _dokunulanlar[n - 1];
                neden = $"no element [{n}] on the screen";
                return null;
            }
            var bulunan = _dokunulanlar.Where(x => x.StyleId == ad).ToList();
            if (bulunan.Count == 1)
                return bulunan[0];
            neden = bulunan.Count == 0 ? $"no element a finger can act on is named {ad}" : $"{bulunan.Count} elements are named {ad}; use a number";
            return null;
        }

        /// <summary>
        /// A tap: a button's click and command, a view's tap gestures with their parameters.
        /// Returns why nothing happened, or null.
        /// </summary>
        public string Dokun(string ad)
        {
            var e = Bul(ad, out var neden);
            if (e == null)
                return neden;
            if (e is VisualElement v && !v.IsEnabled)
                return $"{ad} is not enabled";
            if (e is IButtonController b)
                b.SendClicked();
            else if (e is View w && w.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                foreach (var t in w.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    t.SendTapped(w);
            else
                return $"{ad} can't be tapped";
            return null;
        }

        public string Yazi(string ad, string metin)
        {
            var e = Bul(ad, out var neden);
            if (e == null)
                return neden;
            if (!(e is Entry en))
                return $"{ad} is not an entry";
            // The whole text lands at once, so TextChanged fires once rather than per key, and
            // Completed, Focused and Unfocused never fire as they would when typing on a device.
            en.Text = metin;
            return null;
        }

        public string Sec(string ad, string oge)
        {
            var e = Bul(ad, out var neden);
            if (e == null)
                return neden;
            if (!(e is Picker p))
                return $"{ad} is not a picker";
            var sira = p.Items.IndexOf(oge);
            if (sira < 0)
                return $"{ad} has no item {oge}";
            p.SelectedIndex = sira;
            return null;
        }
    }
}
