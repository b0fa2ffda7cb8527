/*
 * Declares a show call and a hide call for the status bar.
 */
namespace Mobil.Renderer
{
    public interface IStatusBar
    {
        void ShowStatusBar();

        void HideStatusBar();
    }
}
