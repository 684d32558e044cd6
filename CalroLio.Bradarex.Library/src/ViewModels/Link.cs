/*
 * View model for one see-also link: it shows the model's text and offers a tap command that opens
 * either a Bradarex website page by its page ID or an external address through the app's server
 * object.
 */
using System.Threading.Tasks;

using CalroLio.Bradarex.Library.Commands;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// A see-also link of an answered question: a page of the Bradarex website or an external
    /// website.
    /// </summary>
    public class Link : ViewModel<Models.Link>
    {
        #region Properties
        public string Text
        {
            get
            {
                return Model.Text;
            }
        }
        #endregion

        #region Commands
        private RelayCommand tappedCommand;
        public RelayCommand TappedCommand
        {
            get
            {
                // Built on first read and then reused; its can-execute is !IsBusy, checked again
                // whenever this view model raises PropertyChanged.
                return tappedCommand ?? (tappedCommand = new AsyncRelayCommand(tapped, () => !IsBusy, this));
            }
        }
        #endregion

        #region Methodes
        private async Task tapped()
        {
            await Execute(_tapped);
        }

        private async Task _tapped()
        {
            // Any other kind of link does nothing when tapped.
            if (Model is Models.BradarexLink bradarexLink)
            {
                await BradarexApp.Me.Server.OpenBradarexWebsite(bradarexLink.PageID);
            }
            else if (Model is Models.ExternalLink externalLink)
            {
                await BradarexApp.Me.Server.OpenWebsite(externalLink.URL);
            }
        }
        #endregion
    }
}
