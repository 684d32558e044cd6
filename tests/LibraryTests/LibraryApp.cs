// Test helper: starts the app in this process (as the phone's activity does, without a screen) for the tests that
// call the library's own code.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Spaans.Droid;
using Xamarin.Forms;

namespace Bradarex.Tests
{
    internal static class LibraryApp
    {
        private static readonly object gate = new object();

        /// <summary>
        /// The app, created once: its storage in a temporary folder, this phone's device info, and a website address
        /// where nothing answers (requests fail at once with no connection).
        /// </summary>
        internal static BradarexApp Me
        {
            get
            {
                lock (gate)
                {
                    if (Application.Current is BradarexApp app)
                    {
                        return app;
                    }
                    Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("library").FullName);
                    // Forms finds the dependency services of the loaded assemblies when it starts.
                    Assembly.Load("CalroLio.Bradarex.Library.Droid");
                    DependencyService.Register<IDeviceInfo, TestDeviceInfo>();
                    Forms.Init(null, null);
                    app = new App();

                    string host = Environment.GetEnvironmentVariable("BRADAREX_HOST");
                    Environment.SetEnvironmentVariable("BRADAREX_HOST", "http://127.0.0.1:1");
                    _ = app.Server;
                    Environment.SetEnvironmentVariable("BRADAREX_HOST", host);
                    return app;
                }
            }
        }
    }

    /// <summary>
    /// A website on this machine that the app's requests go to until it is disposed: it answers each request with the
    /// given XML, or never when that is null, and keeps the request bodies.
    /// </summary>
    internal sealed class Responder : IDisposable
    {
        private static readonly FieldInfo serverField = typeof(BradarexApp).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly HttpListener listener = new HttpListener();
        private readonly object previousServer;

        internal ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        internal Responder(string xml)
        {
            string host = "http://127.0.0.1:" + Harness.FreePort();
            listener.Prefixes.Add(host + "/");
            listener.Start();
            _ = answer(xml);

            previousServer = serverField.GetValue(LibraryApp.Me);
            serverField.SetValue(LibraryApp.Me, new CalroLio.Bradarex.Library.Net.Server(host, "1.0.0"));
        }

        private async Task answer(string xml)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                Requests.Enqueue(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
                if (xml != null)
                {
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    await context.Response.OutputStream.WriteAsync(System.Text.Encoding.UTF8.GetBytes(xml));
                    context.Response.Close();
                }
            }
        }

        public void Dispose()
        {
            serverField.SetValue(LibraryApp.Me, previousServer);
            listener.Close();
        }
    }

    /// <summary>
    /// The phone's device info: the Android one reads the installed package, which a test has not.
    /// </summary>
    internal sealed class TestDeviceInfo : IDeviceInfo
    {
        public string Platform => "Android";

        public AppVersion AppVersion { get; } = new AppVersion { Name = "1.0.0", Code = "1" };

        public string OEM => "Maker";

        public string Model => "Phone 1";

        public string OSVersion => "13";

        public Task<string> GetFirebaseDeviceID() => Task.FromResult("device-1");

        public Task<string> GetFirebaseToken() => Task.FromResult("token-1");
    }
}
