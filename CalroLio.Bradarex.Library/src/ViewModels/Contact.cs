/*
 * Supplies the contact page with intro texts built from the app title, and a command that opens
 * the contact page of the website.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Resources;
using System;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// ViewModel for <see cref="Pages.ContactPage"/>.
    /// </summary>
    class Contact : ViewModel<Models.Contact>
    {
        private RelayCommand websiteCommand;
        public RelayCommand WebsiteCommand
        {
            get
            {
                // Created once and reused. The command is disabled while the view model is busy.
                websiteCommand = websiteCommand ?? new AsyncRelayCommand(goToWebsiteForm, () => !IsBusy, this);
                return websiteCommand;
            }
        }

        public string IntroText
        {
            // The app title is the only format argument, so both texts follow the app's displayed
            // title.
            get => String.Format(Strings.contact_intro, BradarexApp.Me.Title);
        }

        public string WebsiteIntroText
        {
            get => String.Format(Strings.contact_website_explanation, BradarexApp.Me.Title);
        }

        /// <summary>
        /// Execute command to open the web form.
        /// </summary>
        private async Task goToWebsiteForm()
        {
            // Passes null for onException, so no handler of its own is given for a failing website
            // open.
            await Execute(
                method: () => BradarexApp.Me.Server.OpenBradarexWebsite(Net.Server.WebsitePages.Contact),
                onException: null);
        }
    }
}
