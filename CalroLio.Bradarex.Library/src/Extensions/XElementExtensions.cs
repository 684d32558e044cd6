using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using CalroLio.Bradarex.Library.Net;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class XElementExtensions
    {
        /// <summary>
        /// Throws when the attribute is missing; Response.Parse relies on that to recognise an
        /// error document.
        /// </summary>
        public static T GetAttributeValue<T>(this XElement element, string name)
        {
            return element.GetAttributeValue(name, convert<T>);
        }

        /// <summary>
        /// An optional attribute that is missing gives the default value of T.
        /// </summary>
        public static T GetAttributeValue<T>(this XElement element, string name, bool optional)
        {
            if (optional && element.Attribute(name) == null)
            {
                return default;
            }

            return element.GetAttributeValue<T>(name);
        }

        public static T GetAttributeValue<T>(this XElement element, string name, Func<string, T> convert)
        {
            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
            {
                throw new KeyNotFoundException($"The element '{element.Name}' has no attribute '{name}'.");
            }

            return convert(attribute.Value);
        }

        /// <summary>
        /// Dates come as Server.DATE_FORMAT, numbers in the invariant culture.
        /// </summary>
        private static T convert<T>(string value)
        {
            if (typeof(T) == typeof(DateTime))
            {
                return (T)(object)DateTime.ParseExact(value, Server.DATE_FORMAT, CultureInfo.InvariantCulture);
            }

            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
