// Stands in for the Android half of Xamarin.Forms (Xamarin.Forms.Platform.Android): the Forms activity and the renderer bases.
using System;
using Xamarin.Forms;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;
        bool started;
        bool paused;

        protected FormsAppCompatActivity()
        {
        }

        /// <summary>
        /// The Forms application this activity shows.
        /// </summary>
        internal Application LoadedApplication => application;

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application));
            }
            // Only records the application; the library's method also builds the renderers for the
            // application's MainPage and shows them.
            Application.SetCurrentApplication(application);
            this.application = application;
        }

        internal override void PerformResume()
        {
            if (!started)
            {
                started = true;
                application?.SendStart();
            }
            else if (paused)
            {
                paused = false;
                application?.SendResume();
            }
        }

        internal override void PerformPause()
        {
            paused = true;
            application?.SendSleep();
        }

        /// <summary>
        /// The shown page handles back first (a navigation page goes back, an open menu closes); otherwise
        /// the activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (application?.MainPage != null && application.MainPage.SendBackButtonPressed())
            {
                return;
            }
            base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; private set; }

        public TElement NewElement { get; private set; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : IVisualElementRenderer where TElement : VisualElement
    {
        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        /// <summary>
        /// The native view that shows the element, if any.
        /// </summary>
        internal virtual global::Android.Views.View NativeView => null;

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        public void SetElement(TElement element)
        {
            TElement oldElement = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            SetElement((TElement)element);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        /// <summary>
        /// The context the native views are created in.
        /// </summary>
        internal readonly global::Android.Content.Context context;

        protected ViewRenderer(global::Android.Content.Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Leaves context null here; the library's obsolete constructor falls back to
        /// Forms.Context.
        /// </summary>
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ViewRenderer(Context) instead.")]
        protected ViewRenderer()
        {
        }

        public TNativeView Control { get; private set; }

        internal override global::Android.Views.View NativeView => Control;

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// Only creates the native button; the library's renderer also copies the element's text,
        /// colors and click handling onto it and keeps them updated.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(new global::Android.Widget.Button(context));
            }
            base.OnElementChanged(e);
        }
    }

    public abstract class EntryRendererBase<TControl> : ViewRenderer<Entry, TControl> where TControl : global::Android.Views.View
    {
        protected EntryRendererBase(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class EntryRenderer : EntryRendererBase<FormsEditText>
    {
        public EntryRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// Only creates the native edit text; the library's renderer also copies the entry's text,
        /// placeholder and keyboard settings and passes edits back to the element.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            if (e.NewElement != null && Control == null)
            {
                SetNativeControl(new FormsEditText(context));
            }
            base.OnElementChanged(e);
        }
    }

    public class FormsEditTextBase : global::Android.Widget.EditText
    {
        public FormsEditTextBase(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class FormsEditText : FormsEditTextBase
    {
        public FormsEditText(global::Android.Content.Context context) : base(context)
        {
        }
    }
}
