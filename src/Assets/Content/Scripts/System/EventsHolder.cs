using System;
using Assets.Content.Scripts.System.ServerProvider;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// The events of the server data initialization.
    /// </summary>
    public class EventsHolder : Singleton<EventsHolder>
    {
        public Action ServerProviderInitializeCompliteEvent;

        public Action<DownloadStatus> ServerDownloadStatusEvent;

        public Action<ServerDataUpdateStatus> UpdateServerDataEvent;
    }
}
