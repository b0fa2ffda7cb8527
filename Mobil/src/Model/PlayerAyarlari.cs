/*
 * SQLite row holding one float Hiz value under an auto-incremented key.
 */
using SQLite;

namespace Mobil.Model
{
    public class PlayerAyarlari
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public float Hiz { get; set; }
    }
}
