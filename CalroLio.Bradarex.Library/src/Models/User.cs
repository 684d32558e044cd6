using System;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The signed-in user. It is stored with XmlSerializer, so it keeps a public parameterless
    /// constructor and public read/write properties.
    /// </summary>
    public class User : Model
    {
        public int UserID { get; set; }

        public string Nickname { get; set; }

        public string EmailAddress { get; set; }

        public string PasswordHashed { get; set; }

        public int Checksum { get; set; }

        public int Level { get; set; }

        public bool ReceiveEmails { get; set; }

        public bool ReceiveNotifications { get; set; }

        public bool NotificationSound { get; set; }

        public bool NotificationVibration { get; set; }

        public bool NotificationLight { get; set; }

        public DateTime LastLogin { get; set; }
    }
}
