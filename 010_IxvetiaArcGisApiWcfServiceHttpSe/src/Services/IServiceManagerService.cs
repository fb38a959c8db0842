/*
 * WCF service contract for the service manager. Its operations renew, clear and read service
 * lists, build maps from a UMDB URL or stored service info, list ArcGIS services and print
 * templates, and read, create and update portal web maps and items. Most operations take a
 * ConfigurationProfile, and all of them declare ServiceFault as their fault contract, so the
 * service can send ServiceFault faults to clients. Most operations return tasks and run
 * asynchronously on the service side.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.Shared;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;


namespace Ixvetia.ArcGisApi.WcfService.HttpService.Services
{
    [ServiceContract]
    public interface IServiceManagerService: Ixvetia.ArcGisApi.WcfService.Services.IBaseService
    {
        /// <summary>
        /// Examines the version of the executing api.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        double PingApiVersion();
        
        /// <summary>
        /// Takes the caller's current services and a forceReload flag, and returns a pair of
        /// service lists.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Tuple<List<BaseServiceInfo>, List<BaseServiceInfo>> RenewServiceList(ConfigurationProfile profile, List<BaseServiceInfo> services, bool forceReload);
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void ClearServiceList();
        /// <summary>
        /// Credentials are passed on each call, along with both the UMDB service URL and the target
        /// URL, the same shape as the second IServiceFactory.GetService overload.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Task<Map> GetMapByUmdbUrl(ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password);
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Task<Map> GetMapByServiceInfo(ConfigurationProfile profile, BaseServiceInfo serviceInfo);
        /// <summary>
        /// The password parameter is named passwordDecrypted, unlike the portalPassword parameters
        /// of the web map operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Task<ArcGisRestServices> GetArcGisServices(ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability);
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Task<WebMapCollection> GetWebMapsOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);

		/// <summary>
		/// Here webMapId comes before the portal arguments, while
		/// WebMapService.GetWebMapsOfUserById takes it last, so check positions when wiring the
		/// two.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<WebMap> GetWebMapsOfUserById(ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword);
		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
        Task<AgolFolderCollection> GetAgolFoldersOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);

		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<AgolItemCollection> GetAgolItemsOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword);

		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<PrintTemplateCollection> GetPrintTemplates(ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe);


		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<AgolItem> GetAgolItemsOfUserById(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string agolItemId);

		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<WebMapWoProject> CreateProjectFromWebMap(ConfigurationProfile configurationProfile, string portalUrl, string portalUsername, string portalPassword, string webMapId);

		/// <summary>
		/// After the profile, the parameters follow the same order as
		/// WebMapService.CreateNewWebMap.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<WebMapEditResult> CreateWebMap(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView);

		/// <summary>
		/// After the profile, the parameters line up with WebMapService.UpdateWebMap. Unlike
		/// CreateWebMap, no folder is taken.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(ServiceFault))]
		Task<WebMapEditResult> UpdateWebMap(ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView);
	}
}
