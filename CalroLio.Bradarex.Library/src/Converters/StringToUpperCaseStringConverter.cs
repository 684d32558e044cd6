/*
 * Upper-cases a string using the binding's culture rules; non-string or null values give null.
 * Converting back throws NotSupportedException, so one-way bindings only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Converters
{
    public class StringToUpperCaseStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as string)?.ToUpper(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
