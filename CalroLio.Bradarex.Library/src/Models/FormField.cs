using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// One field of a <see cref="Form"/>; the XML shape is described in Form.cs.
    /// </summary>
    public class FormField : Model
    {
        [XmlAttribute("fieldId")]
        public int FieldID { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("mandatory")]
        public bool Mandatory { get; set; }

        /// <summary>
        /// Starts with the value the server gives and holds what the user enters.
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }

        [XmlAttribute("text")]
        public string Text { get; set; }

        [XmlAttribute("explanation")]
        public string Explanation { get; set; }

        [XmlAttribute("url")]
        public string Url { get; set; }

        [XmlAttribute("errorWhenEmpty")]
        public string ErrorWhenEmpty { get; set; }

        [XmlAttribute("errorWhenInvalid")]
        public string ErrorWhenInvalid { get; set; }

        /// <summary>
        /// The FieldID of the field whose value this one must equal; -1 for none.
        /// </summary>
        [XmlAttribute("mustMatch")]
        public int MustMatch { get; set; } = -1;

        [XmlAttribute("maxLength")]
        public int MaxLength { get; set; } = -1;

        [XmlAttribute("minValue")]
        public int MinValue { get; set; } = -1;

        [XmlAttribute("maxValue")]
        public int MaxValue { get; set; } = -1;

        [XmlElement("option")]
        public List<FormOption> Options { get; set; } = new List<FormOption>();
    }
}
