/*
 * Defines the session-based duplex contract a client uses to read events, connector and version
 * details and web office data, and to subscribe to the callbacks declared by
 * IDuplexCallbackService. Each operation lists ServiceFault as its fault contract, so errors can
 * reach the client as typed faults rather than untyped exceptions.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfService.Services
{
    /// <summary>
    /// SessionMode.Required makes WCF refuse bindings that cannot carry a session, and the callback
    /// channel the client supplies belongs to that session.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IDuplexCallbackService), SessionMode = SessionMode.Required)]
    public interface IDuplexService : IBaseService
    {
        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        List<LayerEvent> GetLayerEvents();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        List<LayerEvent> GetLayerEventByMapID(Guid id);

        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Event GetEventByEventID(Guid id);

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        LayerEvent GetLayerEventByEventID(Guid id);

        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        List<MapStateChangedEvent> GetMapStateChangedEvents();

        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        List<LayerContentChangedEvent> GetLayerContentChangedEvents();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        List<ConnectorActionEvent> GetConnectorActionEvents();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        double PingApiVersion();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        Guid GetInstanceGuid();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        WorkflowType GetWorkflowType();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        ConnectorType GetConnectorType();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        void PingWebOfficeAuthorToMapConnected(Guid MapID);

        /// <summary>
        /// Subscribe and UnSubscribe are request-reply, so the client waits for the bool result,
        /// unlike the one-way event callback it later receives.
        /// </summary>
        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        bool Subscribe();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        bool UnSubscribe();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        List<PrintTemplateList> GetWebOfficeAuthorPrintTemplates();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        List<WebOfficeProject> GetWebOfficeAuthorProjects();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        string GetUserName();
    }
}
