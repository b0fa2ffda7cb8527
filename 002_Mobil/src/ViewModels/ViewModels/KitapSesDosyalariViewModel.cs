namespace ViewModels.ViewModels
{
    /// <summary>
    /// One audio file of a book, paired with the sentence it speaks in Arabic and Turkish.
    /// </summary>
    public class KitapSesDosyalariViewModel
    {
        public int KitapSesDosyalariId { get; set; }
        public int KitapId { get; set; }
        public string Text_Arapca { get; set; }
        public string Text_Turkce { get; set; }
        public string Dosya { get; set; }
    }
}
