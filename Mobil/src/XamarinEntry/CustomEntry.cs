using Xamarin.Forms;

namespace XamarinEntry
{
    /// <summary>
    /// The Entry of the login, password and phone forms; its look comes from a platform renderer.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
