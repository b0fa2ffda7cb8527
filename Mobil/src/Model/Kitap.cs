/*
 * SQLite row pairing a KitapID and BolumID with a stored CarouselPosition, keyed by an
 * auto-incremented ID.
 */
using SQLite;

namespace Mobil.Model
{
    public class Kitap
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int KitapID { get; set; }
        public int BolumID { get; set; }
        public int CarouselPosition { get; set; }
    }
}
