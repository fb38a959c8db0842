namespace Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference {
    using System;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    using Ixvetia.ArcGisApi.WcfService;
    
    using Ixvetia.ArcGisApi.Model;
    
    using Ixvetia.ArcGisApi.Model.ServiceInfo;
    
    using Ixvetia.Shared;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceManagerServiceClient : System.ServiceModel.ClientBase<IServiceManagerService>, IServiceManagerService {
        public ServiceManagerServiceClient() {
        }
        
        public ServiceManagerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceManagerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceManagerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceManagerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public double PingApiVersion() {
            return base.Channel.PingApiVersion();
        }
        
        public System.Threading.Tasks.Task<double> PingApiVersionAsync() {
            return base.Channel.PingApiVersionAsync();
        }
        
        public System.Tuple<Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[], Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[]> RenewServiceList(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[] services, bool forceReload) {
            return base.Channel.RenewServiceList(profile, services, forceReload);
        }
        
        public System.Threading.Tasks.Task<System.Tuple<Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[], Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[]>> RenewServiceListAsync(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[] services, bool forceReload) {
            return base.Channel.RenewServiceListAsync(profile, services, forceReload);
        }
        
        public void ClearServiceList() {
            base.Channel.ClearServiceList();
        }
        
        public System.Threading.Tasks.Task ClearServiceListAsync() {
            return base.Channel.ClearServiceListAsync();
        }
        
        public Ixvetia.ArcGisApi.Model.Map GetMapByUmdbUrl(Ixvetia.Shared.ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password) {
            return base.Channel.GetMapByUmdbUrl(profile, umdbServiceUrl, url, username, password);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map> GetMapByUmdbUrlAsync(Ixvetia.Shared.ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password) {
            return base.Channel.GetMapByUmdbUrlAsync(profile, umdbServiceUrl, url, username, password);
        }
        
        public Ixvetia.ArcGisApi.Model.Map GetMapByServiceInfo(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo serviceInfo) {
            return base.Channel.GetMapByServiceInfo(profile, serviceInfo);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map> GetMapByServiceInfoAsync(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo serviceInfo) {
            return base.Channel.GetMapByServiceInfoAsync(profile, serviceInfo);
        }
        
        public Ixvetia.ArcGisApi.Model.ArcGisRestServices GetArcGisServices(Ixvetia.Shared.ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability) {
            return base.Channel.GetArcGisServices(profile, url, username, passwordDecrypted, querySynSoeCapability);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.ArcGisRestServices> GetArcGisServicesAsync(Ixvetia.Shared.ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability) {
            return base.Channel.GetArcGisServicesAsync(profile, url, username, passwordDecrypted, querySynSoeCapability);
        }
        
        public Ixvetia.ArcGisApi.Model.WebMapCollection GetWebMapsOfUser(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetWebMapsOfUser(profile, portalUrl, portalUsername, portalPassword);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapCollection> GetWebMapsOfUserAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetWebMapsOfUserAsync(profile, portalUrl, portalUsername, portalPassword);
        }
        
        public Ixvetia.ArcGisApi.Model.WebMap GetWebMapsOfUserById(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetWebMapsOfUserById(profile, webMapId, portalUrl, portalUsername, portalPassword);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMap> GetWebMapsOfUserByIdAsync(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetWebMapsOfUserByIdAsync(profile, webMapId, portalUrl, portalUsername, portalPassword);
        }
        
        public Ixvetia.ArcGisApi.Model.AgolFolderCollection GetAgolFoldersOfUser(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetAgolFoldersOfUser(profile, portalUrl, portalUsername, portalPassword);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.AgolFolderCollection> GetAgolFoldersOfUserAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetAgolFoldersOfUserAsync(profile, portalUrl, portalUsername, portalPassword);
        }
        
        public Ixvetia.ArcGisApi.Model.AgolItemCollection GetAgolItemsOfUser(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetAgolItemsOfUser(profile, portalUrl, portalUsername, portalPassword);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.AgolItemCollection> GetAgolItemsOfUserAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword) {
            return base.Channel.GetAgolItemsOfUserAsync(profile, portalUrl, portalUsername, portalPassword);
        }
        
        public Ixvetia.ArcGisApi.Model.PrintTemplateCollection GetPrintTemplates(Ixvetia.Shared.ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe) {
            return base.Channel.GetPrintTemplates(configurationProfile, hostUrl, username, password, isSoe);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.PrintTemplateCollection> GetPrintTemplatesAsync(Ixvetia.Shared.ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe) {
            return base.Channel.GetPrintTemplatesAsync(configurationProfile, hostUrl, username, password, isSoe);
        }
        
        public Ixvetia.ArcGisApi.Model.AgolItem GetAgolItemsOfUserById(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string agolItemId) {
            return base.Channel.GetAgolItemsOfUserById(profile, portalUrl, portalUsername, portalPassword, agolItemId);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.AgolItem> GetAgolItemsOfUserByIdAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string agolItemId) {
            return base.Channel.GetAgolItemsOfUserByIdAsync(profile, portalUrl, portalUsername, portalPassword, agolItemId);
        }
        
        public Ixvetia.ArcGisApi.Model.WebMapWoProject CreateProjectFromWebMap(Ixvetia.Shared.ConfigurationProfile configurationProfile, string portalUrl, string portalUsername, string portalPassword, string webMapId) {
            return base.Channel.CreateProjectFromWebMap(configurationProfile, portalUrl, portalUsername, portalPassword, webMapId);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapWoProject> CreateProjectFromWebMapAsync(Ixvetia.Shared.ConfigurationProfile configurationProfile, string portalUrl, string portalUsername, string portalPassword, string webMapId) {
            return base.Channel.CreateProjectFromWebMapAsync(configurationProfile, portalUrl, portalUsername, portalPassword, webMapId);
        }
        
        public Ixvetia.ArcGisApi.Model.WebMapEditResult CreateWebMap(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView) {
            return base.Channel.CreateWebMap(profile, portalUrl, portalUsername, portalPassword, title, description, folder, tags, summary, project, mapView);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapEditResult> CreateWebMapAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView) {
            return base.Channel.CreateWebMapAsync(profile, portalUrl, portalUsername, portalPassword, title, description, folder, tags, summary, project, mapView);
        }
        
        public Ixvetia.ArcGisApi.Model.WebMapEditResult UpdateWebMap(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView) {
            return base.Channel.UpdateWebMap(profile, webMapId, portalUrl, portalUsername, portalPassword, title, description, tags, summary, project, mapView);
        }
        
        public System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapEditResult> UpdateWebMapAsync(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView) {
            return base.Channel.UpdateWebMapAsync(profile, webMapId, portalUrl, portalUsername, portalPassword, title, description, tags, summary, project, mapView);
        }
    }
}
