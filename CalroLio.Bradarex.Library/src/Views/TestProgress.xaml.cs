using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// The numbers of the test's questions in a row: answered ones in the main colour, the current
    /// one bold and underlined. The BindingContext is the Test view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestProgress : Control
    {
        public TestProgress()
        {
            InitializeComponent();
        }
    }
}
