/*
 * Acts as one WCF service instance, called concurrently, that manages the shared service list and
 * answers map, web map, portal item and print template requests. All calls share one
 * IApiHttpService, whose ConfigurationProfile is switched per request. _ProfileLock serialises
 * that switch and, in the map and ArcGIS service lookups, the whole awaited call, so another
 * request cannot change the profile partway through. RenewServiceList replaces the service list
 * under a lock on the Services collection and reports what was added and removed. The web map,
 * portal item and printing calls instead pass the profile to a factory and turn any exception into
 * a result object that carries the error.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.ArcGisApi.WcfService.HttpService.PrintingService.Factory;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Services
{
    /// <summary>
    /// One instance serves every call, and calls may run in parallel without a synchronisation
    /// context, so the shared state on _Api needs the locks used below.
    /// </summary>
    [ServiceBehavior(
       InstanceContextMode = InstanceContextMode.Single,
       ConcurrencyMode = ConcurrencyMode.Multiple,
       UseSynchronizationContext = false)]
    public class ServiceManagerService : BaseService, IServiceManagerService
    {
        private IApiHttpService _Api;
        private IServiceFactory _ServiceFactory;
        private IAgolServiceFactory _WebMapServiceFactory;
        private IPrintingFactory _PrintingFactory;
        /// <summary>
        /// A SemaphoreSlim with a count of 1 acts as an async mutex: unlike lock, it may be held
        /// across await.
        /// </summary>
        private readonly SemaphoreSlim _ProfileLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Only api is required; the factories default to concrete implementations when none are
        /// injected.
        /// </summary>
        public ServiceManagerService(IApiHttpService api, IServiceFactory serviceFactory = null, IAgolServiceFactory webMapFactory = null, IPrintingFactory printingFactory = null)
        {
            this._ServiceFactory = serviceFactory ?? new ServiceFactory();
            this._Api = api;
            this._WebMapServiceFactory = webMapFactory ?? new AgolServiceFactory();
            this._PrintingFactory = printingFactory ?? new PrintingFactory();
        }

        public double PingApiVersion()
        {
            return Configuration.WcfApiVersion;
        }

        /// <summary>
        /// A null profile leaves the current profile in place, and an empty list removes every
        /// service; the added/removed result is discarded.
        /// </summary>
        public void ClearServiceList()
        {
            RenewServiceList(null, new List<BaseServiceInfo>(), false);
        }

        /// <summary>
        /// Returns (added, removed). Every current service is removed, then each incoming one is
        /// added unless an equal one was already added, so duplicates in services count once.
        /// Example: current [A with IsForceReload, B], incoming [A, C, C], forceReload false gives
        /// removed [A, B] and added [A, C], with the incoming A marked IsForceReload because the
        /// old A was flagged before removal.
        /// </summary>
        public Tuple<List<BaseServiceInfo>, List<BaseServiceInfo>> RenewServiceList(ConfigurationProfile profile, List<BaseServiceInfo> services, bool forceReload)
        {
            if (profile != null)
            {
                // Held only for the assignment; the list update below is guarded by the Services
                // lock instead.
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
            var addedRemoved = new Tuple<List<BaseServiceInfo>, List<BaseServiceInfo>>(new List<BaseServiceInfo>(), new List<BaseServiceInfo>());

            // Stamped before the list changes, in UTC milliseconds.
            _Api.LastServiceRefreshTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);

            List<BaseServiceInfo> needsReload = new List<BaseServiceInfo>();

            lock (_Api.Services)
            {
                // Iterating a copy lets items be removed from the live collection inside the loop;
                // the force-reload flag is recorded before removal so it can be carried over to a
                // matching incoming service.
                _Api.Services.ToList().ForEach(s =>
                {
                    if (_Api.Services.Contains(s) && s.IsForceReload)
                    {
                        needsReload.Add(s);
                    }
                    _Api.Services.Remove(s);
                    addedRemoved.Item2.Add(s);
                }
                );
            }
            // Each item takes the lock separately, so other code that locks Services can run
            // between additions.
            services.ForEach(s =>
            {
                lock (_Api.Services)
                {
                    if (!_Api.Services.Contains(s))
                    {
                        // Contains uses the element equality of BaseServiceInfo, so an incoming
                        // object equal to a removed, flagged one inherits the flag.
                        if ((forceReload || needsReload.Contains(s)))
                        {
                            s.IsForceReload = true;
                        }
                        s.LastTimeUpdatedTimestampMs = TimeHelper.ToUnixTimestampMs();
                        _Api.Services.Add(s);
                        addedRemoved.Item1.Add(s);
                    }
                }
            });
            // Raised once after both phases, even when nothing changed.
            _Api.TocOrMapsOrContentChanged();

            return addedRemoved;
        }

        public async Task<ArcGisRestServices> GetArcGisServices(ConfigurationProfile profile, string url, string username, string passwordDecrypted, bool querySynSoeCapability)
        {
            // Held across the awaited fetch so the profile set here stays in effect until it
            // finishes; the finally block releases it even if the call throws.
            await _ProfileLock.WaitAsync();
            try
            {
                _Api.ConfigurationProfile = profile;
                return await (_ServiceFactory.GetService(_Api, new ArcGisServiceInfo(url, username, passwordDecrypted)) as ArcGisService).GetServices(querySynSoeCapability);
            }
            finally
            {
                _ProfileLock.Release();
            }

        }

        public async Task<Map> GetMapByServiceInfo(ConfigurationProfile profile, BaseServiceInfo serviceInfo)
        {
            await _ProfileLock.WaitAsync();
            try
            {
                _Api.ConfigurationProfile = profile;
                // A previously synchronised map with no error and the same HttpKey (ordinal string
                // comparison) is returned as is, with no new request; a null LastSynchronisedMaps
                // means there is no cache to check.
                var matchingLastMap = _Api.LastSynchronisedMaps?.FirstOrDefault(m => !m.HasError && string.Equals(m.HttpKey, serviceInfo.HttpKey));

                if (matchingLastMap != null) return matchingLastMap;

                return await GetMapByServiceInfo(_ServiceFactory.GetService(_Api, serviceInfo), serviceInfo.Url);
            }
            finally
            {
                _ProfileLock.Release();
            }
        }

        public async Task<Map> GetMapByUmdbUrl(ConfigurationProfile profile, string umdbServiceUrl, string url, string username, string password)
        {
            await _ProfileLock.WaitAsync();
            try
            {
                _Api.ConfigurationProfile = profile;
                // Here the cached match is found by comparing name, map type and URI against the
                // UMDB service URL through ArcGisServerUrlHelper.
                var matchingLastMap = _Api.LastSynchronisedMaps?.FirstOrDefault(m => !m.HasError && ArcGisServerUrlHelper.IsConnectorServiceSameAsUmdbService(m.Name, m.MapType, m.Uri, umdbServiceUrl));

                if (matchingLastMap != null) return matchingLastMap;

                return await GetMapByServiceInfo(_ServiceFactory.GetService(_Api, umdbServiceUrl, url, username, password), umdbServiceUrl);
            }
            finally
            {
                _ProfileLock.Release();
            }
        }

        /// <summary>
        /// Returns the refreshed map when UpdateMapAsync reports true, and an error map when it
        /// throws. A null service or a false result ends in an ArcGisServerException naming the
        /// URL, which the public callers do not catch.
        /// </summary>
        private async Task<Map> GetMapByServiceInfo(IBaseService service, string umdbServiceUrl)
        {
            if (service != null)
            {
                try
                {
                    if (await service.UpdateMapAsync())
                    {
                        return service.Map;
                    }
                }
                catch (Exception ex)
                {
                    return service.GetExceptionMap(ex);
                }
            }

            throw new ArcGisServerException("Unknown error for service " + umdbServiceUrl);
        }

        /// <summary>
        /// Any failure is turned into a WebMapEditResult carrying the error type (Item1) and
        /// message (Item2) from GetExceptionError. No profile lock is taken, because the profile
        /// goes to the factory rather than onto _Api.
        /// </summary>
        public async Task<WebMapEditResult> UpdateWebMap(ConfigurationProfile profile, string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView)
        {
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).UpdateWebMap(webMapId, portalUrl, portalUsername, portalPassword, title, description, tags, summary, project, mapView);
            }
            catch (Exception ex)
            {
                return new WebMapEditResult()
                {
                    Error = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item1,
                    ErrorMessage = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item2
                };
            }
        }

        public async Task<WebMapEditResult> CreateWebMap(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView)
        {
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).CreateNewWebMap(portalUrl, portalUsername, portalPassword, title, description, folder, tags, summary, project, mapView);
            }
            catch (Exception ex)
            {
                return new WebMapEditResult()
                {
                    Error = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item1,
                    ErrorMessage = _WebMapServiceFactory.GetWebMapService(profile).GetExceptionError(ex).Item2
                };
            }
        }

        public async Task<WebMapCollection> GetWebMapsOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword)
        {
            try
            {
                return await _WebMapServiceFactory.GetWebMapService(profile).GetWebMapsOfUser(portalUrl, portalUsername, portalPassword);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetWebMapService(profile).GetExceptionWebMapCollection(ex);
            }
        }

        public async Task<AgolFolderCollection> GetAgolFoldersOfUser(ConfigurationProfile profile, string portalUrl, string portalUsername, string portalPassword)
        {
            try
            {
                return await _WebMapServiceFactory.GetAgolItemService(profile).GetAgolFoldersOfUser(portalUrl, portalUsername, portalPassword);
            }
            catch (Exception ex)
            {
                return _WebMapServiceFactory.GetAgolItemService(profile).GetExceptionAgolFolderCollection(ex);
            }
        }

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
        /// Delegates to PrintingTemplateService.GetTemplates; its exceptions are logged and wrapped
        /// by GetPrintTemplatesException.
        /// </summary>
        public async Task<PrintTemplateCollection> GetPrintTemplates(ConfigurationProfile configurationProfile, string hostUrl, string username, string password, bool isSoe)
        {
            try
            {
                return await _PrintingFactory.GetPrintingTemplateService(configurationProfile).GetTemplates(hostUrl, username, password, isSoe);
            }
            catch (Exception ex)
            {
                return _PrintingFactory.GetPrintingTemplateService(configurationProfile).GetPrintTemplatesException(ex);
            }
        }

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
        /// webMapId moves from the first position to the last when passed to the service.
        /// </summary>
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
