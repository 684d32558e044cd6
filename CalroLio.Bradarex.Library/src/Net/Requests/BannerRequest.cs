/*
 * Request for the banner; it adds no fields beyond the action and app title.
 */
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class BannerRequest : Request
	{
		public BannerRequest() : base(BradarexXml.Banner)
		{
		}
	}
}
