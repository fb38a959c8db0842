namespace Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DuplexServiceClient : System.ServiceModel.DuplexClientBase<IDuplexService>, IDuplexService {
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public DuplexServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public Ixvetia.ArcGisApi.Model.Events.LayerEvent[] GetLayerEvents() {
            return base.Channel.GetLayerEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.LayerEvent[]> GetLayerEventsAsync() {
            return base.Channel.GetLayerEventsAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.Events.LayerEvent[] GetLayerEventByMapID(System.Guid id) {
            return base.Channel.GetLayerEventByMapID(id);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.LayerEvent[]> GetLayerEventByMapIDAsync(System.Guid id) {
            return base.Channel.GetLayerEventByMapIDAsync(id);
        }
        
        public Ixvetia.ArcGisApi.Model.Events.Event GetEventByEventID(System.Guid id) {
            return base.Channel.GetEventByEventID(id);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.Event> GetEventByEventIDAsync(System.Guid id) {
            return base.Channel.GetEventByEventIDAsync(id);
        }
        
        public Ixvetia.ArcGisApi.Model.Events.LayerEvent GetLayerEventByEventID(System.Guid id) {
            return base.Channel.GetLayerEventByEventID(id);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.LayerEvent> GetLayerEventByEventIDAsync(System.Guid id) {
            return base.Channel.GetLayerEventByEventIDAsync(id);
        }
        
        public Ixvetia.ArcGisApi.Model.Events.MapStateChangedEvent[] GetMapStateChangedEvents() {
            return base.Channel.GetMapStateChangedEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.MapStateChangedEvent[]> GetMapStateChangedEventsAsync() {
            return base.Channel.GetMapStateChangedEventsAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.Events.LayerContentChangedEvent[] GetLayerContentChangedEvents() {
            return base.Channel.GetLayerContentChangedEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.LayerContentChangedEvent[]> GetLayerContentChangedEventsAsync() {
            return base.Channel.GetLayerContentChangedEventsAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.Events.ConnectorActionEvent[] GetConnectorActionEvents() {
            return base.Channel.GetConnectorActionEvents();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Events.ConnectorActionEvent[]> GetConnectorActionEventsAsync() {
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
        
        public Ixvetia.Shared.Enums.WorkflowType GetWorkflowType() {
            return base.Channel.GetWorkflowType();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.Shared.Enums.WorkflowType> GetWorkflowTypeAsync() {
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
