// Test helper: runs the server stand-in and the phone stand-in as the README's start command does,
// each in its own process, so every test gets a fresh app on its own port and storage folder.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// Each phone run starts two processes; one at a time keeps the phone's idle checks honest on a small machine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bradarex.Tests
{
    public sealed class Website : IDisposable
    {
        private readonly Process process;
        private readonly StringBuilder log = new StringBuilder();

        public string Host { get; }

        /// <summary>
        /// What the server stand-in wrote so far: a "[server] action -> answer" line for each request.
        /// </summary>
        public string Log
        {
            get
            {
                lock (log)
                {
                    return log.ToString();
                }
            }
        }

        /// <summary>
        /// The arguments go to the server stand-in after its port (such as --groups).
        /// </summary>
        public Website(string arguments = null)
        {
            int port = Harness.FreePort();
            Host = "http://127.0.0.1:" + port;
            process = Harness.Start("BradarexServer", "--port " + port + (arguments == null ? "" : " " + arguments));
            process.ErrorDataReceived += (s, e) =>
            {
                lock (log)
                {
                    log.AppendLine(e.Data);
                }
            };
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The server stand-in did not start.");
        }

        public void Dispose()
        {
            process.Kill(true);
            process.Dispose();
        }
    }

    public sealed class Phone : IDisposable
    {
        public string Storage { get; } = Directory.CreateTempSubdirectory("phone").FullName;

        /// <summary>
        /// Starts the app on the phone, types the commands and returns all the phone printed.
        /// </summary>
        public string Run(Website website, params string[] commands)
        {
            using Process process = Harness.Start("AndroidDevice", "--storage " + Storage, website?.Host);
            foreach (string command in commands)
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(180000))
            {
                process.Kill(true);
                throw new TimeoutException("The phone did not stop: " + output.Result);
            }
            return output.Result;
        }

        public void Dispose()
        {
            Directory.Delete(Storage, true);
        }
    }

    internal static class Harness
    {
        /// <summary>
        /// A port on this machine that nothing listens on now.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static Process Start(string project, string arguments, string host = null)
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Bradarex.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            string configuration = AppContext.BaseDirectory.Contains("Release") ? "Release" : "Debug";
            string dll = Path.Combine(root, "stubs", project, "bin", configuration, "net10.0", project + ".dll");
            var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = project == "BradarexServer",
                UseShellExecute = false,
            };
            if (host != null)
            {
                info.Environment["BRADAREX_HOST"] = host;
            }
            Process process = Process.Start(info);
            if (info.RedirectStandardError)
            {
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
            }
            return process;
        }
    }
}
