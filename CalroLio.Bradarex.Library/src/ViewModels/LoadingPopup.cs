/*
 * Exposes a popup model's text to the view and closes the app's popup on request.
 */
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    class LoadingPopup : ViewModel<Models.LoadingPopup>
    {
        public string Text
        {
            get => Model.Text;
        }

        public async Task Close()
        {
            await BradarexApp.Me.ClosePopup();
        }
    }
}
