/*
 * Binds a multi-line Editor to a form model's string value, giving it a height taken from the app
 * resource "editorHeight" and a top-aligned expanding layout; edits flow back into the model
 * through Value.
 */
using CalroLio.Bradarex.Library.Attributes;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    [Forms(TYPE)]
    public class TextAreaField : FormField<Editor>
    {
        public const string TYPE = "textarea";

        public LayoutOptions VerticalOptions => LayoutOptions.StartAndExpand;
        /// <summary>
        /// Read from the app resources each time the getter runs, not cached.
        /// </summary>
        public double Height => BradarexApp.Me.GetResource<double>("editorHeight");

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

        public TextAreaField(Form parent) : base(parent)
        {
        }

        override protected void AddBasicBindings()
        {
            AddBinding(VisualElement.HeightRequestProperty, nameof(Height), BindingMode.TwoWay);
            AddBinding(View.VerticalOptionsProperty, nameof(VerticalOptions), BindingMode.TwoWay);
            // TwoWay so edits in the editor reach Model.Value.
            AddBinding(Editor.TextProperty, nameof(Value), BindingMode.TwoWay);
            AddBinding(Editor.TextColorProperty, nameof(TextColor), BindingMode.OneWay);
            base.AddBasicBindings();
        }
    }
}
