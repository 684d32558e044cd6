namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Page ids of the Bradarex website that the app opens.
    /// </summary>
    public static class BradarexWebsiteForm
    {
        public const int ForgotPassword = 10;
        public const int Groups = 13;
        public const int Score = 69;
    }
}
