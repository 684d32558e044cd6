namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Page ids of the website's settings pages.
    /// </summary>
    public static class WebSettingId
    {
        /// <summary>
        /// The score page, which charts the user's scores; opened with a test's date.
        /// </summary>
        public const int Chart = 69;
    }
}
