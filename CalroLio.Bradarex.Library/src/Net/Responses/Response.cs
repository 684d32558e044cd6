/*
 * Base class for every reply parser. The static Parse creates the concrete response, parses the
 * XML text and lets the subclass fill Model, or records an Error from the root instead, leaving
 * Model null. Malformed XML throws out of Parse before the try block, and Server.Execute turns
 * that into an unknown error.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Models.Messages;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal abstract class Response<TModel>
		where TModel : Model, new()
	{
		public TModel Model { get; private set; }

		public Error Error { get; internal set; }
		public bool HasError => this.Error != null;

		protected abstract TModel Parse(XElement xml);

		internal static TResponse Parse<TResponse>(string xml)
			where TResponse : Response<TModel>, new()
		{
			var response = new TResponse();
			var document = XDocument.Parse(xml);

			try
			{
				// A message or a grading has no attribute that an error lacks, so the root's name marks an error.
				if (document.Root.Name == BradarexXml.Error)
				{
					// Thrown only to reach the catch below, which builds the Error from this same
					// root.
					throw new System.FormatException();
				}

				response.Model = response.Parse(document.Root);
			}
			catch
			{
				response.Error = new Error(
					document.Root.GetAttributeValue<string>(BradarexXml.ID),
					document.Root.GetAttributeValue<string>(BradarexXml.ExtraValue, true)
				);
			}

			return response;
		}
	}
}
