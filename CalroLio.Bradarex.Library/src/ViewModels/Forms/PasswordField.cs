/*
 * A string field whose entry masks its text, otherwise behaving as the plain string field.
 */
using CalroLio.Bradarex.Library.Attributes;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    [Forms(TYPE)]
    public class PasswordField : StringField
    {
        public const string TYPE = "password";

        public override bool IsPassword => true;

        public PasswordField(Form parent) : base(parent)
        {
        }
    }
}
