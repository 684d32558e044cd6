/*
 * Base for links: every link has display text.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public abstract class Link : Model
    {
        public string Text { get; set; }
    }
}
