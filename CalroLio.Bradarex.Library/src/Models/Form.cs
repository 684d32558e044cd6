// The server sends a form as this XML (read with XmlSerializer by FormResponse):
//
// <form title="Register" message="Fill in your details." buttonText="Register">
//   <field fieldId="1" type="string" name="Nickname" mandatory="1" maxLength="20"
//          errorWhenEmpty="Fill in a nickname." errorWhenInvalid="The nickname is too long." />
//   <field fieldId="2" type="password" name="Password" mandatory="1" errorWhenEmpty="..." />
//   <field fieldId="3" type="password" name="Repeat password" mandatory="1" mustMatch="2"
//          errorWhenEmpty="..." errorWhenInvalid="The passwords differ." />
//   <field fieldId="4" type="int" name="Age" mandatory="0" minValue="6" maxValue="120" errorWhenInvalid="..." />
//   <field fieldId="5" type="list" name="Level" mandatory="1" value="0" errorWhenEmpty="...">
//     <option text="Choose a level" value="0" />
//     <option text="Beginner" value="1" />
//   </field>
//   <field fieldId="6" type="checkbox" name="Terms" mandatory="1" text="I accept the terms."
//          url="https://..." explanation="..." errorWhenEmpty="..." />
// </form>
//
// Field attributes: fieldId, type (string, email, int, password, textarea, checkbox, list), name,
// mandatory (1/0 or true/false), value (initial value), text, explanation, url, errorWhenEmpty,
// errorWhenInvalid, and mustMatch, maxLength, minValue, maxValue (absent means -1: none).
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalroLio.Bradarex.Library.Models
{
    [XmlRoot("form")]
    public class Form : Model
    {
        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("message")]
        public string Message { get; set; }

        [XmlAttribute("buttonText")]
        public string ButtonText { get; set; }

        [XmlElement("field")]
        public List<FormField> Fields { get; set; } = new List<FormField>();

        /// <summary>
        /// Not part of the XML: set to the type that was requested.
        /// </summary>
        [XmlIgnore]
        public FormType Type { get; set; }
    }
}
