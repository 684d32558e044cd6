/*
 * Text field that only switches to the email keyboard and otherwise behaves as its base field.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    public class EmailField : StringField
    {
        public static string TYPE = "email";

        public override Keyboard Keyboard => Keyboard.Email;

        public EmailField(Form parent) : base(parent)
        {}
    }
}
