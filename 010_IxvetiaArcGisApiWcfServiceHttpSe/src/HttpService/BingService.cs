/*
 * Checks that a Bing Maps layer is reachable and prepares its Map. UpdateMap and UpdateMapAsync
 * mirror each other: reset Map from GetMapBasics, copy the token onto it, then pick one of three
 * availability calls based on BingMapType. The API responses are discarded, so success just means
 * the selected call did not throw. Unlike the ArcGIS and WFS services, nothing from the response
 * is mapped onto Map.
 */
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.CLib;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Api;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    public class BingService : BaseService<BingServiceInfo>
    {
        /// <summary>
        /// These three strings are the only BingMapType values the switch statements accept; a
        /// match needs the exact text and casing.
        /// </summary>
        public const string BING_MAP_TYPE_AERIAL = "Bing Maps Aerial";
        public const string BING_MAP_TYPE_HYBRID = "Bing Maps Hybrid";
        public const string BING_MAP_TYPE_ROADS = "Bing Maps Roads";

        public virtual IWebauthorBingServicesApi WebAuthorBingServicesApi { get; private set; }

        public BingService(IApiHttpService api, BingServiceInfo serviceInfo, IWebauthorBingServicesApi bingServiceApi = null)
            : base(api, serviceInfo)
        {
            bingServiceApi ??= new WebauthorBingServicesApi(ApiClientConfiguration);
            WebAuthorBingServicesApi = bingServiceApi;
        }

        public override MapType MapType => MapType.BingMap;

        /// <summary>
        /// The token handed to the API is passed through CFacade().EP, or null when empty; 60 is
        /// passed as the last argument of each availability call.
        /// </summary>
        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics();
            // Map.HttpToken gets the token exactly as stored in _Info, not the CFacade().EP result
            // sent to the API.
            Map.HttpToken = _Info.Token;
            switch (_Info.BingMapType)
            {
                case BING_MAP_TYPE_AERIAL:
                    await WebAuthorBingServicesApi.CheckAvailabilityAerialAsyncWithHttpInfoAsync(
                        string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, Environment.WO_ADMIN, false),
                        _Info.HeaderUserAgent,
                        GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        60);
                    break;
                case BING_MAP_TYPE_HYBRID:
                    await WebAuthorBingServicesApi.CheckAvailabilityHybridAsyncWithHttpInfoAsync(
                        string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, Environment.WO_ADMIN, false),
                        _Info.HeaderUserAgent,
                        GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        60);
                    break;
                case BING_MAP_TYPE_ROADS:
                    await WebAuthorBingServicesApi.CheckAvailabilityRoadsAsyncWithHttpInfoAsync(
                        string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, Environment.WO_ADMIN, false),
                        _Info.HeaderUserAgent,
                        GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        60);
                    break;
                // Map has already been replaced and given the token by this point, so an unknown
                // type throws after those changes are made.
                default:
                    throw new ApiException("Bing Map Type " + _Info.BingMapType + " is not implemented.");
            }
            return true;
        }

        /// <summary>
        /// Synchronous twin of UpdateMapAsync with the same branches and arguments; any edit to one
        /// branch set has to be repeated in the other.
        /// </summary>
        public override bool UpdateMap()
        {
            Map = GetMapBasics();
            Map.HttpToken = _Info.Token;
            switch (_Info.BingMapType)
            {
                case BING_MAP_TYPE_AERIAL:
                    WebAuthorBingServicesApi.CheckAvailabilityAerialAsyncWithHttpInfo(
                        string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, Environment.WO_ADMIN, false),
                        _Info.HeaderUserAgent,
                        GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        60);
                    break;
                case BING_MAP_TYPE_HYBRID:
                    WebAuthorBingServicesApi.CheckAvailabilityHybridAsyncWithHttpInfo(
                        string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, Environment.WO_ADMIN, false),
                        _Info.HeaderUserAgent,
                        GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        60);
                    break;
                case BING_MAP_TYPE_ROADS:
                    WebAuthorBingServicesApi.CheckAvailabilityRoadsAsyncWithHttpInfo(
                        string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, Environment.WO_ADMIN, false),
                        _Info.HeaderUserAgent,
                        GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        60);
                    break;
                default:
                    throw new ApiException("Bing Map Type " + _Info.BingMapType + " is not implemented.");
            }
            return true;
        }

        /// <summary>
        /// For example BingMapType "Bing Maps Roads" gives "Bing - Bing Maps Roads".
        /// </summary>
        public override string GetMapServiceName()
        {
            return "Bing - " + _Info.BingMapType;
        }
    }
}
