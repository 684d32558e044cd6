/*
 * Base view model for a single form field, plus a generic layer that supplies the control type.
 * The static factory scans this assembly for concrete subclasses, matches each one's static TYPE
 * string against the model's type, and constructs the match with the parent form. Subclasses
 * register bindings from control properties to view-model property names in AddBasicBindings,
 * which runs during the base constructor. GetDataTemplate later creates the control, applies those
 * stored bindings and wraps the control in the shared field view. CheckValidity, which Form calls
 * before submitting, shows an error popup and returns false for the first rule the value breaks.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Resources;
using CalroLio.Bradarex.Library.Views.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using View = Xamarin.Forms.View;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    public abstract class FormField : ViewModel<Models.FormField>
    {
        public string Name => Model.Name;
        public string Title
        {
            get
            {
                // A mandatory field's title gets an asterisk appended; for example, the name
                // "Email" becomes "Email*".
                string mandatory = Model.Mandatory ? "*" : string.Empty;
                return this.Model.Name + mandatory;
            }
        }
        public string ErrorWhenInvalid
        {
            get
            {
                // Throws instead of returning a blank message; in the code shown it is only read
                // once validation has failed, so a form with missing messages still loads.
                if (string.IsNullOrWhiteSpace(Model.ErrorWhenInvalid))
                {
                    throw new BradarexException(string.Format("No error message was set for the invalid state on form '{0}', field {1} ({2}).", parent.Title, Model.FieldID, Model.Name));
                }

                return Model.ErrorWhenInvalid;
            }
        }
        public string ErrorWhenEmpty
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Model.ErrorWhenEmpty))
                {
                    throw new BradarexException(string.Format("No error message was set for the empty state on form '{0}', field {1} ({2}).", parent.Title, Model.FieldID, Model.Name));
                }

                return Model.ErrorWhenEmpty;
            }
        }
        public string Explanation => Model.Explanation;
        public bool HasExplanation => !string.IsNullOrWhiteSpace(Explanation);
        public string Text => Model.Text;
        public bool HasText => !string.IsNullOrWhiteSpace(Model.Text);
        /// <summary>
        /// Decides which fields Form includes in the submitted values; whitespace counts as no
        /// value.
        /// </summary>
        public bool HasValue => !string.IsNullOrWhiteSpace(Model.Value);
        public bool HasUrl => !string.IsNullOrWhiteSpace(Model.Url);

        private RelayCommand tappedCOmmand;
        /// <summary>
        /// Tapping only runs when the model has a URL and the field is not busy.
        /// </summary>
        public RelayCommand TappedCommand => tappedCOmmand ?? (tappedCOmmand = new AsyncRelayCommand(openWebsite, () => HasUrl && !IsBusy, this));

        private PopupEventArgs invalidEventArgs;
        /// <summary>
        /// Built once and cached, so later changes to the model's error text are not picked up;
        /// unlike ErrorWhenInvalid, a missing message does not throw here.
        /// </summary>
        public PopupEventArgs InvalidEventArgs => invalidEventArgs ?? (invalidEventArgs = new PopupEventArgs() { Message = Model.ErrorWhenInvalid, Cancel = Strings.button_ok });

        private PopupEventArgs emptyEventArgs;
        public PopupEventArgs EmptyEventArgs => emptyEventArgs ?? (emptyEventArgs = new PopupEventArgs() { Message = Model.ErrorWhenEmpty, Cancel = Strings.button_ok });

        protected abstract View CreateView();
        protected abstract void AddBasicBindings();

        /// <summary>
        /// Keyed by control property; filled during construction and applied again to every control
        /// that the data template creates.
        /// </summary>
        private Dictionary<BindableProperty, Binding> bindings = new Dictionary<BindableProperty, Binding>();
        private Form parent;

        public FormField(Form parent)
        {
            this.parent = parent;
            // This virtual call runs before the subclass constructor body, so overrides must not
            // depend on state that the subclass sets there.
            addBasicBindings();
        }

        public static async Task<FormField> CreateViewModel(CalroLio.Bradarex.Library.Models.FormField model, Form parent)
        {
            Type formFieldType = typeof(FormField);
            // Only non-abstract subclasses defined in the same assembly as FormField are
            // considered; subclasses defined elsewhere are never found.
            TypeInfo[] formFieldTypes = formFieldType.GetTypeInfo().Assembly.DefinedTypes.Where(t => !t.IsAbstract && t.IsSubclassOf(formFieldType)).ToArray();

            foreach (TypeInfo tInfo in formFieldTypes)
            {
                // GetDeclaredField only sees fields declared on that class itself, so each
                // concrete subclass needs its own TYPE even when it derives from another field
                // class, as IntField does.
                FieldInfo field = tInfo.GetDeclaredField("TYPE");
                if (field == null)
                {
                    throw new BradarexException($"FormField '{tInfo.Name}' needs to set its type.");
                }

                // Reads the static value; the comparison with model.Type is exact and
                // case-sensitive.
                string developerFormType = field.GetValue(null).ToString();

                if (developerFormType == model.Type)
                {
                    // The first declared constructor with exactly one parameter is invoked with
                    // the parent form.
                    ConstructorInfo constructor = tInfo.DeclaredConstructors.FirstOrDefault(c => c.GetParameters().Length == 1);

                    if (constructor == null)
                    {
                        throw new BradarexException($"The constructor with the parameter 'Models.FormField model' is missing for view model '{developerFormType}'.");
                    }

                    FormField viewModel = constructor.Invoke(new object[] { parent }) as FormField;
                    // SetModel is awaited before returning, so the caller receives a field whose
                    // model is already set.
                    await viewModel.SetModel(model);
                    return viewModel;
                }
            }

            // Reached when no subclass's TYPE equals the model type.
            throw new BradarexException($"FormField with type '{model.Type}' is not implemented.");
        }

        public DataTemplate GetDataTemplate(FormField viewModel)
        {
            // Each use of the template creates a new control and applies every stored binding; the
            // wrapping view gets the viewModel argument as its BindingContext.
            return new DataTemplate(() =>
            {
                View view = CreateView();

                foreach (BindableProperty property in bindings.Keys)
                {
                    view.SetBinding(property, bindings[property]);
                }

                var template = new Views.Forms.FormField() { BindingContext = viewModel };
                template.SetControl(view, viewModel.HasText);
                return template;
            });
        }

        protected void AddBinding(BindableProperty property, Binding binding)
        {
            // Later registrations for the same property are silently ignored, which is why
            // CheckboxField registers its binding before calling the base.
            if (bindings.ContainsKey(property)) return;

            bindings.Add(property, binding);
        }

        /// <summary>
        /// Defaults to a one-way binding from the view model to the control.
        /// </summary>
        protected void AddBinding(BindableProperty property, string propertyName, BindingMode bindingMode = BindingMode.OneWay)
        {
            AddBinding(property, new Binding(propertyName, bindingMode));
        }

        private void addBasicBindings()
        {
            AddBasicBindings();
        }

        internal virtual async Task<bool> CheckValidity()
        {
            // A whitespace-only value counts as empty for a mandatory field.
            if (this.Model.Mandatory && string.IsNullOrWhiteSpace(this.Model.Value))
            {
                await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs() { Message = ErrorWhenEmpty, Cancel = Strings.button_ok });
                return false;
            }

            // A MustMatch of -1 means there is no partner field; for example, a field with
            // MustMatch 3 fails unless its value equals exactly the value of field ID 3.
            if (Model.MustMatch != -1)
            {
                FormField field = this.parent.Fields.FirstOrDefault(x => x.Model.FieldID == Model.MustMatch);

                if(field == null)
                {
                    // A partner ID that no field on the parent form has is treated as an error in
                    // the form definition and throws instead of failing validation.
                    throw new BradarexException(string.Format("Field {0} this field ({1} - {2}) must match does not exist on the form {3}.", Model.MustMatch, Model.FieldID, Model.Name, this.parent.Title));
                }

                if(Model.Value != field.Model.Value)
                {
                    await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs() { Message = ErrorWhenInvalid, Cancel = Strings.button_ok });
                    return false;
                }
            }

            return true;
        }

        private async Task openWebsite()
        {
            await Execute(() => BradarexApp.Me.Server.OpenWebsite(Model.Url));
        }

        /// <summary>
        /// Helpers for subclasses that reuse the cached popup arguments.
        /// </summary>
        protected async Task ShowInvalidError()
        {
            await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, InvalidEventArgs);
        }

        protected async Task ShowEmptyError()
        {
            await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, EmptyEventArgs);
        }
    }

    public abstract class FormField<TView> : FormField where TView : View, new()
    {
        /// <summary>
        /// Always white, and bound to the control's background by the base bindings below.
        /// </summary>
        public Color BackgroundColor => Color.White;

        public FormField(Form parent) : base(parent)
        {}

        protected override View CreateView()
        {
            return new TView();
        }

        protected override void AddBasicBindings()
        {
            // BackgroundColorProperty is declared on VisualElement, so this binding applies to any
            // TView.
            AddBinding(Entry.BackgroundColorProperty, nameof(BackgroundColor));
        }
    }
}
