/*
 * Platform hook to set and read the culture the app uses.
 */
using System.Globalization;

namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface ILocalize
    {
        void SetLocale(CultureInfo cultureInfo);

        CultureInfo GetCurrentCultureInfo();
    }
}
