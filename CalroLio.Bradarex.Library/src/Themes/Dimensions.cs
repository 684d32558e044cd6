/*
 * Defines theme sizing values: a per-idiom double that reuses the device-based choice of OnIdiom,
 * and a four-sided margin with bindable sides that converts implicitly to a Xamarin.Forms
 * Thickness. A theme object can therefore be assigned wherever a double or a Thickness is
 * expected.
 */
using System;

using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Themes
{
    /// <summary>
    /// Adds no members; it fixes OnIdiom to double so one size can be set per phone, tablet and
    /// desktop.
    /// </summary>
    public class Double : OnIdiom<double>
    {
    }

    public class Margin : Base
    {
        public static readonly BindableProperty LeftProperty = BindableProperty.Create(
            "Left", typeof(double), typeof(Margin), default(double), BindingMode.OneWay);
        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }

        public static readonly BindableProperty TopProperty = BindableProperty.Create(
            "Top", typeof(double), typeof(Margin), default(double), BindingMode.OneWay);
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        public static readonly BindableProperty RightProperty = BindableProperty.Create(
            "Right", typeof(double), typeof(Margin), default(double), BindingMode.OneWay);
        public double Right
        {
            get { return (double)GetValue(RightProperty); }
            set { SetValue(RightProperty, value); }
        }

        public static readonly BindableProperty BottomProperty = BindableProperty.Create(
            "Bottom", typeof(double), typeof(Margin), default(double), BindingMode.OneWay);
        public double Bottom
        {
            get { return (double)GetValue(BottomProperty); }
            set { SetValue(BottomProperty, value); }
        }

        /// <summary>
        /// Passes the sides in Left, Top, Right, Bottom order to match the Thickness constructor.
        /// Unset sides are 0, so setting only Left = 8 gives Thickness(8, 0, 0, 0).
        /// </summary>
        public static implicit operator Thickness(Margin me) => new Thickness(me.Left, me.Top, me.Right, me.Bottom);
    }
}
