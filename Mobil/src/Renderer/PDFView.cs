/*
 * WebView subclass that adds two bindable properties, Uri and IsPDF, which bindings can set.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Renderer
{
    public class PDFView : WebView
    {
        /// <summary>
        /// These wrappers only forward to GetValue and SetValue, so change notification comes from
        /// the BindableProperty system.
        /// </summary>
        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        public bool IsPDF
        {
            get { return (bool)GetValue(IsPDFProperty); }
            set { SetValue(IsPDFProperty, value); }
        }

        /// <summary>
        /// Both properties bind two-way by default; Uri starts null and IsPDF starts false.
        /// </summary>
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create("Uri", typeof(string), typeof(PDFView), default(string), BindingMode.TwoWay);
        public static readonly BindableProperty IsPDFProperty =
            BindableProperty.Create("IsPDF", typeof(bool), typeof(PDFView), false, BindingMode.TwoWay);
    }
}
