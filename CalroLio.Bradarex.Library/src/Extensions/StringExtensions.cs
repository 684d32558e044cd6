/*
 * Converts between booleans and the server's "1"/"0" text, and decodes Base64 text as UTF-8.
 */
using System;
using System.Text;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The server writes booleans as "1" and "0".
        /// </summary>
        public static bool ToBradarexBool(string value)
        {
            // Besides "1", "true" in any letter case counts as true; null, "0" and anything else
            // give false.
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        public static string ToBradarexString(this bool value)
        {
            return value ? "1" : "0";
        }

        public static string Base64Decode(this string value)
        {
            // Text that is not valid Base64 makes Convert.FromBase64String throw a
            // FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }
    }
}
