using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// The numbers of the graded questions in a row: correct ones in the main colour, wrong ones
    /// struck through, the current one bold. The BindingContext is the Explanation view model.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExplanationProgress : Control
    {
        public ExplanationProgress()
        {
            InitializeComponent();
        }
    }
}
