/*
 * Platform-supplied device details and Firebase identifiers that requests add to their form
 * fields.
 */
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface IDeviceInfo
    {
        string Platform { get; }

        AppVersion AppVersion { get; }

        string OEM { get; }

        string Model { get; }

        string OSVersion { get; }

        /// <summary>
        /// Awaited by Request.AppendFirebaseDeviceID; the token below is awaited by
        /// NotificationRequest.AppendFirebaseToken.
        /// </summary>
        Task<string> GetFirebaseDeviceID();

        Task<string> GetFirebaseToken();
    }
}
