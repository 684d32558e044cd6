/*
 * Collects a request's form fields by name and turns them into URL-encoded form content for
 * HttpClient. Every request starts with the action and the app title, and subclasses add their own
 * fields in their constructors. The optional append methods read the static DeviceInfo, which must
 * be set first, and must be awaited before AsFormUrlEncodedContent, since that call only takes the
 * fields present at that moment.
 */
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Net.Responses;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal abstract class Request
	{
		private const string DEVICE_ID = "deviceId";

		public static IDeviceInfo DeviceInfo { get; set; }

		private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		protected Request(string action)
		{
			this.Add(BradarexXml.Action, action);
			this.Add(BradarexXml.AppID, BradarexApp.Me.Title);
		}

		protected void Add(string name, string value)
		{
			// Assigns through the indexer, so adding a name twice keeps the last value instead of
			// throwing.
			this.fields[name] = value;
		}

		/// <summary>
		/// Identifies this phone: its Firebase installation id with the device model, maker and OS version.
		/// </summary>
		public async Task AppendFirebaseDeviceID()
		{
			this.Add(DEVICE_ID, await DeviceInfo.GetFirebaseDeviceID());
			this.Add(BradarexXml.DeviceModel, DeviceInfo.Model);
			this.Add(BradarexXml.DeviceOEM, DeviceInfo.OEM);
			this.Add(BradarexXml.DeviceOSVersion, DeviceInfo.OSVersion);
		}

		public HttpContent AsFormUrlEncodedContent()
		{
			return new FormUrlEncodedContent(this.fields);
		}
	}
}
