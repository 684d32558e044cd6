/*
 * Adds an awaitable wrapper around Android's WebView.EvaluateJavascript, which runs the script on
 * the main thread and reports back through a native callback that completes a task with the result
 * as a string.
 */
using Android.Webkit;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Droid.Extensions
{
    public static class WebViewExtensions
    {
        /// <summary>
        /// Java-visible callback object that WebView calls with the script result; it passes the
        /// value's string form to the handler it was given.
        /// </summary>
        class EvaluateJavascriptCallback : Java.Lang.Object, IValueCallback
        {
            readonly System.Action<string> handler;

            public EvaluateJavascriptCallback(System.Action<string> handler)
            {
                this.handler = handler;
            }

            public void OnReceiveValue(Java.Lang.Object value)
            {
                handler?.Invoke(value.ToString());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Threading.Tasks.Task<string> EvaluateJavascript(this Android.Webkit.WebView webview, string script)
        {
            // The completion source lets the caller await a result that only arrives later through
            // the native callback.
            var comp = new System.Threading.Tasks.TaskCompletionSource<string>();
            // WebView methods must be called on the UI thread, so the evaluation is posted there
            // and this method returns the pending task at once.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                webview.EvaluateJavascript(script, new EvaluateJavascriptCallback((string result) =>
                {
                    comp.SetResult(result);
                }));
                }
                catch(System.Exception e)
                {
                    // A failing native call fails the task, so awaiting callers do not wait forever.
                    comp.SetException(e);
                }
            });

            return comp.Task;
        }
    }
}
