// Stands in for the Android API: Android.Webkit (the web view, without a script engine).
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.OS;

namespace Android.Webkit
{
    public interface IValueCallback : Android.Runtime.IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient()
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebView : Android.Views.View
    {
        WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>
        /// The page that is loaded: its address and its markup (for data loads).
        /// </summary>
        internal string Url { get; private set; }

        internal string Data { get; private set; }

        /// <summary>
        /// The objects the page can call, by their script name.
        /// </summary>
        internal Dictionary<string, Java.Lang.Object> JavascriptInterfaces { get; } = new Dictionary<string, Java.Lang.Object>();

        /// <summary>
        /// Every script the app ran in the current page, in order (no engine runs them).
        /// </summary>
        internal List<string> Scripts { get; } = new List<string>();

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void AddJavascriptInterface(Java.Lang.Object obj, string name)
        {
            JavascriptInterfaces[name] = obj;
        }

        public void RemoveJavascriptInterface(string name)
        {
            JavascriptInterfaces.Remove(name);
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            string markup = encoding == "base64" ? Encoding.UTF8.GetString(Convert.FromBase64String(data)) : Uri.UnescapeDataString(data);
            load("data:" + mimeType + (encoding == "base64" ? ";base64," : ",") + data, markup);
        }

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:", StringComparison.Ordinal))
            {
                Scripts.Add(url.Substring("javascript:".Length));
                return;
            }
            load(url, null);
        }

        /// <summary>
        /// Runs a script in the page. No script engine runs here, so the result handed to the callback
        /// is the script value "null".
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            Scripts.Add(script);
            if (resultCallback != null)
            {
                MainLooper.Post(() => resultCallback.OnReceiveValue(new Java.Lang.JavaString("null")));
            }
        }

        void load(string url, string markup)
        {
            Url = url;
            Data = markup;
            Scripts.Clear();
            // The page loads after this call returns; the client hears of it on the main thread.
            MainLooper.Post(() =>
            {
                if (Url == url)
                {
                    client?.OnPageFinished(this, url);
                }
            });
        }
    }
}
