/*
 * Implements the duplex service callback so the client can receive server calls; the print
 * template and project lookups answer null for any id, and event notifications are ignored.
 */
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.Shared.Enums;
using System;

namespace App.Callbacks {
    class WebOfficeCallback : IDuplexServiceCallback {

        public PrintTemplateList GetWebOfficePrintTemplates(Guid id)
        {
            return null;
        }

        public WebOfficeProject GetWebOfficeProject(Guid id)
        {
            return null;
        }

        public void NewEventEventWithId(Guid id, ConnectorType connectorType, EventType eventType, Guid eventId)
        {
        }
    }
}
