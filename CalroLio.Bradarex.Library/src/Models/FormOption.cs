using System.Xml.Serialization;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// A choice of a list field: Text is shown, Value is sent.
    /// </summary>
    public class FormOption : Model
    {
        [XmlAttribute("text")]
        public string Text { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
