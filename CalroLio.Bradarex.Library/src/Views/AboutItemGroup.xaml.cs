/*
 * Code-behind for a XAML-defined control whose constructor loads its compiled markup through
 * InitializeComponent.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutItemGroup : Control
    {
        public AboutItemGroup()
        {
            InitializeComponent();
        }
    }
}
