/*
 * Drives the result screen of a graded test: it computes the score percentage and offers three
 * actions, which are sharing the score, opening the explanations and opening the score-progression
 * website. Each action is an async command disabled while busy, whose work runs through Execute.
 * An analytics event is tracked after each action inside an empty catch, so a tracking failure
 * never reaches the user.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Extensions;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Models = CalroLio.Bradarex.Library.Models;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public class Result : ViewModel<Models.Test>
    {
        #region Variables

        private RelayCommand shareCommand;
        private RelayCommand viewExplanationCommand;
        private RelayCommand viewScoreProgressionCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Computed as 100 / total × correct, then rounded: 7 of 10 gives 70, and 2 of 3 gives
        /// 66.67 → 67. Math.Round rounds halves to even, so 1 of 8 (12.5) gives 12.
        /// </summary>
        public int FinalPercentage => (int)Math.Round(100 / (double)this.Model.Questions.Count * this.Model.CorrectCount);

        #endregion

        #region Commands

        public RelayCommand ShareCommand
        {
            get { return shareCommand ?? (shareCommand = new AsyncRelayCommand(share, () => !IsBusy, this)); }
        }

        public RelayCommand ViewExplanationCommand
        {
            get { return viewExplanationCommand ?? (viewExplanationCommand = new AsyncRelayCommand(viewExplanation, () => !IsBusy, this)); }
        }

        public RelayCommand ViewScoreProgressionCommand
        {
            get { return viewScoreProgressionCommand ?? (viewScoreProgressionCommand = new AsyncRelayCommand(viewScoreProgression, () => !IsBusy, this)); }
        }

        #endregion

        #region Overrides

        protected override bool HasBanner
        {
            get { return true; }
        }

        #endregion


        #region Methods

        private async Task viewExplanation()
        {
            await Execute(this._viewExplanation, null);
        }

        /// <summary>
        /// The explanation is shown first, and only then is the page bound to this view model
        /// removed.
        /// </summary>
        private async Task _viewExplanation()
        {
            await BradarexApp.Me.ShowExplanation(Model);

            Navigation.RemovePageWithBindingContext(this);
            try
            {
                Analytics.TrackEvent("View Explanation");
            }
            catch { }
        }

        private async Task share()
        {
            await Execute(this._share, null);
        }

        private async Task _share()
        {
            // Picks the singular word for exactly one correct answer, e.g. 1 → share_text_1 and 0
            // or 5 → share_text_n.
            string questionWord = (Model.CorrectCount == 1 ? Resources.Strings.share_text_1 : Resources.Strings.share_text_n);

            // The link is host, share page path and score joined with no separator, so a score of
            // 7 ends the URI with "7".
            ShareTextRequest request = new ShareTextRequest
            {
                Title = Resources.Strings.share_title,
                Text = string.Format(Resources.Strings.share_text, Model.CorrectCount, questionWord, BradarexApp.Me.Title),
                Uri = string.Format("{0}{1}{2}", BradarexApp.Me.Server.Host, Net.Server.WebsitePages.Share, Model.CorrectCount)
            };

            await Share.RequestAsync(request);

            try
            {
                Analytics.TrackEvent("Share", new Dictionary<string, string> { { "Score", Model.CorrectCount.ToString() } });
            }
            catch { }
        }

        private async Task viewScoreProgression()
        {
            // The test's date goes to the website with the score page, so progression is shown
            // relative to that test.
            await Execute(() => BradarexApp.Me.Server.OpenBradarexWebsite(Net.Server.WebsitePages.Score, Model.Date), null);

            try
            {
                Analytics.TrackEvent("View Score Progression");
            }
            catch { }
        }

        #endregion
    }
}
