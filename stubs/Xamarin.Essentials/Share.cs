// Stands in for Xamarin.Essentials.Share: it prints what the phone would share.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine("[share] " + request.Title + " | " + request.Text + " | " + request.Uri);
            return Task.CompletedTask;
        }
    }
}
