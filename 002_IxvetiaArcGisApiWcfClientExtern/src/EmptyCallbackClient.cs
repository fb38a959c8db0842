/*
 * Gives the duplex client a callback that does nothing: both getters return null and event
 * notifications are ignored, so a client can be built without handling server calls.
 */
using System;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfClient.Extern
{
    internal class EmptyCallbackClient : IDuplexServiceCallback
    {
        public PrintTemplateList GetWebOfficePrintTemplates(Guid connectorInstanceId)
        {
            return null;
        }

        public WebOfficeProject GetWebOfficeProject(Guid connectorInstanceId)
        {
            return null;
        }

        public void NewEventEventWithId(Guid connectorInstanceId, ConnectorType addin, EventType type, Guid id)
        {

        }
    }
}
