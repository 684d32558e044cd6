/*
 * Renders the shared HybridWebView on Android as a native WebView with JavaScript turned on,
 * loading the element's Html string as base64 data. Page scripts reach C# through a JSBridge
 * object registered under the name JSBridge, which forwards strings to the element's InvokeAction.
 * C# reaches the page through CSharpToJavascript. After each page load, and whenever the element's
 * binding context or size changes, JavaScriptWebViewClient reads document.body.scrollHeight and
 * writes it to the element's HeightRequest so the view grows to fit its content.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.InputMethods;
using Android.Webkit;
using Java.Interop;
using Microsoft.AppCenter.Analytics;
using CalroLio.Bradarex.Library.Droid.Extensions;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using HybridWebView = CalroLio.Bradarex.Library.Views.HybridWebView;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CalroLio.Bradarex.Library.Views.HybridWebView), typeof(CalroLio.Bradarex.Library.Droid.Renderer.HybridWebViewRenderer))]
namespace CalroLio.Bradarex.Library.Droid.Renderer
{
    /// <summary>
    /// Also implements IHybridWebView and hands itself to the element as Functions, so shared code
    /// can run scripts and hide the keyboard.
    /// </summary>
    public class HybridWebViewRenderer : ViewRenderer<HybridWebView, global::Android.Webkit.WebView>, IHybridWebView
    {
        private readonly Context context;
        /// <summary>
        /// Kept so the binding-context and size handlers can ask the same client to measure the
        /// page height again.
        /// </summary>
        private JavaScriptWebViewClient webViewClient;

        public HybridWebViewRenderer(IntPtr handle, JniHandleOwnership transfer)
        {
            // Only logs an analytics event when the runtime builds the renderer from a Java
            // handle.
            Analytics.TrackEvent("HybridWebViewRenderer: Missing constructor called.");
        }

        public HybridWebViewRenderer(Context context, IAttributeSet attributeSet, int defStyle)
            : this(context)
        {
            Analytics.TrackEvent("HybridWebViewRenderer: Magic constructor called.");
        }

        public HybridWebViewRenderer(Context context) : base(context)
        {
            this.context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
        {
            base.OnElementChanged(e);

            // The native WebView is created only on the first element change; later element swaps
            // reuse it.
            if (Control == null)
            {
                var webView = new global::Android.Webkit.WebView(context);
                webView.Settings.JavaScriptEnabled = true;
                webViewClient = new JavaScriptWebViewClient(this);
                webView.SetWebViewClient(webViewClient);
                SetNativeControl(webView);
                // Scrolling is turned off because the view is sized to the full height of its
                // content instead.
                webView.SetScrollContainer(false);
                webView.HorizontalScrollBarEnabled = false;
                webView.VerticalScrollBarEnabled = false;
            }
            // Detaching removes the bridge and the event handlers, so the old element no longer
            // calls back into this renderer.
            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("JSBridge");
                e.OldElement.Functions = null;
                e.OldElement.BindingContextChanged -= onViewBindingContextChanged;
                e.OldElement.SizeChanged -= onViewSizeChanged;
            }
            if (e.NewElement != null)
            {
                e.NewElement.Functions = this;
                Control.AddJavascriptInterface(new JSBridge(this), "JSBridge");

                if (!string.IsNullOrWhiteSpace(e.NewElement.Html))
                {
                    // The Html is sent as base64 UTF-8 so characters such as '#' or '%' in the
                    // markup are not read as URL syntax by LoadData.
                    var base64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(e.NewElement.Html));
                    Control.LoadData(base64, "text/html; charset=utf-8", "base64");

                }
                e.NewElement.BindingContextChanged += onViewBindingContextChanged;
                e.NewElement.SizeChanged += onViewSizeChanged;
            }
        }

        private async void onViewBindingContextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Element.Html))
            {
                var base64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Element.Html));
                Control.LoadData(base64, "text/html; charset=utf-8", "base64");
            }
            // The height is measured right after the reload call, and OnPageFinished measures it
            // again once the new load completes.
            await webViewClient.DetermineHeight();
        }

        private async void onViewSizeChanged(object sender, EventArgs e)
        {
            await webViewClient.DetermineHeight();
        }

        /// <summary>
        /// Returns null when there is no native view yet. Otherwise it awaits the script's result,
        /// which WebView gives as JSON, so a string value arrives with its quotes.
        /// </summary>
        public async Task<string> CSharpToJavascript(string script)
        {
            if (Control != null)
            {
                return await Control.EvaluateJavascript(script);
            }
            return null;
        }

        public void HideKeyboard()
        {
            try
            {
                // The WebView's context is expected to be an Activity. Any failure here, such as
                // there being no focused view, is swallowed and the keyboard is left as it is.
                var activity = (Activity)Control.Context;
                var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, 0);
            }
            catch
            {
            }
        }

        public class JavaScriptWebViewClient : WebViewClient
        {
            private readonly HybridWebViewRenderer renderer;
            
            public JavaScriptWebViewClient(HybridWebViewRenderer renderer)
            {
                this.renderer = renderer;
            }

            public override async void OnPageFinished(global::Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Defines bradarexApp in the page after each load, so page scripts can call
                // bradarexApp(x) to reach InvokeAction.
                var js = "javascript: function bradarexApp(x){JSBridge.InvokeAction(x);}";
                // EvaluateJavascript exists only from KitKat onward; older versions run the script
                // through a javascript: URL instead.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                {
                    view.EvaluateJavascript(js, null);
                }
                else
                {
                    view.LoadUrl(js);
                }
                await DetermineHeight();
            }

            public async Task DetermineHeight()
            {
                if (renderer.Control != null && renderer.Element != null)
                {
                    // try/catch to stop leak when control diposed
                    try
                    {
                        var height = await renderer.Control.EvaluateJavascript("(function(){return document.body.scrollHeight;})()");
                        renderer.Element.HeightRequest = Convert.ToDouble(height);
                    }
                    catch (Exception) { }
                }
            }
        }

        public class JSBridge : Java.Lang.Object
        {
            /// <summary>
            /// Held weakly so the Java-side bridge object does not keep the renderer alive.
            /// </summary>
            private readonly WeakReference<HybridWebViewRenderer> hybridWebViewRenderer;

            public JSBridge(HybridWebViewRenderer hybridRenderer)
            {
                hybridWebViewRenderer = new WeakReference<HybridWebViewRenderer>(hybridRenderer);
            }

            [JavascriptInterface]
            [Export("InvokeAction")]
            public void InvokeAction(string data)
            {
                HybridWebViewRenderer hybridRenderer;

                if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
                {
                    // WebView calls this on a background thread, not on the UI thread.
                    hybridRenderer.Element.InvokeAction(data);
                }
            }
        }
    }
}
