/*
 * Declares the calls the service makes back to a connected client: a one-way event notification,
 * and two request-reply calls that fetch print templates or a project for an instance id.
 */
using System;
using System.ServiceModel;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfService.Services
{
    public interface IDuplexCallbackService
    {
        [OperationContract(IsOneWay = true)]
        void NewEventEventWithId(Guid connectorInstanceId, ConnectorType addin, EventType type, Guid id);

        [OperationContract(IsOneWay = false)]
        PrintTemplateList GetWebOfficePrintTemplates(Guid instanceId);

        [OperationContract(IsOneWay = false)]
        WebOfficeProject GetWebOfficeProject(Guid instanceId);
    }
}
