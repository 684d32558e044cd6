using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Models
{
    public class AboutItem : Model
    {
        public ImageSource Image { get; }

        /// <summary>
        /// Opened on a tap; null for an item that is not a link.
        /// </summary>
        public string URL { get; }

        public AboutItem(ImageSource source, string url)
        {
            Image = source;
            URL = url;
        }
    }
}
