namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// A platform culture name like "fr-CA", split into its parts.
    /// </summary>
    public class PlatformCulture
    {
        /// <summary>
        /// The part before the first '-', e.g. "fr".
        /// </summary>
        public string LanguageCode { get; }

        public PlatformCulture(string platformCultureString)
        {
            LanguageCode = platformCultureString.Split('-')[0];
        }
    }
}
