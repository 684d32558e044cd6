using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// TabbedPage whose tabs and selected tab can be bound: Tabs feeds ItemsSource, and SelectedTab
    /// follows the binding context of the current page both ways.
    /// </summary>
    public class BindableTabbedPage : TabbedPage, IView
    {
        public static readonly BindableProperty TabsProperty = BindableProperty.Create( nameof( Tabs ), typeof( IEnumerable ), typeof( BindableTabbedPage ), null, propertyChanged: tabsChanged );

        public static readonly BindableProperty SelectedTabProperty = BindableProperty.Create( nameof( SelectedTab ), typeof( object ), typeof( BindableTabbedPage ), null, BindingMode.TwoWay, propertyChanged: selectedTabChanged );

        /// <summary>
        /// True while ItemsSource is replaced, so the first page that TabbedPage selects on its own
        /// does not overwrite SelectedTab.
        /// </summary>
        private bool settingTabs;

        public IEnumerable Tabs
        {
            get => (IEnumerable)GetValue( TabsProperty );
            set => SetValue( TabsProperty, value );
        }

        public object SelectedTab
        {
            get => GetValue( SelectedTabProperty );
            set => SetValue( SelectedTabProperty, value );
        }

        public IViewModel ViewModel
        {
            get => BindingContext as IViewModel;
            set => BindingContext = value;
        }

        private static void tabsChanged( BindableObject bindable, object oldValue, object newValue )
        {
            BindableTabbedPage page = bindable as BindableTabbedPage;
            if( page == null ) return;

            page.settingTabs = true;
            page.ItemsSource = (IEnumerable)newValue;
            page.settingTabs = false;

            page.showSelectedTab();
        }

        private static void selectedTabChanged( BindableObject bindable, object oldValue, object newValue )
        {
            ( bindable as BindableTabbedPage )?.showSelectedTab();
        }

        /// <summary>
        /// A tab selected before its page exists is shown once the page is added.
        /// </summary>
        protected override void OnPagesChanged( NotifyCollectionChangedEventArgs e )
        {
            base.OnPagesChanged( e );

            showSelectedTab();
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            if( !settingTabs )
            {
                SelectedTab = CurrentPage?.BindingContext;
            }
        }

        private void showSelectedTab()
        {
            Page page = Children.FirstOrDefault( x => x.BindingContext == SelectedTab );
            if( page != null )
            {
                CurrentPage = page;
            }
        }
    }
}
