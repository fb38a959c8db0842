namespace Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DuplexServiceReference.IDuplexService", CallbackContract=typeof(IDuplexServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDuplexService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerEvents", ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[] GetLayerEvents();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerEvents", ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventsResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[]> GetLayerEventsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerEventByMapID", ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByMapIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerEventByMapIDServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[] GetLayerEventByMapID(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerEventByMapID", ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByMapIDResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[]> GetLayerEventByMapIDAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetEventByEventID", ReplyAction="http://tempuri.org/IDuplexService/GetEventByEventIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetEventByEventIDServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event GetEventByEventID(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetEventByEventID", ReplyAction="http://tempuri.org/IDuplexService/GetEventByEventIDResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event> GetEventByEventIDAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerEventByEventID", ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByEventIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerEventByEventIDServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent GetLayerEventByEventID(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerEventByEventID", ReplyAction="http://tempuri.org/IDuplexService/GetLayerEventByEventIDResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent> GetLayerEventByEventIDAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetMapStateChangedEvents", ReplyAction="http://tempuri.org/IDuplexService/GetMapStateChangedEventsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetMapStateChangedEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent[] GetMapStateChangedEvents();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetMapStateChangedEvents", ReplyAction="http://tempuri.org/IDuplexService/GetMapStateChangedEventsResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent[]> GetMapStateChangedEventsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerContentChangedEvents", ReplyAction="http://tempuri.org/IDuplexService/GetLayerContentChangedEventsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetLayerContentChangedEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent[] GetLayerContentChangedEvents();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetLayerContentChangedEvents", ReplyAction="http://tempuri.org/IDuplexService/GetLayerContentChangedEventsResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent[]> GetLayerContentChangedEventsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetConnectorActionEvents", ReplyAction="http://tempuri.org/IDuplexService/GetConnectorActionEventsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetConnectorActionEventsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent[] GetConnectorActionEvents();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetConnectorActionEvents", ReplyAction="http://tempuri.org/IDuplexService/GetConnectorActionEventsResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent[]> GetConnectorActionEventsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/PingApiVersion", ReplyAction="http://tempuri.org/IDuplexService/PingApiVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/PingApiVersionServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        double PingApiVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/PingApiVersion", ReplyAction="http://tempuri.org/IDuplexService/PingApiVersionResponse")]
        System.Threading.Tasks.Task<double> PingApiVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetInstanceGuid", ReplyAction="http://tempuri.org/IDuplexService/GetInstanceGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetInstanceGuidServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        System.Guid GetInstanceGuid();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetInstanceGuid", ReplyAction="http://tempuri.org/IDuplexService/GetInstanceGuidResponse")]
        System.Threading.Tasks.Task<System.Guid> GetInstanceGuidAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWorkflowType", ReplyAction="http://tempuri.org/IDuplexService/GetWorkflowTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetWorkflowTypeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.WorkflowType GetWorkflowType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWorkflowType", ReplyAction="http://tempuri.org/IDuplexService/GetWorkflowTypeResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.WorkflowType> GetWorkflowTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetConnectorType", ReplyAction="http://tempuri.org/IDuplexService/GetConnectorTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetConnectorTypeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.Shared.Enums.ConnectorType GetConnectorType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetConnectorType", ReplyAction="http://tempuri.org/IDuplexService/GetConnectorTypeResponse")]
        System.Threading.Tasks.Task<Ixvetia.Shared.Enums.ConnectorType> GetConnectorTypeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnected", ReplyAction="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnectedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnectedServiceFaultFa" +
            "ult", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        void PingWebOfficeAuthorToMapConnected(System.Guid MapID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnected", ReplyAction="http://tempuri.org/IDuplexService/PingWebOfficeAuthorToMapConnectedResponse")]
        System.Threading.Tasks.Task PingWebOfficeAuthorToMapConnectedAsync(System.Guid MapID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/Subscribe", ReplyAction="http://tempuri.org/IDuplexService/SubscribeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/SubscribeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        bool Subscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/Subscribe", ReplyAction="http://tempuri.org/IDuplexService/SubscribeResponse")]
        System.Threading.Tasks.Task<bool> SubscribeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/UnSubscribe", ReplyAction="http://tempuri.org/IDuplexService/UnSubscribeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/UnSubscribeServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        bool UnSubscribe();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/UnSubscribe", ReplyAction="http://tempuri.org/IDuplexService/UnSubscribeResponse")]
        System.Threading.Tasks.Task<bool> UnSubscribeAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplates", ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplatesServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebOffice.PrintTemplateList[] GetWebOfficeAuthorPrintTemplates();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplates", ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorPrintTemplatesResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebOffice.PrintTemplateList[]> GetWebOfficeAuthorPrintTemplatesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjects", ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjectsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjectsServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebOffice.WebOfficeProject[] GetWebOfficeAuthorProjects();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjects", ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeAuthorProjectsResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebOffice.WebOfficeProject[]> GetWebOfficeAuthorProjectsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetUserName", ReplyAction="http://tempuri.org/IDuplexService/GetUserNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IDuplexService/GetUserNameServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        string GetUserName();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetUserName", ReplyAction="http://tempuri.org/IDuplexService/GetUserNameResponse")]
        System.Threading.Tasks.Task<string> GetUserNameAsync();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDuplexServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDuplexService/NewEventEventWithId")]
        void NewEventEventWithId(System.Guid connectorInstanceId, Ixvetia.Shared.Enums.ConnectorType addin, Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.EventType type, System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWebOfficePrintTemplates", ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficePrintTemplatesResponse")]
        Ixvetia.ArcGisApi.Model.WebOffice.PrintTemplateList GetWebOfficePrintTemplates(System.Guid instanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDuplexService/GetWebOfficeProject", ReplyAction="http://tempuri.org/IDuplexService/GetWebOfficeProjectResponse")]
        Ixvetia.ArcGisApi.Model.WebOffice.WebOfficeProject GetWebOfficeProject(System.Guid instanceId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapChangedEventType", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public enum MapChangedEventType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapRenamed = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapSaved = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapClosed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapOpened = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapRemoved = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapAdded = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectorRecordingStarted = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ConnectorRecordingStopped = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapErrorType", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Additional")]
    public enum MapErrorType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownError = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoJson = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JsonIsXml = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XmlError = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JsonNoObject = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JsonError = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JsonErrorMulti = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UrlTokenEmpty = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TokenEmpty = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TokenInvalid = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SSLError = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserNameOrPasswordNotSet = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotSupportedProtocolVersion = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DescribeFeatureTypeUnavailable = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotLoadedYet = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Continue = 100,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitchingProtocols = 101,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OK = 200,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Created = 201,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Accepted = 202,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonAuthoritativeInformation = 203,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoContent = 204,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ResetContent = 205,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartialContent = 206,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MultipleChoices = 300,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ambiguous = 300,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MovedPermanently = 301,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Moved = 301,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Found = 302,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Redirect = 302,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SeeOther = 303,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RedirectMethod = 303,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotModified = 304,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UseProxy = 305,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unused = 306,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TemporaryRedirect = 307,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RedirectKeepVerb = 307,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BadRequest = 400,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unauthorized = 401,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PaymentRequired = 402,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Forbidden = 403,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotFound = 404,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MethodNotAllowed = 405,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAcceptable = 406,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProxyAuthenticationRequired = 407,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestTimeout = 408,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Conflict = 409,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Gone = 410,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LengthRequired = 411,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreconditionFailed = 412,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestEntityTooLarge = 413,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestUriTooLong = 414,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnsupportedMediaType = 415,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestedRangeNotSatisfiable = 416,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExpectationFailed = 417,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpgradeRequired = 426,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InternalServerError = 500,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotImplemented = 501,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BadGateway = 502,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceUnavailable = 503,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GatewayTimeout = 504,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HttpVersionNotSupported = 505,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WorkflowType", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.Shared.Enums")]
    public enum WorkflowType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WorkflowDirect = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WorkflowPublished = 1,
    }
}
