/*
 * Code-behind for the Contact view; InitializeComponent loads its layout from the compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact : View
    {
        public Contact()
        {
            InitializeComponent();
        }
    }
}
