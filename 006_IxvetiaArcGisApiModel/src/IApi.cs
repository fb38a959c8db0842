/*
 * Contract of a connector Api. It exposes the instance identity and connector kind, a shared store
 * of events, and a cached list of synchronised maps, and it offers start and stop, event
 * broadcasting, and refreshing of the map model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.Model
{
    /// <summary>
    /// The connector Api as the WCF services and the HTTP connector use it (implemented by Api).
    /// </summary>
    public interface IApi
    {
        Guid InstanceID { get; }

        /// <summary>
        /// Keyed by event Guid and shared across threads; AddEvent takes the same key and instance.
        /// </summary>
        ConcurrentDictionary<Guid, Event> Events { get; }

        WorkflowType WorkflowType { get; }

        ConnectorType ConnectorType { get; }

        /// <summary>
        /// A SynchronizedCollection, so callers on other threads can read the map list while it is
        /// replaced or refilled.
        /// </summary>
        SynchronizedCollection<Map> LastSynchronisedMaps { get; }

        void Start();

        void Stop();

        Guid GetIDByUri(string uri);

        void AddEvent(Guid eventId, Event eventInstance);

        void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID);

        void TocOrMapsOrContentChanged();

        void PingWebOfficeAuthorToMapConnected(Guid mapID);

        Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false);

        Task SynchroniseMapExtent();
    }
}
