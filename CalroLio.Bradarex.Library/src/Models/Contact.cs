namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The contact page has no data of its own.
    /// </summary>
    public class Contact : Model
    {
    }
}
