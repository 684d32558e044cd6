/*
 * Gives a view a settable link to its view model.
 */
namespace CalroLio.Bradarex.Library.Interfaces
{
    public interface IView
    {
        IViewModel ViewModel { get; set; }
    }
}
