/*
 * Lays out a week of day views in a grid, with one equal-width column per weekday in the
 * calendar's weekday list. When the binding context becomes a week view model, the control binds
 * its Days to that model's Days. Each new Days value rebuilds the columns and children, placing
 * each day in the column of its weekday's position in that list, mirrored in descending order.
 */
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.ViewModels;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroLio.Bradarex.Library.Extensions;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class Week : Control
    {
        #region Properties

        public System.Collections.ObjectModel.ObservableCollection<ViewModels.Day> Days
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<ViewModels.Day>)GetValue( DaysProperty ); }
            set { SetValue( DaysProperty, value ); }
        }
        /// <summary>
        /// Only replacing the collection runs daysChanged; adding or removing items in the same
        /// collection leaves the grid as it is.
        /// </summary>
        BindableProperty DaysProperty =
            BindableProperty.Create( "Days", typeof( System.Collections.ObjectModel.ObservableCollection<ViewModels.Day> ), typeof( Week ), defaultValue: null,
                BindingMode.OneWay, propertyChanged: daysChanged );
        #endregion

        #region Contructores

        public Week()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            ViewModels.Week model = BindingContext as ViewModels.Week;

            if( model == null )
                return;

            // Any other binding context leaves the existing Days binding in place.
            SetBinding( DaysProperty, new Binding( "Days", BindingMode.OneWay, source: model ) );
        }
        #endregion

        #region Events

        static void daysChanged( BindableObject bindable, object oldValue, object newValue )
        {
            Week control = bindable as Week;

            if( control == null )
                return;

            // Columns are rebuilt on every change, so their count follows NumberOfWeekdaysWithTest
            // at that moment.
            control.main.ColumnDefinitions = new ColumnDefinitionCollection();

            for( int i = 0; i < Library.Models.Calendar.NumberOfWeekdaysWithTest; i++ )
            {
                control.main.ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Star } );
            }

            List<int> weekdays = Library.Models.Calendar.WeekdaysWithTest;

            // The views of the previous Days go first; a null Days leaves the grid empty.
            control.main.Children.Clear();
            if( control.Days == null )
                return;

            foreach( ViewModels.Day day in control.Days )
            {
                Day dayView = new Day();
                dayView.BindingContext = day;
                // With a null source, the binding reads Done from the BindingContext, which is the
                // day view model.
                dayView.SetBinding( Day.DoneProperty, new Binding( "Done", BindingMode.OneWay, source: null ) );

                int dayOfWeek = day.Model.Date.GetDayOfWeekNumber();
                // O indice deve seguir a ordem da semana sem o final de semana
                int index = weekdays.FindIndex( x => x == dayOfWeek );

                // Indica que a semana é decrescente
                if( BradarexApp.Me.AppSettings.CalendarOrderHasDaysDescending )
                {
                    // Como é decrescente deve-se verificar qual é a posição reversa no array
                    index = Library.Models.Calendar.NumberOfWeekdaysWithTest - index - 1;
                }

                // A weekday missing from the list gives index -1 and is skipped; in descending
                // order with 6 columns it becomes 6 - (-1) - 1 = 6, which is still out of range.
                if( index >= 0 && index < Library.Models.Calendar.NumberOfWeekdaysWithTest )
                {
                    control.main.Children.Add( dayView );
                    Grid.SetColumn( dayView, index );
                }
            }
        }

        #endregion
    }
}
