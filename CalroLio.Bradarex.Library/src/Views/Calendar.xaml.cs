using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// One tab of the calendar list: the months of one level's calendar, refreshed by pulling down.
    /// Its Title is bound by the tab template in CalendarList.xaml.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Calendar : View
    {
        protected override Banner Banner => banner;

        public Calendar()
        {
            InitializeComponent();
        }
    }
}
