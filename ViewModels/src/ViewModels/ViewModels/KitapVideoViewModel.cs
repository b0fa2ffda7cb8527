/*
 * Describes a video attached to a book, linked by KitapId and YazarDinleyicisiId. It holds
 * VideoAdi, Adi, a KitapVideoPozisyonu order value, an EklenenTuru code, the Muzik and Arkaplan
 * flags, and optional EmbedLink and Link strings, which stay null when unset.
 */
namespace ViewModels.ViewModels
{
    public class KitapVideoViewModel
    {
        public int KitapVideoId { get; set; }
        public int KitapId { get; set; }
        public int YazarDinleyicisiId { get; set; }
        public string? VideoAdi { get; set; }
        public int KitapVideoPozisyonu { get; set; }
        public bool Muzik { get; set; }
        public int EklenenTuru { get; set; }
        public bool Arkaplan { get; set; }
        public string? EmbedLink { get; set; }
        public string? Link { get; set; }
        public string? Adi { get; set; }
    }
}
