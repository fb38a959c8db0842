#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Factory;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;

#endregion

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Services
{
    /// <summary>
    ///     Implementation of the IServiceManagerService interface.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ServiceManagerService : BaseService, IServiceManagerService
    {
        /// <summary>
        /// Shared state for every call: the service list, the active profile and the last
        /// synchronised maps.
        /// </summary>
        private IApiHttpService _Api;
        private IPrintingFactory _PrintingFactory;
        private IAgolServiceFactory _WebMapServiceFactory;

        private IServiceFactory _ServiceFactory;
        private readonly SemaphoreSlim _ProfileLock = new SemaphoreSlim(1, 1);


        /// <summary>
        /// api is required and used without a null check. The factories are optional and fall back
        /// to the default implementations, so tests can inject their own.
        /// </summary>
        public ServiceManagerService(IApiHttpService api, IServiceFactory serviceFactory = null, IAgolServiceFactory webMapFactory = null, IPrintingFactory printingFactory = null)
        {
            _ServiceFactory = serviceFactory ?? new ServiceFactory();
            _Api = api;
            _WebMapServiceFactory = webMapFactory ?? new AgolServiceFactory();
            _PrintingFactory = printingFactory ?? new PrintingFactory();
        }

        /// <summary>
        ///     Returns the version of the WCF api.
        /// </summary>
        /// <returns></returns>
        public double PingApiVersion()
        {
            return (double) Configuration.WcfApiVersion;
        }

        /// <summary>
        ///     Clears shared response cache and remove all services.
        /// </summary>
        public void ClearServiceList()
        {
            // A null profile keeps the current one. The empty list removes every service and adds
            // none.
            RenewServiceList(null, new List<BaseServiceInfo>(), false);
        }

        /// <summary>
        ///     Takes a list of service names that should be kept in memory and removes all services that are not on this list.
        ///     Services that are on the list and not on the current services list are added.
        ///     Returns Tuple with added and removed service infos.
        /// </summary>
        /// <param name="services"></param>
        /// <param name="profile"></param>
        /// <param name="forceReload"></param>
        /// <returns></returns>
        public Tuple<List<BaseServiceInfo>, List<BaseServiceInfo>> RenewServiceList(ConfigurationProfile profile, List<BaseServiceInfo> services, bool forceReload)
        {
            // A null profile leaves the previously set profile in place.
            if (profile != null)
            {
                _ProfileLock.Wait();
                try
                {
                    _Api.ConfigurationProfile = profile;
                }
                finally
                {
                    _ProfileLock.Release();
                }
            }

            // Only a forced reload empties the shared response cache.
            if (forceReload)
            {
                ArcGisService.ClearSharedResponseCache();
            }

            var addedRemoved = new Tuple<List<BaseServiceInfo>, List<BaseServiceInfo>>(new List<BaseServiceInfo>(), new List<BaseServiceInfo>());
            _Api.LastServiceRefreshTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
            var needsReload = new List<BaseServiceInfo>();
            // The instance is single and serves calls concurrently, so every access to the list is
            // locked. Iterating over a ToList snapshot lets items be removed from the live list
            // inside the loop without invalidating the enumeration.
            lock (_Api.Services)
            {
                _Api.Services.ToList().ForEach(s =>
                {
                    if (_Api.Services.Contains(s) && s.IsForceReload)
                    {
                        // Records which old services were still waiting for a forced reload, so
                        // the flag can be carried over to an equal entry in the new list.
                        needsReload.Add(s);
                    }

                    _Api.Services.Remove(s);
                    // Every previous service is reported as removed, including ones that are added
                    // again below. A service kept across the call therefore appears in both result
                    // lists.
                    addedRemoved.Item2.Add(s);
                });
            }

            services.ForEach(s =>
            {
                lock (_Api.Services)
                {
                    // The list was emptied above, so within this call this only finds a service
                    // already added by this loop. A duplicate in the input list is added once.
                    if (_Api.Services.Contains(s))
                    {
                        // do nothing, just preserve already existing service
                    }
                    else
                    {
                        // The flag is only ever set here, never cleared, so a pending forced
                        // reload survives a renewal.
                        if (forceReload || needsReload.Contains(s))
                        {
                            s.IsForceReload = true;
                        }

                        // Each newly added service gets its own timestamp, taken after the refresh
                        // timestamp set above.
                        s.LastTimeUpdatedTimestampMs = TimeHelper.ToUnixTimestampMs();
                        _Api.Services.Add(s);
                        addedRemoved.Item1.Add(s);
                    }
                }
            });

            // Raised once after the whole list is rebuilt, not per service.
            _Api.TocOrMapsOrContentChanged();

            // Item1 holds the added services and Item2 the removed ones.
            return addedRemoved;
        }


        /// <summary>
        ///     Get all services of the given ARC GIS Server endpoint.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="username"></param>
        /// <param name="passwordDecrypted"></param>
        /// <param name="querySynSoeCapability"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public async Task<ArcGisRestServices> GetArcGisServices(ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability)
        {
            await _ProfileLock.WaitAsync();
            try
            {
                _Api.ConfigurationProfile = profile;
                // For an ArcGisServiceInfo the factory must return an ArcGisService; otherwise the
                // cast yields null and the call below throws.
                var service = _ServiceFactory.GetService(_Api, new ArcGisServiceInfo(url, username, passwordDecrypted)) as ArcGisService;

                return await service.GetServices(querySynSoeCapability);
            }
            finally
            {
                _ProfileLock.Release();
            }
        }

        /// <summary>
        ///     Returns a Map object for the given service name.
        ///     In case the service has not been registered yet, it does this now.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="serviceInfo"></param>
        /// <returns></returns>
        /// <exception cref="ArcGisServerException">Thrown if Map object could not be returned.</exception>
        public async Task<Map> GetMapByServiceInfo(ConfigurationProfile profile, BaseServiceInfo serviceInfo)
        {
            await _ProfileLock.WaitAsync();
            try
            {
                _Api.ConfigurationProfile = profile;
                // Reuses an already synchronised map when its HttpKey matches exactly (ordinal
                // comparison). Maps that carry an error are skipped, so they are fetched again. A null
                // map list skips the lookup.
                var service = _Api.LastSynchronisedMaps?.FirstOrDefault(m => !m.HasError && string.Equals(m.HttpKey, serviceInfo.HttpKey));
                if (service != null)
                {
                    return service;
                }

                return await GetMapByServiceInfo(_ServiceFactory.GetService(_Api, serviceInfo), serviceInfo.Url);
            }
            finally
            {
                _ProfileLock.Release();
            }
        }

        /// <summary>
        ///     Returns a Map object for the given UMDB Url.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="umdbServiceUrl"></param>
        /// <param name="url"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        /// <exception cref="ArcGisServerException">Thrown if Map object could not be returned.</exception>
        public async Task<Map> GetMapByUmdbUrl(ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password)
        {
            await _ProfileLock.WaitAsync();
            try
            {
                _Api.ConfigurationProfile = profile;
                // Same reuse as above, but a match is decided by name, map type and URI against the
                // UMDB URL.
                var service = _Api.LastSynchronisedMaps?.FirstOrDefault(m =>
                    !m.HasError && ArcGisServerUrlHelper.IsConnectorServiceSameAsUmdbService(m.Name, m.MapType, m.Uri, umdbServiceUrl));
                if (service != null)
                {
                    return service;
                }

                return await GetMapByServiceInfo(_ServiceFactory.GetService(_Api, umdbServiceUrl, url, username, password), umdbServiceUrl);
            }
            finally
            {
                _ProfileLock.Release();
            }
        }

        /// <summary>
        /// A failure during the update is returned as an error Map instead of being thrown. Only a
        /// null service, or an update that reports false, ends in an ArcGisServerException. The URL
        /// is used only for that message.
        /// </summary>
        private async Task<Map> GetMapByServiceInfo(IBaseService service, string umdbServiceUrl)
        {
            if (service != null)
            {
                try
                {
                    if (await service.UpdateMapAsync()) return service.Map;
                }
                catch (Exception ex)
                {
                    return service.GetExceptionMap(ex);
                }
            }

            // Error
            throw new ArcGisServerException("Unknown error for service " + umdbServiceUrl);
        }

        /// <summary>
        ///     Edits the WebMap with the given Id
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        /// <param name="title"></param>
        /// <param name="description"></param>
        /// <param name="tags"></param>
        /// <param name="summary"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public async Task<WebMapEditResult> UpdateWebMap(
            ConfigurationProfile profile,
            string webMapId,
            string portalUrl,
            string portalUsername,
            string portalPassword,
            string title,
            string description,
            string tags,
            string summary,
            string project,
            string mapView
        )
        {
            // Failures are returned inside the result object rather than thrown, so the caller
            // always receives data it can display. The same pattern is used by every portal and
            // printing call below.
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).UpdateWebMap(webMapId, portalUrl, portalUsername, portalPassword, title, description, tags, summary, project, mapView);
            }
            catch (Exception ex)
            {
                return new WebMapEditResult
                {
                    Error = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item1,
                    ErrorMessage = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item2
                };
            }
        }

        /// <summary>
        ///     Creates new WebMap and returns webMapId
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        /// <param name="title"></param>
        /// <param name="description"></param>
        /// <param name="tags"></param>
        /// <param name="summary"></param>
        /// <param name="project"></param>
        public async Task<WebMapEditResult> CreateWebMap(
            ConfigurationProfile profile,
            string portalUrl,
            string portalUsername,
            string portalPassword,
            string title,
            string description,
            string folder,
            string tags,
            string summary,
            string project,
            string mapView
        )
        {
            // The folder is passed through to the portal service unchanged.
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).CreateNewWebMap(portalUrl, portalUsername, portalPassword, title, description, folder, tags, summary, project, mapView);
            }
            catch (Exception ex)
            {
                return new WebMapEditResult
                    {Error = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item1, ErrorMessage = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item2};
            }
        }

        /// <summary>
        ///     Returns list of Webmaps for user
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        public async Task<WebMapCollection> GetWebMapsOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword)
        {
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).GetWebMapsOfUser(portalUrl, portalUsername, portalPassword);
            }
            catch (Exception ex)
            {
                // On failure the collection itself carries the error.
                return _WebMapServiceFactory.GetWebMapService(profile).GetExceptionWebMapCollection(ex);
            }
        }


        /// <summary>
        ///     Returns list of AgolFolders for user
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        public async Task<AgolFolderCollection> GetAgolFoldersOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword)
        {
            try
            {
                // Folders and items come from the item service, not the web map service.
                return await _WebMapServiceFactory.GetAgolItemService(profile).GetAgolFoldersOfUser(portalUrl, portalUsername, portalPassword);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetAgolItemService(profile).GetExceptionAgolFolderCollection(ex);
            }
        }

        /// <summary>
        ///     Returns Project created from Webmap
        /// </summary>
        /// <param name="configurationProfile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        /// <param name="webMapId"></param>
        public async Task<WebMapWoProject> CreateProjectFromWebMap(ConfigurationProfile configurationProfile, string portalUrl, string portalUsername, string portalPassword, string webMapId)
        {
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(configurationProfile).CreateProjectFromWebMap(portalUrl, portalUsername, portalPassword, webMapId);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetWebMapService(configurationProfile).GetExceptionCreateProjectFromWebMap(ex);
            }
        }

        /// <summary>
        ///     Returns list of PrintTemplates.
        /// </summary>
        /// <param name="configurationProfile"></param>
        /// <param name="hostUrl"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="isSoe"></param>
        public async Task<PrintTemplateCollection> GetPrintTemplates(ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe)
        {
            try
            {
                // The isSoe flag is passed through and decides which kind of print service is
                // queried.
                return await _PrintingFactory.GetPrintingTemplateService(configurationProfile).GetTemplates(hostUrl, username, password, isSoe);
            }
            catch (Exception ex)
            {
                return _PrintingFactory.GetPrintingTemplateService(configurationProfile).GetPrintTemplatesException(ex);
            }
        }


        /// <summary>
        ///     Returns list of AgolItems for user
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        public async Task<AgolItemCollection> GetAgolItemsOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword)
        {
            try
            {
                return await _WebMapServiceFactory.GetAgolItemService(profile).GetAgolItemsOfUser(portalUrl, portalUsername, portalPassword);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetAgolItemService(profile).GetExceptionAgolItemCollection(ex);
            }
        }

        /// <summary>
        ///     Returns  AgolItem by Id for user
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        /// <param name="agolId"></param>
        public async Task<AgolItem> GetAgolItemsOfUserById(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string agolId)
        {
            try
            {
                return await _WebMapServiceFactory.GetAgolItemService(profile).GetAgolItemsOfUserById(portalUrl, portalUsername, portalPassword, agolId);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetAgolItemService(profile).GetExceptionAgolItem(ex);
            }
        }

        /// <summary>
        ///     Returns  WebMap by Id for user
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"></param>
        /// <param name="portalPassword"></param>
        /// <param name="webMapId"></param>
        public async Task<WebMap> GetWebMapsOfUserById(ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword)
        {
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).GetWebMapsOfUserById(portalUrl, portalUsername, portalPassword, webMapId);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetWebMapService(profile).GetExceptionWebMap(ex);
            }
        }
    }
}
