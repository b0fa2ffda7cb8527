/*
 * Describes a book with its author, images, order, name, record date and active and deleted flags.
 * It nests two lists of KitapSesDosyalariViewModel records and three lists of KitapBolumViewModel
 * sections.
 */
using System;
using System.Collections.Generic;

namespace ViewModels.ViewModels
{
    public partial class KitapViewModel
    {
        public int KitapId { get; set; }

        public string Yazar { get; set; }

        public string Resim { get; set; }

        public string EnOnemliGramerKurallariResim { get; set; }

        public int Sira { get; set; }

        public string KitapAdi { get; set; }

        public DateTime KayitTarih { get; set; }

        public bool AktifPasif { get; set; }

        public bool Silindi { get; set; }

        /// <summary>
        /// Each list starts empty rather than null, so callers can add to it or loop over it
        /// without a null check unless a caller assigns null.
        /// </summary>
        public List<KitapSesDosyalariViewModel> GununDiyalogu { get; set; } = new List<KitapSesDosyalariViewModel>();
        public List<KitapSesDosyalariViewModel> SesDosyalari { get; set; } = new List<KitapSesDosyalariViewModel>();

        public List<KitapBolumViewModel> Bolumler { get; set; } = new List<KitapBolumViewModel>();

        public List<KitapBolumViewModel> SonEklenenBolumler { get; set; } = new List<KitapBolumViewModel>();

        public List<KitapBolumViewModel> OnemliGrammerKurallari { get; set; } = new List<KitapBolumViewModel>();



    }
}
