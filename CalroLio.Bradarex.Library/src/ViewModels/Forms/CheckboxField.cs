/*
 * Shows a form field as a Xamarin.Forms Switch whose toggled state is two-way bound to IsChecked.
 * Each change of state is written into the model's Value as a string. Validation rejects a
 * mandatory field that is left switched off and shows the field's empty-field message in a popup.
 */
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Resources;
using CalroLio.Bradarex.Library.Views.Controls;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    public class CheckboxField : FormField<Switch>
    {
        public static string TYPE = "checkbox";

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Form reads Model.Value, not IsChecked, when it collects the values to submit, so
                // the model has to be updated on every change.
                isChecked = value;
                Model.Value = isChecked.ToBradarexString();
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        public CheckboxField(Form parent) : base(parent)
        {}

        protected override void AddBasicBindings()
        {
            // Registered before the base bindings; AddBinding ignores a property that is already
            // present, so the first registration for a property wins.
            AddBinding(Switch.IsToggledProperty, nameof(IsChecked), bindingMode: BindingMode.TwoWay);
            base.AddBasicBindings();
        }

        internal override async System.Threading.Tasks.Task<bool> CheckValidity()
        {
            // Replaces the base check entirely: an unchecked mandatory box counts as empty, and
            // the base MustMatch comparison is never applied to checkboxes.
            if (this.Model.Mandatory && !IsChecked)
            {
                await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs() { Message = ErrorWhenEmpty, Cancel = Strings.button_ok });
                return false;
            }
            return true;
        }
    }
}
