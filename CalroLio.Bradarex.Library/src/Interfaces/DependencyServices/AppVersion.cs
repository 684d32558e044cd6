namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    /// <summary>
    /// The installed app's version. Name is dotted, like "2.1.0"; the server uses its first two
    /// parts.
    /// </summary>
    public class AppVersion
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }
}
