/*
 * Code-behind for a Xamarin.Forms view whose layout comes entirely from its build-time compiled
 * XAML markup.
 */
using CalroLio.Bradarex.Library.DataTemplateSelectors;
using CalroLio.Bradarex.Library.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Form : View
    {
        public Form()
        {
            // Builds the children declared in the XAML; they stay unset until this call runs.
            InitializeComponent();
        }
    }
}
