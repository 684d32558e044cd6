/*
 * Text shown in a loading popup, fixed at construction.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public class LoadingPopup : Model
    {
        public string Text { get; }

        public LoadingPopup(string text)
        {
            Text = text;
        }
    }
}
