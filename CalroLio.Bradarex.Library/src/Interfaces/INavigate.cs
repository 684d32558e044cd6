/*
 * Gives a type a settable Xamarin.Forms navigation stack to push pages on.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface INavigate
    {
        INavigation Navigation { get; set; }
    }
}
