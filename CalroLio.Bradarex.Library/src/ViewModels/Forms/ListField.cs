/*
 * Drives a Picker form field from a list of options. The model's options are copied into an
 * observable collection that feeds the picker, and each option's Text is shown. The picked index
 * is written back as the chosen option's value. Validation stops a mandatory field whose value is
 * still "0" by raising a popup event, and otherwise defers to the base checks.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Attributes;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Resources;
using CalroLio.Bradarex.Library.Utilities;
using CalroLio.Bradarex.Library.ViewModels.Converters;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    /// <summary>
    /// Registered under "list".
    /// </summary>
    [Forms(TYPE)]
    public class ListField : FormField<Picker>
    {
        public const string TYPE = "list";

        public ObservableCollection<FormOption> Options { get; } = new ObservableCollection<FormOption>();

        public Color TextColor => Color.Black;

    int selectedIndex;
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set {
                selectedIndex = value;
                // Indices outside the options, such as -1 when nothing is picked, clear
                // Model.Value to null; with three options, index 2 stores the third option's
                // value.
                Model.Value = selectedIndex >= 0 && selectedIndex < Options.Count ? Options[selectedIndex]?.Model.Value : null;
                NotifyPropertyChanged(nameof(SelectedIndex));
            }
        }

        public ListField(Form parent) : base(parent)
        {
        }

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();
            // Options is refilled from the current Model.Options only after the base handling has
            // run.
            await FillObservableCollection(Options, Model.Options);
        }

        override protected void AddBasicBindings()
        {
            AddBinding(Picker.ItemsSourceProperty, nameof(Options), BindingMode.OneWay);
            AddBinding(Picker.TitleProperty, nameof(Model.Name), BindingMode.OneWay);
            AddBinding(Picker.SelectedIndexProperty, nameof(SelectedIndex), BindingMode.TwoWay);
            AddBinding(Picker.TextColorProperty, nameof(TextColor), BindingMode.OneWay);
            base.AddBasicBindings();
        }

        protected override View CreateView()
        {
            Picker view = base.CreateView() as Picker;
            // Makes the picker show each option's Text rather than the option object itself.
            view.ItemDisplayBinding = new Binding(nameof(FormOption.Text));
            return view;
        }

        override internal async Task<bool> CheckValidity()
        {
            // Only the literal "0" counts as empty here; the popup's result is not consulted,
            // false is returned and the base checks are skipped.
            if (Model.Mandatory == true && Model.Value == "0")
            {
                await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs() {
                    Message = this.ErrorWhenEmpty,
                    Cancel = Strings.button_ok
                });
                return false;
            }
            return await base.CheckValidity();
        }
    }
}
