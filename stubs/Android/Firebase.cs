// Stands in for the Firebase bindings: Firebase.Installations and Firebase.Messaging (ids and tokens kept in the phone's storage).
using System;
using System.IO;
using System.Security.Cryptography;
using Android.Gms.Tasks;

namespace Firebase
{
    /// <summary>
    /// The phone's Firebase files: the installation id and the current notification token.
    /// </summary>
    internal static class FirebaseStore
    {
        static readonly object gate = new object();

        static string folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), ".firebase");

        internal static string Read(string name, Func<string> create)
        {
            lock (gate)
            {
                string file = Path.Combine(folder, name);
                if (File.Exists(file))
                {
                    return File.ReadAllText(file);
                }
                string value = create();
                Write(name, value);
                return value;
            }
        }

        internal static void Write(string name, string value)
        {
            lock (gate)
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, name), value);
            }
        }

        internal static string RandomText(int bytes)
        {
            return Convert.ToBase64String(RandomNumberGenerator.GetBytes(bytes)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        internal static Task Result(Func<string> value)
        {
            return new ResultTask(System.Threading.Tasks.Task.Run(() => (Java.Lang.Object)new Java.Lang.JavaString(value())));
        }
    }
}

namespace Firebase.Installations
{
    public class FirebaseInstallations : Java.Lang.Object
    {
        FirebaseInstallations()
        {
        }

        public static FirebaseInstallations Instance { get; } = new FirebaseInstallations();

        internal static string Id => FirebaseStore.Read("installation_id", () => FirebaseStore.RandomText(16));

        public Task GetId()
        {
            return FirebaseStore.Result(() => Id);
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        FirebaseMessaging()
        {
        }

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        /// <summary>
        /// The phone's current notification token; a new one replaces it when Firebase hands out another.
        /// </summary>
        internal static string Token => FirebaseStore.Read("token", NewToken);

        /// <summary>
        /// Raised with each new token; the phone hands it to the app's messaging service.
        /// </summary>
        internal static event Action<string> TokenIssued;

        internal static string NewToken()
        {
            string token = Installations.FirebaseInstallations.Id + ":APA91b" + FirebaseStore.RandomText(100);
            FirebaseStore.Write("token", token);
            TokenIssued?.Invoke(token);
            return token;
        }

        public Task GetToken()
        {
            return FirebaseStore.Result(() => Token);
        }
    }

    public class FirebaseMessagingService : Android.Content.Context
    {
        public FirebaseMessagingService()
        {
        }

        public virtual void OnNewToken(string token)
        {
        }
    }
}
