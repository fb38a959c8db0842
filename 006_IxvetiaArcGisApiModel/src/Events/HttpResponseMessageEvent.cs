/*
 * Event reporting the result of an HTTP response for one map: a message, a debug message, an
 * optional map error type, a detail kind and the map id. Its Type property hides Event.Type. Read
 * through an Event reference, Type is always HttpResponseMessage; read through this class, it
 * gives the HttpResponseMessageEventType.
 */
#nullable enable
using System;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model.Events
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(EventType))]
    [KnownType(typeof(HttpResponseMessageEventType))]
    public class HttpResponseMessageEvent : Event
    {
        [DataMember]
        public String? Message { get; set; }

        [DataMember]
        public String? DebugMessage { get; set; }
        [DataMember]
        public MapErrorType? MapErrorType { get; set; }
        [DataMember]
        public HttpResponseMessageEventType Type { get; set; }
        [DataMember]
        public Guid MapId { get; set; }

        public HttpResponseMessageEvent(Guid connectorInstanceId, Guid mapId, MapErrorType? mapErrorType, string? message, string? debugMessage, HttpResponseMessageEventType type)
            : base(connectorInstanceId, EventType.HttpResponseMessage)
        {
            MapId = mapId;
            Type = type;
            MapErrorType = mapErrorType;
            Message = message;
            DebugMessage = debugMessage;
            
        }

        /// <summary>
        /// Leaves every other property at its default: null messages and error type, Guid.Empty for
        /// MapId, and the zero enum value for Type.
        /// </summary>
        public HttpResponseMessageEvent(Guid connectorInstanceId)                
            : base(connectorInstanceId, EventType.HttpResponseMessage)
        {
            
        }
    }
}
