/*
 * Code-behind for a XAML banner control with a fixed height, loading its compiled markup on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Banner : Control
    {
        internal const double HEIGHT = 50;
        internal const uint ANIMATION_DURATION = 500;

        /// <summary>
        /// Get-only, always HEIGHT.
        /// </summary>
        public double Height { get; } = HEIGHT;

        public Banner()
        {
            InitializeComponent();
        }
    }
}
