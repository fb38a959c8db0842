/*
 * Connects an ArcGIS REST service to a Map through the WebOffice REST ArcGIS services client.
 * UpdateMap and UpdateMapAsync follow the same steps: reset Map from GetMapBasics, fetch the
 * service description through a shared 60-second cache keyed by REST URL, HttpKey and language,
 * throw on a null result, then map the DTO onto Map. GetServices lists every service on a host and
 * turns any failure into an error result instead of an exception.
 */
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.CLib;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Api;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    public class ArcGisService : BaseService<ArcGisServiceInfo>
    {
        /// <summary>
        /// Static, so every ArcGisService instance shares cached availability responses for 60
        /// seconds; ClearSharedResponseCache empties it for all of them at once.
        /// </summary>
        private static readonly SharedResponseCache<WebOffice.Rest.Model.ArcGisServiceDto> _ServiceResponseCache = new SharedResponseCache<WebOffice.Rest.Model.ArcGisServiceDto>(System.TimeSpan.FromSeconds(60), null);

        public static void ClearSharedResponseCache()
        {
            _ServiceResponseCache.Clear();
        }

        public ArcGisService(IApiHttpService api, ArcGisServiceInfo serviceInfo, IWebauthorArcgisServicesApi serviceApi = null)
            : base(api, serviceInfo)
        {
            serviceApi ??= new WebauthorArcgisServicesApi(ApiClientConfiguration);
            WebauthorArcgisServicesApi = serviceApi;
        }

        public virtual IWebauthorArcgisServicesApi WebauthorArcgisServicesApi { get; private set; }

        public override MapType MapType => MapType.ArcGisRestMap;

        /// <summary>
        /// An Uri ending in "FeatureServer" in any casing sets HttpIsFeatureService to true, while
        /// ".../MapServer" or a null Uri gives false, because the `== true` turns a null result
        /// into false.
        /// </summary>
        public override Map GetMapBasics(Map m = null)
        {
            m = base.GetMapBasics(m);
            m.HttpIsFeatureService = m?.Uri?.ToLower()?.EndsWith("featureserver") == true;
            return m;
        }

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics();
            var language = GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language);
            // On a cache miss the lambda calls the API with the password passed through
            // CFacade().EP, or null when it is empty; the response is kept under the shared key,
            // so later calls with the same key inside 60 seconds skip the request.
            var response = await _ServiceResponseCache.GetOrFetchAsync(GetSharedResponseKey(language), () => WebauthorArcgisServicesApi.CheckServiceAvailabilityAsync(_Info.Url, _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN, false), language, 90));
            if (response == null)
            {
                throw new ApiException($"{nameof(ArcGisService)}.{nameof(UpdateMap)}(): {_Info.Url} throws empty result on {BaseRestUrl}.");
            }

            new ArcGISServiceDtoMapper().MapArcGISServiceToMap(Map, response, _Api.GetIDByUri);
            return true;
        }

        public override bool UpdateMap()
        {
            Map = GetMapBasics();
            var language = GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language);
            var response = _ServiceResponseCache.GetOrFetch(GetSharedResponseKey(language), () => WebauthorArcgisServicesApi.CheckServiceAvailability(_Info.Url, _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN, false), language, 90));
            if (response == null)
            {
                throw new ApiException($"{nameof(ArcGisService)}.{nameof(UpdateMap)}(): {_Info.Url} throws empty result on {BaseRestUrl}.");
            }

            new ArcGISServiceDtoMapper().MapArcGISServiceToMap(Map, response, _Api.GetIDByUri);
            return true;
        }

        /// <summary>
        /// Builds the cache key from base REST URL, HttpKey and language, so the same service asked
        /// for in two languages is cached twice. For example "baseA", "keyB" and "de" give
        /// "baseA|keyB|de". An empty BaseRestUrl gives null instead of a key.
        /// </summary>
        internal string GetSharedResponseKey(string language)
        {
            var baseRestUrl = BaseRestUrl;
            if (string.IsNullOrEmpty(baseRestUrl))
            {
                return null;
            }

            return baseRestUrl + "|" + _Info.HttpKey + "|" + language;
        }

        /// <summary>
        /// Catches every exception, logs it with user, URL and API base path, and returns an
        /// ArcGisRestServices that carries ErrorMessage and Error from GetExceptionMap, so callers
        /// must check those fields.
        /// </summary>
        public async Task<ArcGisRestServices> GetServices(bool querySynSoeCapability)
        {
            try
            {
                return await GetServicesByApi(querySynSoeCapability);
            }
            catch (System.Exception ex)
            {
                var m = GetExceptionMap(ex);
                _Logger.Error("Error while retrieve services from " + _Info.Username + "@" + _Info.Url + " by " + WebauthorArcgisServicesApi.GetBasePath() + ": " + m.ErrorMessage);
                return new ArcGisRestServices() { ErrorMessage = m.ErrorMessage, Error = m.Error };
            }
        }

        /// <summary>
        /// Goes straight to GetAllByHostAsync with no shared cache, so each call issues a new
        /// request; the DTO list is converted by ServicesListDtoMapper.
        /// </summary>
        internal async Task<ArcGisRestServices> GetServicesByApi(bool querySynSoeCapability)
        {
            _Logger.Info("Trying to retrieve services from " + _Info.Username + "@" + _Info.Url + " by " + WebauthorArcgisServicesApi.GetBasePath());
            WebOffice.Rest.Model.ServiceListDto response = await WebauthorArcgisServicesApi.GetAllByHostAsync(_Info.Url, _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN, false), GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), querySynSoeCapability, null);

            return new ServicesListDtoMapper().MapServicesListDto(response);
        }

        public override string GetMapServiceName()
        {
            return GetArcGisMapServiceName();
        }
    }
}
