/*
 * Turns a banner reply element into a Banner, Base64-decoding the url and img attributes while
 * keeping the imgRaw attribute exactly as it arrives.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class BannerResponse : Response<Banner>
	{
		protected override Banner Parse(XElement xml)
		{
			return new Banner
			{
				Url = xml.GetAttributeValue<string>(BradarexXml.Url).Base64Decode(),
				Image = xml.GetAttributeValue<string>(BradarexXml.Image).Base64Decode(),
				Content = xml.GetAttributeValue<string>(BradarexXml.ImageRaw)
			};
		}
	}
}
