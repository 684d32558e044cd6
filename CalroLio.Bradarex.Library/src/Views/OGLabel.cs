/*
 * Subclasses Label without adding members, so it behaves exactly as Label.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    public class OGLabel : Label
    {
    }
}
