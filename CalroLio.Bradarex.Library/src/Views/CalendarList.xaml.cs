/*
 * Compiled-XAML tabbed page that hands its new binding context to BindViewToViewModel each time
 * the context changes, after the base handling runs.
 */
using CalroLio.Bradarex.Library.Extensions;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarList : BindableTabbedPage
	{
		public CalendarList ()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // This runs on every context change, so assigning a new view model binds the page to
            // it again.
            this.BindViewToViewModel(BindingContext);
        }
    }
}
