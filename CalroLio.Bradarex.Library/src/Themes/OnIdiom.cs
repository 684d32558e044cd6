/*
 * Stores one value of any type for each of phone, tablet and desktop as bindable properties, and
 * picks one each time it is read, based on the current Device.Idiom. The implicit conversion lets
 * an instance stand in wherever a T is expected.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Themes
{
    public class OnIdiom<T> : Base
    {
        public static readonly BindableProperty PhoneProperty = BindableProperty.Create(
            "Phone", typeof(T), typeof(OnIdiom<T>), default(T), BindingMode.OneWay);
        public T Phone
        {
            get { return (T)GetValue(PhoneProperty); }
            set { SetValue(PhoneProperty, value); }
        }

        public static readonly BindableProperty TabletProperty = BindableProperty.Create(
            "Tablet", typeof(T), typeof(OnIdiom<T>), default(T), BindingMode.OneWay);
        public T Tablet
        {
            get { return (T)GetValue(TabletProperty); }
            set { SetValue(TabletProperty, value); }
        }

        public static readonly BindableProperty DesktopProperty = BindableProperty.Create(
            "Desktop", typeof(T), typeof(OnIdiom<T>), default(T), BindingMode.OneWay);
        public T Desktop
        {
            get { return (T)GetValue(DesktopProperty); }
            set { SetValue(DesktopProperty, value); }
        }

        public static implicit operator T(OnIdiom<T> me) => me.Value;

        public T Value
		{
			get
			{
				// Only Tablet and Desktop get their own values. Every other idiom, including
				// phone, TV, watch or unknown, falls back to Phone, and an unset property yields
				// default(T).
				switch (Device.Idiom)
				{
					case TargetIdiom.Tablet: return Tablet;
					case TargetIdiom.Desktop: return Desktop;
					default: return Phone;
				}
			}
		}
    }
}
