/*
 * Describes one audio-file record of a book section: its own ID, the section names, book and
 * section IDs, order, a code, text and verb fields in Arapca and Turkce variants, a verb audio
 * file, the file itself, a record date, and active and deleted flags. The class is declared
 * partial, so other declarations may add members.
 */
using System;

namespace ViewModels.ViewModels
{
    public partial class KitapSesDosyalariViewModel
    {
        public int BolumlerSesDosyasiId { get; set; }
        public string BolumAdi_TR { get; set; }
        public string BolumAdi_AR  { get; set; }
        public int KitapId { get; set; }
        public int BolumId { get; set; }

        public int Sira { get; set; }

        public string Kod { get; set; }
        public string Text_Arapca { get; set; }
        public string Text_Turkce { get; set; }
        public string FiilArapca { get; set; }
        public string FiilTurkce { get; set; }
        public string FiilSesDosyasi { get; set; }
        public string Dosya { get; set; }
        public DateTime KayitTarih { get; set; }
        public bool AktifPasif { get; set; }
        public bool Silindi { get; set; }
    }
}
