/*
 * View models for an about page and a promotional banner. When About's model changes, it refills
 * ItemGroups from the model's groups, and each AboutItemGroup does the same for its Items. Each
 * AboutItem opens its URL when clicked. Banner derives an image address and a decoded inline image
 * from its model whenever the model changes, and a tap opens the banner's site and records an
 * analytics event.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{

    /// <summary>
    /// Viewmodel for about page
    /// </summary>
    public class About : ViewModel<Models.About>
    {
        #region API

        public string AppName => BradarexApp.Me.Title;

        /// <summary>
        /// Inserts the device's app version name into the localized about_version format string.
        /// </summary>
        public string AppVersion => string.Format(Resources.Strings.about_version, BradarexApp.Me.DeviceInfo.AppVersion.Name);

        /// <summary>
        /// Constructor
        /// </summary>
        public About()
        {

        }

        public ObservableCollection<AboutItemGroup> ItemGroups { get; } = new ObservableCollection<AboutItemGroup>();

        #endregion

        #region Overriden

        /// <summary>
        /// Fill collection with data from Model
        /// </summary>
        protected override async Task ModelChanged()
        {
            await base.ModelChanged();
            await this.FillObservableCollection(ItemGroups, Model.ItemGroups);
        }

        #endregion
    }

    /// <summary>
    /// ViewModel for ItemGroup AboutMenu
    /// </summary>
    public class AboutItemGroup : ViewModel<Models.AboutItemGroup>
    {
        #region API

        public string Title => Model.Title;

        public ObservableCollection<AboutItem> Items { get; } = new ObservableCollection<AboutItem>();

        #endregion

        #region Overriden

        /// <summary>
        /// Fill collection with data from Model
        /// </summary>
        protected override async Task ModelChanged()
        {
            await base.ModelChanged();
            await this.FillObservableCollection(Items, Model.Items);
        }

        #endregion
    }

    /// <summary>
    /// ViewModel for AboutItem
    /// </summary>
    public class AboutItem : ViewModel<Models.AboutItem>
    {
        #region API

        public Xamarin.Forms.ImageSource Image => Model.Image;

        #region ItemClickedCommand

        RelayCommand itemClickedCommand;
        /// <summary>
        /// The command is created on first access and then reused; it can run only while the view
        /// model is not busy.
        /// </summary>
        public RelayCommand ItemClickedCommand => itemClickedCommand ?? (itemClickedCommand = new AsyncRelayCommand(onClick, () => !IsBusy, this));

        #endregion

        #endregion

        async Task onClick()
        {
            // Items without a URL ignore clicks instead of opening a site.
            if (Model.URL != null)
                await Execute(() => BradarexApp.Me.Server.OpenWebsite(Model.URL), null);
        }
    }

    /// <summary>
    /// ViewModel for banner
    /// </summary>
    public class Banner : ViewModel<Models.Banner>
    {
        #region API

        /// <summary>
        /// Validity depends only on ImageUri, not on whether an inline Image could be decoded.
        /// </summary>
        public bool IsValidBanner => ImageUri != null;

        Xamarin.Forms.ImageSource image;
        public Xamarin.Forms.ImageSource Image { get => image; set => Set(ref image, value); }

        Uri imageUri;
        public Uri ImageUri
        {
            get => imageUri;
            set
            {
                imageUri = value;
                // Image and IsValidBanner are announced as well, since bindings on them follow
                // ImageUri. The change is raised on every assignment, even when the value is
                // unchanged.
                NotifyPropertyChanged(nameof(ImageUri), nameof(Image), nameof(IsValidBanner));
            }
        }

        #region TapCommand

        RelayCommand tapCommand;
        public RelayCommand TapCommand => tapCommand ?? (tapCommand = new AsyncRelayCommand(openWebsite, () => !IsBusy, this));

        #endregion

        #endregion

        #region Overriden

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();
            try
            {
                // A null or relative Model.Image makes the Uri constructor throw, which leaves
                // ImageUri null and the banner invalid.
                ImageUri = new Uri(Model.Image);
            }
            catch
            {
                ImageUri = null;
            }
            try
            {
                // Model.Content is expected to hold base64 image bytes; null or malformed text
                // lands in the catch and clears Image.
                var base64EncodedBytes = System.Convert.FromBase64String(Model.Content);

                var memoryStream = new System.IO.MemoryStream(base64EncodedBytes);
                // The image is built from a stream over the decoded bytes, not from ImageUri.
                Image = Xamarin.Forms.ImageSource.FromStream(() => memoryStream);
            }
            catch (Exception)
            {
                Image = null;
            }
        }

        #endregion

        private async Task openWebsite()
        {
            // The site is opened first; the analytics event follows and is recorded with the
            // banner's Url.
            await Execute(() => BradarexApp.Me.Server.OpenWebsite(Model.Url), null);
            try
            {
                // Analytics failures are swallowed so that a tracking error never fails the tap.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Tapped Banner", new System.Collections.Generic.Dictionary<string, string> { { "Site", Model.Url } });
            }
            catch
            {
            }
        }
    }
}
