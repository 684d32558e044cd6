using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// Base of the reusable controls that are declared in XAML (Banner, MockButton, Week...).
    /// </summary>
    public class Control : ContentView
    {
    }
}
