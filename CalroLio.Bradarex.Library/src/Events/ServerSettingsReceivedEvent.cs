/*
 * Event for newly received server settings, carrying both the previous and the new settings so
 * handlers can compare them.
 */
using CalroLio.Bradarex.Library.Models;
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class ServerSettingsReceivedEvent : AsyncEvent<ServerSettingsReceivedEvent, ServerSettingsReceivedEventArgs>
    {
    }

    public class ServerSettingsReceivedEventArgs : EventArgs
    {
        public ServerSettings OldSettings { get; set; }
        public ServerSettings NewSettings { get; set; }
    }
}
