/*
 * Carries one event's id, the connector instance and connector type it belongs to, and its event
 * type.
 */
using System;
using Ixvetia.Shared.Enums;
using Ixvetia.ArcGisApi.Model.Events;
namespace Ixvetia.ArcGisApi.WcfClient.Model
{
    public class WcfEvent
    {
        public Guid EventId { get; set; }

        public Guid ConnectorInstanceId { get; set; }

        public ConnectorType ConnectorType { get; set; }
    
        public EventType Type { get; set; }
    }
}
