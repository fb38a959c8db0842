namespace Ixvetia.ArcGisApi.WcfClient.MapServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MapServiceClient : System.ServiceModel.ClientBase<IMapService>, IMapService {
        public MapServiceClient() {
        }
        
        public MapServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MapServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MapServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MapServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Ixvetia.ArcGisApi.Model.Map[] GetOpenedMap() {
            return base.Channel.GetOpenedMap();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map[]> GetOpenedMapAsync() {
            return base.Channel.GetOpenedMapAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.Map GetOpenedMapById(System.Guid id, bool isSynchroniseTocFirst) {
            return base.Channel.GetOpenedMapById(id, isSynchroniseTocFirst);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map> GetOpenedMapByIdAsync(System.Guid id, bool isSynchroniseTocFirst) {
            return base.Channel.GetOpenedMapByIdAsync(id, isSynchroniseTocFirst);
        }
        
        public Ixvetia.ArcGisApi.Model.Map GetSelectedMap() {
            return base.Channel.GetSelectedMap();
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map> GetSelectedMapAsync() {
            return base.Channel.GetSelectedMapAsync();
        }
        
        public double PingApiVersion() {
            return base.Channel.PingApiVersion();
        }
        
        public System.Threading.Tasks.Task<double> PingApiVersionAsync() {
            return base.Channel.PingApiVersionAsync();
        }
        
        public void SynchroniseMapExtent() {
            base.Channel.SynchroniseMapExtent();
        }
        
        public System.Threading.Tasks.Task SynchroniseMapExtentAsync() {
            return base.Channel.SynchroniseMapExtentAsync();
        }
    }
}
