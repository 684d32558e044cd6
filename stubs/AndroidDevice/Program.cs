// Stands in for an Android phone: it keeps its storage in a folder, installs and runs the app, and takes the user's commands from standard input.
using System;
using System.IO;

namespace AndroidDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string storage = Path.Combine(Directory.GetCurrentDirectory(), ".phone");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--storage" && i + 1 < args.Length)
                {
                    storage = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: AndroidDevice [--storage DIR]");
                    return 2;
                }
            }

            // Everything the phone keeps lives under its home folder, which stays between runs.
            storage = Path.GetFullPath(storage);
            Directory.CreateDirectory(storage);
            Environment.SetEnvironmentVariable("HOME", storage);
            // The app's personal folder (on Linux the documents folder in the home folder) exists
            // from the start, as an app's files folder does on a phone.
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);

            return new Phone().Run(Console.In);
        }
    }
}
