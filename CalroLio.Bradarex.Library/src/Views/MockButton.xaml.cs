/*
 * Defines a XAML-backed control with six bindable properties (text, text color, inner background
 * color, inner opacity, font attributes and a command), each exposed through a wrapper property
 * that reads and writes the bindable store with GetValue and SetValue. No property registers a
 * validation or change callback, so this class neither checks values nor reacts to changes itself.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views {
    [Xamarin.Forms.Xaml.XamlCompilationAttribute (Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MockButton : Control {
        /// <summary>
        /// Defaults to "-", so the control shows a dash until Text is set or bound.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty TextProperty = Xamarin.Forms.BindableProperty.Create("Text", typeof(System.String), typeof(MockButton), "-", Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        public static readonly Xamarin.Forms.BindableProperty TextColorProperty = Xamarin.Forms.BindableProperty.Create("TextColor", typeof(Xamarin.Forms.Color), typeof(MockButton), Xamarin.Forms.Color.Black, Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        /// <summary>
        /// Defaults to Black, the same as TextColor, so when neither is set the text and the inner
        /// background share one color.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty BackgroundColorInnerProperty = Xamarin.Forms.BindableProperty.Create("BackgroundColorInner", typeof(Xamarin.Forms.Color), typeof(MockButton), Xamarin.Forms.Color.Black, Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        /// <summary>
        /// Defaults to 1.0; with no validation callback, any double, including values outside 0 to
        /// 1, is stored as given.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty OpacityInnerProperty = Xamarin.Forms.BindableProperty.Create("OpacityInner", typeof(System.Double), typeof(MockButton), 1D, Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        public static readonly Xamarin.Forms.BindableProperty FontAttributesProperty = Xamarin.Forms.BindableProperty.Create("FontAttributes", typeof(Xamarin.Forms.FontAttributes), typeof(MockButton), Xamarin.Forms.FontAttributes.None, Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        /// <summary>
        /// Defaults to null, and this class attaches no CanExecute handling of its own.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty CommandProperty = Xamarin.Forms.BindableProperty.Create("Command", typeof(System.Windows.Input.ICommand), typeof(MockButton), default(System.Windows.Input.ICommand), Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        

        public string Text {
            get {
                return (string)GetValue(TextProperty);
            }
            set {
                SetValue(TextProperty, value);
            }
        }
        public Xamarin.Forms.Color TextColor {
            get {
                return (Xamarin.Forms.Color)GetValue(TextColorProperty);
            }
            set {
                SetValue(TextColorProperty, value);
            }
        }
        public Xamarin.Forms.Color BackgroundColorInner {
            get {
                return (Xamarin.Forms.Color)GetValue(BackgroundColorInnerProperty);
            }
            set {
                SetValue(BackgroundColorInnerProperty, value);
            }
        }
        public double OpacityInner {
            get {
                return (double)GetValue(OpacityInnerProperty);
            }
            set {
                SetValue(OpacityInnerProperty, value);
            }
        }
        public Xamarin.Forms.FontAttributes FontAttributes {
            get {
                return (Xamarin.Forms.FontAttributes)GetValue(FontAttributesProperty);
            }
            set {
                SetValue(FontAttributesProperty, value);
            }
        }
        public System.Windows.Input.ICommand Command {
            get {
                return (System.Windows.Input.ICommand)GetValue(CommandProperty);
            }
            set {
                SetValue(CommandProperty, value);
            }
        }
        
        public MockButton ()
        {
            // Builds the element tree from the compiled XAML; named elements in the markup are
            // only usable after this call.
            InitializeComponent ();
        }
    }
}
