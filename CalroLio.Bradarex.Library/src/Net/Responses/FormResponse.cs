/*
 * Hands the whole reply element, as XML text, to the generic deserializer to produce a Form.
 */
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.Models;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class FormResponse : Response<Form>
	{
		protected override Form Parse(XElement xml)
		{
			return Serialization.Deserialize<Form>(xml.ToString());
		}
	}
}
