/*
 * Platform hook reporting whether animations are enabled on the device.
 */
namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface IAnimationsChecker
    {
        bool AreAnimationsEnabled { get; }
    }
}
