/*
 * Presents one screen of a tutorial popup: a title set by the owning list, an optional embedded
 * image, the content text, and a hint that depends on whether more screens follow.
 */
using CalroLio.Bradarex.Library.Resources;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public class Tutorial : ViewModel<Models.Tutorial>
    {
        #region Variables

        /// <summary>
        /// Starts as true. The owning list sets it to false only for its final screen.
        /// </summary>
        private bool isNotLastInList = true;
        private bool isCurrent;

        #endregion

        #region Properties

        public string Title { get; set; }

        public ImageSource Image
        {
            // Returns no image when the model has no resource path.
            get { return (Model.ImagePath != null ? ImageSource.FromResource(Model.ImagePath) : null); }
        }

        public string Content
        {
            get { return Model.Content; }
        }

        public bool IsCurrent
        {
            get
            {
                return isCurrent;
            }
            set
            {
                // Notifies on every assignment, even when the value does not change.
                isCurrent = value;
                NotifyPropertyChanged(nameof(IsCurrent));
            }
        }

        public bool IsNotLastInList
        {
            get
            {
                return isNotLastInList;
            }
            set
            {
                isNotLastInList = value;
                NotifyPropertyChanged(nameof(IsNotLastInList));
                // FinalText is derived from this flag, so it is notified too, which swaps the
                // swipe hint for the OK hint.
                NotifyPropertyChanged(nameof(FinalText));
            }
        }

        public string FinalText
        {
            get
            {
                if (IsNotLastInList)
                {
                    return Strings.tutorial_swipe_tutorials;
                }
                else
                {
                    return Strings.tutorial_click_ok;
                }
            }
        }

        #endregion
    }
}
