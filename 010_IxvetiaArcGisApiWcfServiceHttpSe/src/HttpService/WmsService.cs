/*
 * Wraps WMS, WMTS and OpenStreetMap services as maps whose update only checks, through the
 * matching REST endpoint, that the remote service answers. Each update replaces Map via
 * GetMapBasics and forwards URL, header and language settings from the service info. It then
 * discards the response and returns true. WMS and WMTS send credentials with a timeout of 90; OSM
 * sends none and uses 60. WMS and WMTS derive from OgcService, while OSM derives from BaseService
 * directly.
 */
namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    using Api;
    using Shared.Enums;
    using System.Threading.Tasks;
    using WebOffice.Rest.Api;
    using ArcGisApi.Model.ServiceInfo;
    using Globalisation.Helper;
    using Model;
    using Shared;
    using Shared.CLib;

    public class WmsService : OgcService<WmsServiceInfo>
    {
        /// <summary>
        /// A null client is replaced by a default built from the inherited ApiClientConfiguration.
        /// </summary>
        public WmsService(IApiHttpService api, WmsServiceInfo serviceInfo,
            IWebauthorWmsServicesApi webauthorWmsServicesApi = null)
            : base(api, serviceInfo)
        {
            //--- REST API ---//
            if (webauthorWmsServicesApi == null)
            {
                webauthorWmsServicesApi = new WebauthorWmsServicesApi(ApiClientConfiguration);
            }
            WebauthorWmsServicesApi = webauthorWmsServicesApi;
        }

        public virtual IWebauthorWmsServicesApi WebauthorWmsServicesApi { get; private set; }

        public override MapType MapType => MapType.WmsMap;

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics();

            // Only availability is checked; no layers are mapped into Map. A non-empty password
            // goes through CFacade().EP, and an empty one is sent as null.
            await WebauthorWmsServicesApi.CheckAvailabilityAsyncWithHttpInfo(
                Url: _Info.Url, 
                HeaderUserAgent: _Info.HeaderUserAgent, 
                HeaderReferer:  _Info.HeaderReferer,
                Lang:GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                Username: _Info.Username,
                Password: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                connectionTimeout: 90);

            // Returns true whenever the call completes, without inspecting the response.
            return true;
        }

        /// <summary>
        /// Blocking twin of UpdateMapAsync with identical arguments; keep both in step.
        /// </summary>
        public override bool UpdateMap()
        {
            Map = GetMapBasics();

            WebauthorWmsServicesApi.CheckAvailabilityWithHttpInfo(
                Url: _Info.Url,
                HeaderUserAgent: _Info.HeaderUserAgent,
                HeaderReferer: _Info.HeaderReferer,
                Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                Username: _Info.Username,
                Password: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                connectionTimeout: 90);

            return true;
        }

        public override string GetMapServiceName()
        {
            // nameof ties the prefix to the class name, so renaming the class changes this name;
            // for Url "U" it yields "WmsService.U".
            return $"{nameof(WmsService)}.{_Info.Url}";
        }
    }

    /// <summary>
    /// Mirrors WmsService, differing only in the WMTS client and MapType.WmtsMap.
    /// </summary>
    public class WmtsService : OgcService<WmtsServiceInfo>
    {
        public WmtsService(IApiHttpService api, WmtsServiceInfo serviceInfo,
            IWebauthorWmtsServicesApi webauthorWmtsServicesApi = null)
            : base(api, serviceInfo)
        {          
            //--- REST API ---//
            if (webauthorWmtsServicesApi == null)
            {
                webauthorWmtsServicesApi = new WebauthorWmtsServicesApi(ApiClientConfiguration);
            }
            WebauthorWmtsServicesApi = webauthorWmtsServicesApi;
        }

        public virtual IWebauthorWmtsServicesApi WebauthorWmtsServicesApi { get; private set; }

        public override MapType MapType => MapType.WmtsMap;

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics();

            // Same availability-only check as the WMS variant, with the response discarded.
            await WebauthorWmtsServicesApi.CheckAvailabilityAsyncWithHttpInfo(
                Url: _Info.Url,
                HeaderUserAgent: _Info.HeaderUserAgent,
                HeaderReferer: _Info.HeaderReferer,
                Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                Username: _Info.Username,
                Password: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                connectionTimeout: 90);

            return true;
        }

        /// <summary>
        /// Synchronous form of UpdateMapAsync with the same arguments.
        /// </summary>
        public override bool UpdateMap()
        {
            Map = GetMapBasics();

            WebauthorWmtsServicesApi.CheckAvailabilityWithHttpInfo(
                Url: _Info.Url,
                HeaderUserAgent: _Info.HeaderUserAgent,
                HeaderReferer: _Info.HeaderReferer,
                Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                Username: _Info.Username,
                Password: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                connectionTimeout: 90);

            return true;
        }

        public override string GetMapServiceName()
        {
            // For Url "U" this yields "WmtsService.U".
            return $"{nameof(WmtsService)}.{_Info.Url}";
        }
    }

    /// <summary>
    /// Unlike the OGC services, the check sends no username or password but adds SubDomains and
    /// Checktile.
    /// </summary>
    public class OsmService : BaseService<OsmServiceInfo>
    {
        public OsmService(IApiHttpService api,
            OsmServiceInfo serviceInfo,
            //--- REST API ---//
            IWebauthorOsmServicesApi osmServiceApi = null) : base(api, serviceInfo)
        {
            if (osmServiceApi == null)
            {
                osmServiceApi = new WebauthorOsmServicesApi(ApiClientConfiguration);
            }
            WebAuthorOsmServicesApi = osmServiceApi;
        }

        public virtual IWebauthorOsmServicesApi WebAuthorOsmServicesApi { get; private set; }

        public override MapType MapType => MapType.OsmMap;

        public string RestUrl => BaseRestUrl + "webauthor/osm-services";

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics();

            // The timeout of 60 differs from the 90 used for WMS and WMTS; the response is
            // discarded.
            await WebAuthorOsmServicesApi.CheckAvailabilityAsyncWithHttpInfo(
                Url: _Info.Url,
                SubDomains: _Info.SubDomains,
                HeaderUserAgent: _Info.HeaderUserAgent,
                Checktile: _Info.Checktile,
                Lang:GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                connectionTimeout: 60);

            return true;
        }

        /// <summary>
        /// Blocking version of UpdateMapAsync with the same arguments.
        /// </summary>
        public override bool UpdateMap()
        {
            Map = GetMapBasics();

            WebAuthorOsmServicesApi.CheckAvailabilityWithHttpInfo(
                Url: _Info.Url,
                SubDomains: _Info.SubDomains,
                HeaderUserAgent: _Info.HeaderUserAgent,
                Checktile: _Info.Checktile,
                Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                connectionTimeout: 60);

            return true;
        }

        public override string GetMapServiceName()
        {
            // Ignores Url, so every OsmService instance reports the same name.
            return $"OpenStreetMap";
        }
    }

    /// <summary>
    /// Adds no members; it only constrains the info type to BaseOgcMapserviceInfo.
    /// </summary>
    public abstract class OgcService<T> : BaseService<T>
     where T : BaseOgcMapserviceInfo
    { 
        public OgcService(IApiHttpService api, T serviceInfo) : base(api, serviceInfo)
        { 
        }
    }
}
