/*
 * Pairs a date with its text form and an associated text.
 */
using System;

namespace ViewModels.ViewModels
{
    public class GununDiyaloguListeViewModel
    {
        public DateTime Tarih { get; set; }
        public string TextTarih { get; set; }
        public string Text { get; set; }
    }
}
