namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// A link to a page of the Bradarex website, given by its page id.
    /// </summary>
    public class BradarexLink : Link
    {
        public int PageID { get; set; }
    }
}
