/*
 * Numeric field that first applies the shared checks. After those, an empty optional value is
 * accepted, and any other value must parse as a whole number within the model's bounds, where -1
 * disables the bound on that side.
 */
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Resources;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    public class IntField : StringField
    {
        public static string TYPE = "int";
        public override Keyboard Keyboard => Keyboard.Numeric;

        public IntField(Form parent) : base(parent)
        {}

        internal override async Task<bool> CheckValidity()
        {
            if(!await base.CheckValidity())
            {
                return false;
            }

            // The base check has already rejected a mandatory blank value, so an empty optional
            // value passes without being parsed.
            if(!Model.Mandatory && string.IsNullOrEmpty(Model.Value))
            {
                return true;
            }

            if(!int.TryParse(Model.Value, out int value))
            {
                await ShowInvalidError();
                return false;
            }

            // Bounds are inclusive; with MinValue 1 and MaxValue 10, the values 0 and 11 fail
            // while 1 and 10 pass.
            if(Model.MinValue != -1 && value < Model.MinValue)
            {
                await ShowInvalidError();
                return false;
            }

            if(Model.MaxValue != -1 && value > Model.MaxValue)
            {
                await ShowInvalidError();
                return false;
            }

            return true;
        }
    }
}
