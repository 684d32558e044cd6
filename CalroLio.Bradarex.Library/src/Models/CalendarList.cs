namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The calendar page's model; its view model builds one calendar per level.
    /// </summary>
    public class CalendarList : Model
    {
    }
}
