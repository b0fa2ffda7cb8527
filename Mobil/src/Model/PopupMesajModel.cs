/*
 * Plain data holder for a popup's icon, title and message text.
 */
using SQLite;

namespace Mobil.Model
{
    public class PopupMesajModel
    {
        public string Ikon { get; set; }
        public string Baslik { get; set; }
        public string Mesaj { get; set; }
    }
}
