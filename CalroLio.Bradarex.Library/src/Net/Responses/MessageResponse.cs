/*
 * Builds a Message from the reply root's id and extraValue attributes, read the same way as an
 * error's fields.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models.Messages;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class MessageResponse : Response<Message>
	{
		protected override Message Parse(XElement xml)
		{
			return new Message(
				xml.GetAttributeValue<string>(BradarexXml.ID),
				xml.GetAttributeValue<string>(BradarexXml.ExtraValue, true)
			);
		}
	}
}
