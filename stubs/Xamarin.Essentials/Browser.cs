// Stands in for Xamarin.Essentials.Browser: it prints the address the phone's browser would open.
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public enum BrowserTitleMode
    {
        Hide
    }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }

        public BrowserTitleMode TitleMode { get; set; }

        public Color PreferredToolbarColor { get; set; }

        public Color PreferredControlColor { get; set; }
    }

    public static class Browser
    {
        /// <summary>
        /// Only prints the address and ignores the options, where Xamarin.Essentials opens it in a
        /// browser.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchOptions options)
        {
            Console.WriteLine("[browser] " + uri);
            return Task.CompletedTask;
        }
    }
}
