/*
 * Binds an Entry to a form model's string value, with the model name as placeholder and IsPassword
 * and Keyboard left virtual for subclasses to change. Edits flow back through Value into the
 * model, and validation adds a maximum-length check after the base checks.
 */
using System;
using CalroLio.Bradarex.Library.Attributes;
using CalroLio.Bradarex.Library.ViewModels.Converters;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    [Forms(TYPE)]
    public class StringField : FormField<Entry>
    {
        public const string TYPE = "string";

        public virtual bool IsPassword => false;
        public virtual Keyboard Keyboard => Keyboard.Default;
        public string Placeholder => Model.Name;

        public Color TextColor => Color.Black;

        public string Value
        {
            get { return Model.Value; }
            set
            {
                Model.Value = value;
                NotifyPropertyChanged(nameof(Value));
            }
        }

        public StringField(Form parent) : base(parent)
        {
        }

        override internal async System.Threading.Tasks.Task<Boolean> CheckValidity()
        {
            if (!await base.CheckValidity())
            {
                return false;
            }
            // A MaxLength of -1 disables the limit and a null value passes; with MaxLength 5,
            // "abcdef" (length 6) shows the invalid error and fails.
            if (Model.MaxLength != -1 && Value != null && Value.Length > Model.MaxLength)
            {
                await ShowInvalidError();
                return false;
            }
            return true;
        }

        override protected void AddBasicBindings()
        {
            AddBinding(Entry.PlaceholderProperty, nameof(Placeholder), BindingMode.OneWay);
            AddBinding(Entry.IsPasswordProperty, nameof(IsPassword), BindingMode.OneWay);
            AddBinding(InputView.KeyboardProperty, nameof(Keyboard), BindingMode.OneWay);
            // TwoWay so typed text reaches Model.Value through the Value setter.
            AddBinding(Entry.TextProperty, nameof(Value), BindingMode.TwoWay);
            AddBinding(Entry.TextColorProperty, nameof(TextColor), BindingMode.OneWay);
            base.AddBasicBindings();
        }
    }
}
