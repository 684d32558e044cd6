/*
 * Event announcing the current user; the Settings view model copies it and refreshes every
 * property derived from the user.
 */
using CalroLio.Bradarex.Library.Models;
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class UserChangedEvent : AsyncEvent<UserChangedEvent, UserChangedEventArgs>
    {
    }

    public class UserChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null when the user logged out.
        /// </summary>
        public User User { get; }

        public UserChangedEventArgs(User user)
        {
            User = user;
        }
    }
}
