/*
 * Treats a Bing tile source as a map service. UpdateMap and UpdateMapAsync rebuild Map from
 * GetMapBasics, store the token on it, then make one availability call chosen by BingMapType. No
 * response data is mapped into Map: the call only has to finish without throwing for the update to
 * return true. The three string constants are the only accepted BingMapType values, and
 * GetMapServiceName embeds the same value.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Mapping;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Model;
using System;
using System.Threading.Tasks;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    public class BingService : BaseService<BingServiceInfo>
    {
        /// <summary>
        /// Bing Maps API
        /// </summary>
        public virtual IWebauthorBingServicesApi WebAuthorBingServicesApi { get; private set; }

        /// <summary>
        /// Falls back to a client built from ApiClientConfiguration when none is supplied.
        /// </summary>
        public BingService(IApiHttpService api, BingServiceInfo serviceInfo, IWebauthorBingServicesApi bingServiceApi = null) : base(api, serviceInfo)
        {
            if (bingServiceApi == null) bingServiceApi = new WebauthorBingServicesApi(ApiClientConfiguration);
            WebAuthorBingServicesApi = bingServiceApi;
        }

        /// <summary>
        /// Reported for every instance, whichever of the three Bing types is configured.
        /// </summary>
        public override MapType MapType => MapType.BingMapsAerial;

        /// <summary>
        /// Matched by exact, case-sensitive string comparison in both switch statements, so "bing
        /// maps aerial" reaches the default branch and throws.
        /// </summary>
        public const string BING_MAP_TYPE_AERIAL = "Bing Maps Aerial";
        public const string BING_MAP_TYPE_HYBRID = "Bing Maps Hybrid";
        public const string BING_MAP_TYPE_ROADS = "Bing Maps Roads";

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics(null);
            // Map keeps the token as held in _Info, while the calls below send it passed through
            // CFacade().EP with CLib.Environment.Shared.
            Map.HttpToken = _Info.Token;

            switch (_Info.BingMapType)
            {
                case (BING_MAP_TYPE_AERIAL):
                    // The return value is discarded, so only an exception from the call marks the
                    // service as unavailable. A null or empty token is sent as null.
                    await WebAuthorBingServicesApi.CheckAvailabilityAerialAsyncWithHttpInfoAsync(string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, CLib.Environment.Shared), _Info.HeaderUserAgent, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 60);
                    break;

                case (BING_MAP_TYPE_HYBRID):
                    await WebAuthorBingServicesApi.CheckAvailabilityHybridAsyncWithHttpInfoAsync(string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, CLib.Environment.Shared), _Info.HeaderUserAgent, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 60);
                    break;

                case (BING_MAP_TYPE_ROADS):
                    await WebAuthorBingServicesApi.CheckAvailabilityRoadsAsyncWithHttpInfoAsync(string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, CLib.Environment.Shared), _Info.HeaderUserAgent, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 60);
                    break;

                default:
                    // Any other value, including null, ends the update with ApiException after Map
                    // has already been replaced.
                    throw new ApiException("Bing Map Type " + _Info.BingMapType + " is not implemented.");
            }

            return true;
        }

        public override bool UpdateMap()
        {
            Map = GetMapBasics(null);
            Map.HttpToken = _Info.Token;

            // Same dispatch as UpdateMapAsync using the blocking client methods; both switches
            // must list the same cases.
            switch (_Info.BingMapType)
            {
                case (BING_MAP_TYPE_AERIAL):
                    WebAuthorBingServicesApi.CheckAvailabilityAerialAsyncWithHttpInfo(string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, CLib.Environment.Shared), _Info.HeaderUserAgent, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 60);
                    break;

                case (BING_MAP_TYPE_HYBRID):
                    WebAuthorBingServicesApi.CheckAvailabilityHybridAsyncWithHttpInfo(string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, CLib.Environment.Shared), _Info.HeaderUserAgent, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 60);
                    break;

                case (BING_MAP_TYPE_ROADS):
                    WebAuthorBingServicesApi.CheckAvailabilityRoadsAsyncWithHttpInfo(string.IsNullOrEmpty(_Info.Token) ? null : new CFacade().EP(_Info.Token, CLib.Environment.Shared), _Info.HeaderUserAgent, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 60);
                    break;

                default:
                    throw new ApiException("Bing Map Type " + _Info.BingMapType + " is not implemented.");
            }

            return true;
        }

        /// <summary>
        /// For example, BingMapType "Bing Maps Roads" gives "Bing - Bing Maps Roads".
        /// </summary>
        public override string GetMapServiceName() => "Bing - " + _Info.BingMapType;
    }
}
