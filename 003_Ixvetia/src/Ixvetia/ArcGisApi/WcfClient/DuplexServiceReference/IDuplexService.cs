using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "DuplexServiceReference.IDuplexService",
        CallbackContract = typeof(IDuplexServiceCallback), SessionMode = SessionMode.Required)]
    public interface IDuplexService
    {
        [OperationContract(Action = "http://tempuri.org/IDuplexService/GetLayerEvents",
            ReplyAction = "http://tempuri.org/IDuplexService/GetLayerEventsResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        LayerEvent[] GetLayerEvents();
        
        [OperationContract(Action = "http://tempuri.org/IDuplexService/GetLayerEvents", ReplyAction = "http://tempuri.org/IDuplexService/GetLayerEventsResponse")]
        Task<LayerEvent[]> GetLayerEventsAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetLayerEventByMapID",
            ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByMapIDResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerEventByMapIDServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        LayerEvent[] GetLayerEventByMapID(System.Guid id);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetLayerEventByMapID",
            ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByMapIDResponse")]
        Task<LayerEvent[]> GetLayerEventByMapIDAsync(System.Guid id);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetEventByEventID",
            ReplyAction="http://tempuri.org/IDuplexService/GetEventByEventIDResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetEventByEventIDServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        [ServiceKnownType(typeof (MapAddedEvent))]
        [ServiceKnownType(typeof (MapPublishedEvent))]
        [ServiceKnownType(typeof (MapRemovedEvent))]
        [ServiceKnownType(typeof (MapStateChangedEvent))]
        [ServiceKnownType(typeof (ConnectorActionEvent))]
        [ServiceKnownType(typeof (ConnectorActionBookmarksEvent))]
        [ServiceKnownType(typeof (LayerAddedEvent))]
        [ServiceKnownType(typeof (LayerEvent))]
        [ServiceKnownType(typeof (LayerRemovedEvent))]
        [ServiceKnownType(typeof (LayerMovedEvent))]
        [ServiceKnownType(typeof (LayerContentChangedEvent))]
        [ServiceKnownType(typeof (LayerRenamedEvent))]
        [ServiceKnownType(typeof (ConnectorActionSelectionColorEvent))]
        [ServiceKnownType(typeof (ConnectorActionRepModelEvent))]
        [ServiceKnownType(typeof (ConnectorActionTocEvent))]
        [ServiceKnownType(typeof (HttpResponseMessageEvent))]
        [ServiceKnownType(typeof (MapRenamedEvent))]
        [ServiceKnownType(typeof (ConnectorActionUserManagementEvent))]
        Event GetEventByEventID(System.Guid id);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetEventByEventID",
            ReplyAction="http://tempuri.org/IDuplexService/GetEventByEventIDResponse")]
        Task<Event> GetEventByEventIDAsync(System.Guid id);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetLayerEventByEventID",
            ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByEventIDResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerEventByEventIDServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        [ServiceKnownType(typeof (LayerAddedEvent))]
        [ServiceKnownType(typeof (FeatureLayer))]
        [ServiceKnownType(typeof (RasterLayer))]
        [ServiceKnownType(typeof (WfsLayer))]
        [ServiceKnownType(typeof (MosaicLayer))]
        [ServiceKnownType(typeof (TiledServiceLayer))]
        [ServiceKnownType(typeof (AnnotationLayer))]
        [ServiceKnownType(typeof (AnnotationSubLayer))]
        [ServiceKnownType(typeof (GroupLayer))]
        [ServiceKnownType(typeof (IMSLayer))]
        [ServiceKnownType(typeof (JdbcTable))]
        [ServiceKnownType(typeof (StandaloneTableLayer))]
        [ServiceKnownType(typeof (LayerRenamedEvent))]
        [ServiceKnownType(typeof (LayerRemovedEvent))]
        [ServiceKnownType(typeof (LayerMovedEvent))]
        [ServiceKnownType(typeof (DataSourceLayer))]
        [ServiceKnownType(typeof (UnknownLayer))]
        LayerEvent GetLayerEventByEventID(System.Guid id);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetLayerEventByEventID",
            ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByEventIDResponse")]
        Task<LayerEvent> GetLayerEventByEventIDAsync(System.Guid id);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetMapStateChangedEvents",
            ReplyAction="http://tempuri.org/IDuplexService/GetMapStateChangedEventsResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetMapStateChangedEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        MapStateChangedEvent[] GetMapStateChangedEvents();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetMapStateChangedEvents",
            ReplyAction="http://tempuri.org/IDuplexService/GetMapStateChangedEventsResponse")]
        Task<MapStateChangedEvent[]> GetMapStateChangedEventsAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetLayerContentChangedEvents",
            ReplyAction="http://tempuri.org/IDuplexService/GetLayerContentChangedEventsResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerContentChangedEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        LayerContentChangedEvent[] GetLayerContentChangedEvents();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetLayerContentChangedEvents",
            ReplyAction="http://tempuri.org/IDuplexService/GetLayerContentChangedEventsResponse")]
        Task<LayerContentChangedEvent[]> GetLayerContentChangedEventsAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetConnectorActionEvents",
            ReplyAction="http://tempuri.org/IDuplexService/GetConnectorActionEventsResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetConnectorActionEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        ConnectorActionEvent[] GetConnectorActionEvents();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetConnectorActionEvents",
            ReplyAction="http://tempuri.org/IDuplexService/GetConnectorActionEventsResponse")]
        Task<ConnectorActionEvent[]> GetConnectorActionEventsAsync();
        
        [OperationContract(Action = "http://tempuri.org/IDuplexService/PingApiVersion",
            ReplyAction = "http://tempuri.org/IDuplexService/PingApiVersionResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/PingApiVersionServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        double PingApiVersion();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/PingApiVersion",
            ReplyAction="http://tempuri.org/IDuplexService/PingApiVersionResponse")]
        Task<double> PingApiVersionAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetInstanceGuid",
            ReplyAction="http://tempuri.org/IDuplexService/GetInstanceGuidResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetInstanceGuidServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        System.Guid GetInstanceGuid();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetInstanceGuid",
            ReplyAction="http://tempuri.org/IDuplexService/GetInstanceGuidResponse")]
        Task<System.Guid> GetInstanceGuidAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWorkflowType",
            ReplyAction="http://tempuri.org/IDuplexService/GetWorkflowTypeResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetWorkflowTypeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        WorkflowType GetWorkflowType();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWorkflowType",
            ReplyAction="http://tempuri.org/IDuplexService/GetWorkflowTypeResponse")]
        Task<WorkflowType> GetWorkflowTypeAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetConnectorType",
            ReplyAction="http://tempuri.org/IDuplexService/GetConnectorTypeResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetConnectorTypeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        ConnectorType GetConnectorType();

        [OperationContract(Action = "http://tempuri.org/IDuplexService/GetConnectorType",
            ReplyAction = "http://tempuri.org/IDuplexService/GetConnectorTypeResponse")]
        Task<ConnectorType> GetConnectorTypeAsync();

        [OperationContract(Action="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnected",
            ReplyAction="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnectedResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnectedServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        void PingWebOfficeAuthorToMapConnected(System.Guid MapID);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnected",
            ReplyAction="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnectedResponse")]
        Task PingWebOfficeAuthorToMapConnectedAsync(System.Guid MapID);
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/Subscribe",
            ReplyAction="http://tempuri.org/IDuplexService/SubscribeResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/SubscribeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        bool Subscribe();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/Subscribe",
            ReplyAction="http://tempuri.org/IDuplexService/SubscribeResponse")]
        Task<bool> SubscribeAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/UnSubscribe",
            ReplyAction="http://tempuri.org/IDuplexService/UnSubscribeResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/UnSubscribeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        bool UnSubscribe();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/UnSubscribe",
            ReplyAction="http://tempuri.org/IDuplexService/UnSubscribeResponse")]
        Task<bool> UnSubscribeAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplates",
            ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplatesResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplatesServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        PrintTemplateList[] GetWebOfficeAuthorPrintTemplates();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplates",
            ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplatesResponse")]
        Task<PrintTemplateList[]> GetWebOfficeAuthorPrintTemplatesAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjects",
            ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjectsResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjectsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        WebOfficeProject[] GetWebOfficeAuthorProjects();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjects",
            ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjectsResponse")]
        Task<WebOfficeProject[]> GetWebOfficeAuthorProjectsAsync();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetUserName",
            ReplyAction="http://tempuri.org/IDuplexService/GetUserNameResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IDuplexService/GetUserNameServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        string GetUserName();
        
        [OperationContract(Action="http://tempuri.org/IDuplexService/GetUserName",
            ReplyAction="http://tempuri.org/IDuplexService/GetUserNameResponse")]
        Task<string> GetUserNameAsync();
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IDuplexServiceCallback
    {
        [OperationContract(IsOneWay = true,
            Action = "http://tempuri.org/IDuplexService/NewEventEventWithId")]
        void NewEventEventWithId(System.Guid connectorInstanceId, ConnectorType addin, EventType type, System.Guid id);

        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWebOfficePrintTemplates",
            ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficePrintTemplatesResponse")]
        PrintTemplateList GetWebOfficePrintTemplates(System.Guid instanceId);

        [OperationContract(Action="http://tempuri.org/IDuplexService/GetWebOfficeProject",
            ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeProjectResponse")]
        WebOfficeProject GetWebOfficeProject(System.Guid instanceId);
    }
}
