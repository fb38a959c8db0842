/*
 * Wraps the generated WebOffice REST clients for web maps and for turning web maps into projects,
 * and maps their DTOs to model types through AgolMapper. Each public call passes the portal URL,
 * user name and password through to the client; a non-empty password is first run through
 * CFacade().EP, and an empty one is sent as null. Failures are not caught here. Callers pass the
 * caught exception to the GetException methods, which ask ServiceErrorHandler for an error type
 * and message, log it at debug level and return a model object that carries only that error.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Mapper;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared;
using System.Threading.Tasks;
using Ixvetia.WebOffice.Rest.Model;
using System.Linq;
using System;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.Shared.LoggerAdapter;
using log4net;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.AgolService
{
    public class WebMapService
    {
        /// <summary>
        /// Virtual with a private setter, so the client can be replaced only through the
        /// constructor or by overriding in a subclass.
        /// </summary>
        public virtual WebauthorAgolWebMapsApi WebMapsApi { get; private set; }
        public virtual WebauthorAgolWebmapsToProjectsApi WebauthorAgolWebmapsToProjectsApi { get; private set; }
        public IConfigurationProfileServiceSettings ConfigurationProfile { get; }
        /// <summary>
        /// Read from FeatureFlags on every access and passed to GetConfiguration together with
        /// MinimumRequiredVersion.
        /// </summary>
        public int MinimumRequiredDateWebMaps
        {
            get => FeatureFlags.MinWebOfficeRestVersionNeededForConvertWebMaps;
        }
        public int MinimumRequiredVersion
        {
            get => 0;
        }

        /// <summary>
        /// Expression-bodied, so a new configuration is built on every read from
        /// ConfigurationProfile, both version values and the shared Configuration timeout.
        /// </summary>
        public Ixvetia.WebOffice.Rest.Client.Configuration ApiClientConfiguration => BaseService<ArcGisServiceInfo>.GetConfiguration(ConfigurationProfile, MinimumRequiredVersion, MinimumRequiredDateWebMaps, Ixvetia.Shared.Configuration.TimeOutWCFClientServerManager);

        public WebMapService(IConfigurationProfileServiceSettings configurationProfile, 
            WebauthorAgolWebMapsApi webMapsApi = null,
            WebauthorAgolWebmapsToProjectsApi webauthorAgolWebmapsToProjectsApi = null)
        {
            // Must be assigned first, because the fallbacks below read ApiClientConfiguration,
            // which uses ConfigurationProfile. When both clients are omitted, the configuration is
            // built twice.
            ConfigurationProfile = configurationProfile;
            webMapsApi ??= new WebauthorAgolWebMapsApi(ApiClientConfiguration);
            webauthorAgolWebmapsToProjectsApi ??= new WebauthorAgolWebmapsToProjectsApi(ApiClientConfiguration);
            WebMapsApi = webMapsApi;
            WebauthorAgolWebmapsToProjectsApi = webauthorAgolWebmapsToProjectsApi;
        }

        public async Task<WebMapCollection> GetWebMapsOfUser(string portalUrl, string portalUsername, string portalPassword)
        {
            var result = await WebMapsApi.GetWebMapsByUserAsync(portalUrl, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));
            // A null response becomes an empty DTO and a null Webmaps list becomes an empty list,
            // so the caller gets an empty collection rather than null.
            if (result == null)
            {
                result = new WebMapsDto(null, new System.Collections.Generic.List<WarningDto>(), new System.Collections.Generic.List<WebMapDto>());
            }
            if (result.Webmaps == null)
                result.Webmaps = new System.Collections.Generic.List<WebMapDto>();
            return new WebMapCollection()
            {
                WebMaps = result != null ?
                (from m in result.Webmaps
                 select new AgolMapper().MapWebMap(m)).ToList() : new System.Collections.Generic.List<WebMap>()
            };
        }
        
        public async Task<WebMap> GetWebMapsOfUserById(string portalUrl, string portalUsername, string portalPassword, string webMapId)
        {
            // The client takes webMapId first, before the portal arguments.
            var result = await WebMapsApi.GetWebMapByIdAsync(webMapId, portalUrl, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));
            return new AgolMapper().MapWebMap(result);
        }

        public async Task<WebMapWoProject> CreateProjectFromWebMap(string portalUrl, string portalUsername, string portalPassword, string webMapId)
        {
            var result = await WebauthorAgolWebmapsToProjectsApi.CreateFromWebMapAsync(webMapId, portalUrl, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));
            return new AgolMapper().MapProject(result);
        }

        public async Task<WebMapEditResult> CreateNewWebMap(string portalUrl, string portalUsername, string portalPassword, string title, string description, string folder, string tags, string summary, string project, string mapView)
        {
            var result = await WebMapsApi.CreateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo(project, portalUrl, title, tags, description, summary, folder, mapView, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));

            // WebOffice reports the new map's id only in the Location header, and the last path
            // segment is taken: ".../webmaps/abc123" gives Id "abc123". Without that header, an
            // InternalServerError result is returned instead of throwing.
            if (result.Headers.ContainsKey("Location"))
            {
                var resultLocationString = result.Headers["Location"];
                return new WebMapEditResult()
                {
                    Id = resultLocationString.Split('/').LastOrDefault()
                };
            }
            else
            {
                return new WebMapEditResult()
                {
                    Error = MapErrorType.InternalServerError,
                    ErrorMessage = "No Location header set by WebOffice."
                };
            }
        }

        public async Task<WebMapEditResult> UpdateWebMap(string webMapId, string portalUrl, string portalUsername, string portalPassword, string title, string description, string tags, string summary, string project, string mapView)
        {
            // The response is discarded. Success is assumed once the call returns, and the result
            // echoes the given webMapId; errors surface as exceptions.
            await WebMapsApi.UpdateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo(webMapId, project, portalUrl, title, tags, description, summary, mapView, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));
            return new WebMapEditResult()
            {
                Id = webMapId
            };
        }
        /// <summary>
        /// Item1 is the error type and Item2 the message used by the builders below.
        /// </summary>
        public Tuple<MapErrorType, string> GetExceptionError(Exception ex)
        {
            return new ServiceErrorHandler().GetError(ex);
        }

        /// <summary>
        /// Unlike the other exception builders, this one sets ErrorMessage to the exception's own
        /// message (empty if null). The handler's message goes only to the debug log.
        /// </summary>
        public WebMap GetExceptionWebMap(Exception ex)
        {
            var error = GetExceptionError(ex);
            _Logger.Debug("WebMapService(): Error while retriving webmap: " + (error.Item2));
            return new WebMap()
            {
                ErrorMessage = ex.Message ?? "",
                Error = error.Item1
            };
        }

        public WebMapCollection GetExceptionWebMapCollection(Exception ex)
        {
            var error = GetExceptionError(ex);
            _Logger.Debug("WebMapService(): Error while retriving webmaps: " + (error.Item2));
            return new WebMapCollection()
            {
                ErrorMessage = error.Item2,
                Error = error.Item1
            };
        }

        internal WebMapWoProject GetExceptionCreateProjectFromWebMap(Exception ex)
        {
            var error = GetExceptionError(ex);
            _Logger.Debug("WebMapService(): Error while creating project from webmap: " + (error.Item2));
            return new WebMapWoProject()
            {
                ErrorMessage = error.Item2,
                Error = error.Item1
            };
        }
        /// <summary>
        /// Static, so one logger is shared by all instances.
        /// </summary>
        protected static ILog _Logger = new DefaultLoggerAdapter<WebMapService>();
    }
}
