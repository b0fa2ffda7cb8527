/*
 * Gives the partial class KitapSesDosyalariViewModel its integer KitapSesDosyalariId property.
 */
namespace ViewModels.ViewModels
{
    public partial class KitapSesDosyalariViewModel
    {
        public int KitapSesDosyalariId { get; set; }
    }
}
