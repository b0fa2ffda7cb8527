/*
 * SQLite row storing a Text value with a DateTime, keyed by an auto-incremented ID.
 */
using SQLite;
using System;

namespace Mobil.Model
{
    public class Uye
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Text { get; set; }
        public DateTime Date { get; set; }
    }
}
