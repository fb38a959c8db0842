namespace Ixvetia.ArcGisApi.WcfClient.ServiceManagerServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceManagerServiceReference.IServiceManagerService")]
    public interface IServiceManagerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/PingApiVersion", ReplyAction="http://tempuri.org/IServiceManagerService/PingApiVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/PingApiVersionServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        double PingApiVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/PingApiVersion", ReplyAction="http://tempuri.org/IServiceManagerService/PingApiVersionResponse")]
        System.Threading.Tasks.Task<double> PingApiVersionAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/RenewServiceList", ReplyAction="http://tempuri.org/IServiceManagerService/RenewServiceListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/RenewServiceListServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        System.Tuple<Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[], Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[]> RenewServiceList(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[] services, bool forceReload);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/RenewServiceList", ReplyAction="http://tempuri.org/IServiceManagerService/RenewServiceListResponse")]
        System.Threading.Tasks.Task<System.Tuple<Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[], Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[]>> RenewServiceListAsync(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo[] services, bool forceReload);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/ClearServiceList", ReplyAction="http://tempuri.org/IServiceManagerService/ClearServiceListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/ClearServiceListServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        void ClearServiceList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/ClearServiceList", ReplyAction="http://tempuri.org/IServiceManagerService/ClearServiceListResponse")]
        System.Threading.Tasks.Task ClearServiceListAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetMapByUmdbUrl", ReplyAction="http://tempuri.org/IServiceManagerService/GetMapByUmdbUrlResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetMapByUmdbUrlServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.Map GetMapByUmdbUrl(Ixvetia.Shared.ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetMapByUmdbUrl", ReplyAction="http://tempuri.org/IServiceManagerService/GetMapByUmdbUrlResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map> GetMapByUmdbUrlAsync(Ixvetia.Shared.ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetMapByServiceInfo", ReplyAction="http://tempuri.org/IServiceManagerService/GetMapByServiceInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetMapByServiceInfoServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.ArcGisOnlineHostedServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.ArcGisServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.BaseOgcMapserviceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.BingServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.JdbcServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.OsmServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.WfsServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.WmsServiceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceInfo.WmtsServiceInfo))]
        Ixvetia.ArcGisApi.Model.Map GetMapByServiceInfo(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo serviceInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetMapByServiceInfo", ReplyAction="http://tempuri.org/IServiceManagerService/GetMapByServiceInfoResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.Map> GetMapByServiceInfoAsync(Ixvetia.Shared.ConfigurationProfile profile, Ixvetia.ArcGisApi.Model.ServiceInfo.BaseServiceInfo serviceInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetArcGisServices", ReplyAction="http://tempuri.org/IServiceManagerService/GetArcGisServicesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetArcGisServicesServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.ArcGisRestServices GetArcGisServices(Ixvetia.Shared.ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetArcGisServices", ReplyAction="http://tempuri.org/IServiceManagerService/GetArcGisServicesResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.ArcGisRestServices> GetArcGisServicesAsync(Ixvetia.Shared.ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetWebMapsOfUser", ReplyAction="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebMapCollection GetWebMapsOfUser(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetWebMapsOfUser", ReplyAction="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapCollection> GetWebMapsOfUserAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserById", ReplyAction="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserByIdServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebMap GetWebMapsOfUserById(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserById", ReplyAction="http://tempuri.org/IServiceManagerService/GetWebMapsOfUserByIdResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMap> GetWebMapsOfUserByIdAsync(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetAgolFoldersOfUser", ReplyAction="http://tempuri.org/IServiceManagerService/GetAgolFoldersOfUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetAgolFoldersOfUserServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.AgolFolderCollection GetAgolFoldersOfUser(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetAgolFoldersOfUser", ReplyAction="http://tempuri.org/IServiceManagerService/GetAgolFoldersOfUserResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.AgolFolderCollection> GetAgolFoldersOfUserAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUser", ReplyAction="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.AgolItemCollection GetAgolItemsOfUser(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUser", ReplyAction="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.AgolItemCollection> GetAgolItemsOfUserAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetPrintTemplates", ReplyAction="http://tempuri.org/IServiceManagerService/GetPrintTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetPrintTemplatesServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.PrintTemplateCollection GetPrintTemplates(Ixvetia.Shared.ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetPrintTemplates", ReplyAction="http://tempuri.org/IServiceManagerService/GetPrintTemplatesResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.PrintTemplateCollection> GetPrintTemplatesAsync(Ixvetia.Shared.ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserById", ReplyAction="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserByIdServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.AgolItem GetAgolItemsOfUserById(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string agolItemId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserById", ReplyAction="http://tempuri.org/IServiceManagerService/GetAgolItemsOfUserByIdResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.AgolItem> GetAgolItemsOfUserByIdAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string agolItemId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/CreateProjectFromWebMap", ReplyAction="http://tempuri.org/IServiceManagerService/CreateProjectFromWebMapResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/CreateProjectFromWebMapServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebMapWoProject CreateProjectFromWebMap(Ixvetia.Shared.ConfigurationProfile configurationProfile, string portalUrl, string portalUsername, string portalPassword, string webMapId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/CreateProjectFromWebMap", ReplyAction="http://tempuri.org/IServiceManagerService/CreateProjectFromWebMapResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapWoProject> CreateProjectFromWebMapAsync(Ixvetia.Shared.ConfigurationProfile configurationProfile, string portalUrl, string portalUsername, string portalPassword, string webMapId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/CreateWebMap", ReplyAction="http://tempuri.org/IServiceManagerService/CreateWebMapResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/CreateWebMapServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebMapEditResult CreateWebMap(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/CreateWebMap", ReplyAction="http://tempuri.org/IServiceManagerService/CreateWebMapResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapEditResult> CreateWebMapAsync(Ixvetia.Shared.ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/UpdateWebMap", ReplyAction="http://tempuri.org/IServiceManagerService/UpdateWebMapResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Ixvetia.ArcGisApi.Model.ServiceFault), Action="http://tempuri.org/IServiceManagerService/UpdateWebMapServiceFaultFault", Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Ixvetia.ArcGisApi.Model.WebMapEditResult UpdateWebMap(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceManagerService/UpdateWebMap", ReplyAction="http://tempuri.org/IServiceManagerService/UpdateWebMapResponse")]
        System.Threading.Tasks.Task<Ixvetia.ArcGisApi.Model.WebMapEditResult> UpdateWebMapAsync(Ixvetia.Shared.ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView);
    }
}
