//------------------------------------------------------------------------------
// Rest of the DuplexService service reference: the client class and the event data contracts that
// Service2.cs names. ServiceFault, ConnectorType, BaseLayer, PrintTemplateList and WebOfficeProject
// are the model types of Ixvetia.ArcGisApi.Model / Ixvetia.Shared (same data contracts).
//------------------------------------------------------------------------------

namespace Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LayerAddedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class LayerAddedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LayerRemovedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class LayerRemovedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapAddedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class MapAddedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapRemovedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class MapRemovedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectorActionBookmarksEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class ConnectorActionBookmarksEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectorActionRepModelEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class ConnectorActionRepModelEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectorActionSelectionColorEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class ConnectorActionSelectionColorEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectorActionTocEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class ConnectorActionTocEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectorActionUserManagementEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.SerializableAttribute()]
    public class ConnectorActionUserManagementEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DuplexServiceClient : System.ServiceModel.DuplexClientBase<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.IDuplexService>, Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.IDuplexService {
        
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[] GetLayerEvents() {
            return base.Channel.GetLayerEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[]> GetLayerEventsAsync() {
            return base.Channel.GetLayerEventsAsync();
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[] GetLayerEventByMapID(System.Guid id) {
            return base.Channel.GetLayerEventByMapID(id);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent[]> GetLayerEventByMapIDAsync(System.Guid id) {
            return base.Channel.GetLayerEventByMapIDAsync(id);
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event GetEventByEventID(System.Guid id) {
            return base.Channel.GetEventByEventID(id);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event> GetEventByEventIDAsync(System.Guid id) {
            return base.Channel.GetEventByEventIDAsync(id);
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent GetLayerEventByEventID(System.Guid id) {
            return base.Channel.GetLayerEventByEventID(id);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent> GetLayerEventByEventIDAsync(System.Guid id) {
            return base.Channel.GetLayerEventByEventIDAsync(id);
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent[] GetMapStateChangedEvents() {
            return base.Channel.GetMapStateChangedEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent[]> GetMapStateChangedEventsAsync() {
            return base.Channel.GetMapStateChangedEventsAsync();
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent[] GetLayerContentChangedEvents() {
            return base.Channel.GetLayerContentChangedEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent[]> GetLayerContentChangedEventsAsync() {
            return base.Channel.GetLayerContentChangedEventsAsync();
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent[] GetConnectorActionEvents() {
            return base.Channel.GetConnectorActionEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent[]> GetConnectorActionEventsAsync() {
            return base.Channel.GetConnectorActionEventsAsync();
        }
        
        public double PingApiVersion() {
            return base.Channel.PingApiVersion();
        }
        
        public System.Threading.Tasks.Task<double> PingApiVersionAsync() {
            return base.Channel.PingApiVersionAsync();
        }
        
        public System.Guid GetInstanceGuid() {
            return base.Channel.GetInstanceGuid();
        }
        
        public System.Threading.Tasks.Task<System.Guid> GetInstanceGuidAsync() {
            return base.Channel.GetInstanceGuidAsync();
        }
        
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.WorkflowType GetWorkflowType() {
            return base.Channel.GetWorkflowType();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.WorkflowType> GetWorkflowTypeAsync() {
            return base.Channel.GetWorkflowTypeAsync();
        }
        
        public Ixvetia.Shared.Enums.ConnectorType GetConnectorType() {
            return base.Channel.GetConnectorType();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.Shared.Enums.ConnectorType> GetConnectorTypeAsync() {
            return base.Channel.GetConnectorTypeAsync();
        }
        
        public void PingWebOfficeAuthorToMapConnected(System.Guid MapID) {
            base.Channel.PingWebOfficeAuthorToMapConnected(MapID);
        }
        
        public System.Threading.Tasks.Task PingWebOfficeAuthorToMapConnectedAsync(System.Guid MapID) {
            return base.Channel.PingWebOfficeAuthorToMapConnectedAsync(MapID);
        }
        
        public bool Subscribe() {
            return base.Channel.Subscribe();
        }
        
        public System.Threading.Tasks.Task<bool> SubscribeAsync() {
            return base.Channel.SubscribeAsync();
        }
        
        public bool UnSubscribe() {
            return base.Channel.UnSubscribe();
        }
        
        public System.Threading.Tasks.Task<bool> UnSubscribeAsync() {
            return base.Channel.UnSubscribeAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.WebOffice.PrintTemplateList[] GetWebOfficeAuthorPrintTemplates() {
            return base.Channel.GetWebOfficeAuthorPrintTemplates();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebOffice.PrintTemplateList[]> GetWebOfficeAuthorPrintTemplatesAsync() {
            return base.Channel.GetWebOfficeAuthorPrintTemplatesAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.WebOffice.WebOfficeProject[] GetWebOfficeAuthorProjects() {
            return base.Channel.GetWebOfficeAuthorProjects();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebOffice.WebOfficeProject[]> GetWebOfficeAuthorProjectsAsync() {
            return base.Channel.GetWebOfficeAuthorProjectsAsync();
        }
        
        public string GetUserName() {
            return base.Channel.GetUserName();
        }
        
        public System.Threading.Tasks.Task<string> GetUserNameAsync() {
            return base.Channel.GetUserNameAsync();
        }
    }
}
