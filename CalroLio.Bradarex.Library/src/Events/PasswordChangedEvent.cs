/*
 * Event carrying a new password; the Settings view model stores it as the user's hashed password
 * for later automatic logins.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class PasswordChangedEvent : AsyncEvent<PasswordChangedEvent, PasswordChangedEventArgs>
    {
    }

    public class PasswordChangedEventArgs : EventArgs
    {
        public string Password { get; }

        public PasswordChangedEventArgs(string password)
        {
            Password = password;
        }
    }
}
