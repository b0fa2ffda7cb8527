/*
 * Adds the publication fields to the partial class KitapViewModel. These are the category, author
 * and series ids, Adi and OzGecmis in plain, _Lt and _En variants, a Cevirmen, a nullable
 * YayinlanmaTarihi, a BasimSayisi, and Kapak and Dosya strings. It also has the boolean flags
 * Pasif, Yayinevi, SesDosyasi, Avaz, Betik, Indirilebilir and Bedava.
 */
using System;
using System.Collections.Generic;

namespace ViewModels.ViewModels
{
    public partial class KitapViewModel
    {
        public int KategoriId { get; set; }
        public int YazarId { get; set; }
        public int SeriId { get; set; }
        public string? Adi { get; set; }
        public string? Adi_Lt { get; set; }
        public string? Adi_En { get; set; }
        public string? Cevirmen { get; set; }
        public string? OzGecmis { get; set; }
        public string? OzGecmis_Lt { get; set; }
        public string? OzGecmis_En { get; set; }
        public DateTime? YayinlanmaTarihi { get; set; }
        public int BasimSayisi { get; set; }
        public string? Kapak { get; set; }
        public string? Dosya { get; set; }
        public bool Pasif { get; set; }
        public bool Yayinevi { get; set; }
        public bool SesDosyasi { get; set; }
        public bool Avaz { get; set; }
        public bool Betik { get; set; }
        public bool Indirilebilir { get; set; }
        public bool Bedava { get; set; }
        /// <summary>
        /// Ucret, IndirimOrani and Video are nullable, so an absent value stays null instead of
        /// becoming zero.
        /// </summary>
        public decimal? Ucret { get; set; }
        public int? IndirimOrani { get; set; }
        public int? Video { get; set; }
    }
}
