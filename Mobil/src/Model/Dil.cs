/*
 * SQLite table row with an auto-incremented key and one Lang string.
 */
using SQLite;

namespace Mobil.Model
{
    public class Dil
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Lang { get; set; }
    }
}
