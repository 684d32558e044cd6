namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// An advertisement: Url is opened on a tap, Image is the image address and Content the
    /// image data in base64.
    /// </summary>
    public class Banner : Model
    {
        public string Url { get; set; }

        public string Image { get; set; }

        public string Content { get; set; }
    }
}
