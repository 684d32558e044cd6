/*
 * Event carrying a new nickname; the Settings view model handles it by writing the nickname into
 * the stored user.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class NicknameChangedEvent : AsyncEvent<NicknameChangedEvent, NicknameChangedEventArgs>
    {
    }

    public class NicknameChangedEventArgs : EventArgs
    {
        public string Nickname { get; }

        public NicknameChangedEventArgs(string nickname)
        {
            Nickname = nickname;
        }
    }
}
