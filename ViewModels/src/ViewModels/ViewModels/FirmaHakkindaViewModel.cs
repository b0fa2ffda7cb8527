/*
 * Wraps a single text value about the company for data transfer.
 */
namespace ViewModels.ViewModels
{
    public class FirmaHakkindaViewModel
    {
        public string FirmaHakkindaText { get; set; }
    }
}
