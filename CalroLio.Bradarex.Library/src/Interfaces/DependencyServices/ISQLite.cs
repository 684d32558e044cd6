/*
 * Platform hook giving the directory that holds the database file.
 */
namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface ISQLite
    {
        string DatabaseDirectory { get; }
    }
}
