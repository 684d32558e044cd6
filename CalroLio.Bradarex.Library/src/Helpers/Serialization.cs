using System.IO;
using System.Xml.Serialization;

namespace CalroLio.Bradarex.Library.Helpers
{
    /// <summary>
    /// XML (de)serialization with XmlSerializer: used for the stored user and for the forms the
    /// server sends.
    /// </summary>
    public static class Serialization
    {
        public static T Deserialize<T>(string xml)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static string SerializeToString(object value)
        {
            var serializer = new XmlSerializer(value.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
