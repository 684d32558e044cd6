/*
 * Popup page, laid out by its compiled XAML, that stays open when the back button is pressed.
 */
namespace CalroLio.Bradarex.Library.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tutorial : Rg.Plugins.Popup.Pages.PopupPage
    {
        public Tutorial()
        {
            this.InitializeComponent();
        }
        /// <summary>Disable the back</summary>
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so nothing closes.
            return true;
        }
    }
}
