/*
 * A link whose target is a full website address, opened as given.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public class ExternalLink : Link
    {
        public string URL { get; set; }
    }
}
