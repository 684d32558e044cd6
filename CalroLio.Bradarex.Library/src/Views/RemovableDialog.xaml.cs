/*
 * Popup page built from compiled XAML that swallows the hardware back button.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemovableDialog : PopupPage
    {
        public RemovableDialog()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the default back navigation does not
            // run.
            return true;
        }
    }
}
