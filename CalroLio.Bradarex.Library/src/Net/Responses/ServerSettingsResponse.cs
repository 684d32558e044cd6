/*
 * Reads the server settings reply: hasGroups comes from the root, and each level child becomes one
 * LevelDescription, in document order.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using System.Collections.Generic;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class ServerSettingsResponse : Response<ServerSettings>
	{
		protected override ServerSettings Parse(XElement xml)
		{
			var hasGroups = xml.GetAttributeValue(BradarexXml.HasGroups, StringExtensions.ToBradarexBool);
			var levels = new List<LevelDescription>();

			// Walks all the children and keeps only those named level; any other child is skipped
			// without an error.
			foreach (var el in xml.Elements())
			{
				if (el.Name == BradarexXml.Level)
				{
					levels.Add(new LevelDescription()
					{
						Number = el.GetAttributeValue<int>(BradarexXml.LevelID),
						ShortName = el.GetAttributeValue<string>(BradarexXml.LevelName_Short),
						MediumName = el.GetAttributeValue<string>(BradarexXml.LevelName_Medium),
						LongName = el.GetAttributeValue<string>(BradarexXml.LevelName_Long)
					});
				}
			}

			return new ServerSettings()
			{
				Levels = levels,
				HasGroups = hasGroups
			};
		}
	}
}
