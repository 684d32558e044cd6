/*
 * Request with action "serverSettings"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class ServerSettingsRequest : Request
	{
		public ServerSettingsRequest() : base("serverSettings")
		{
		}
	}
}
