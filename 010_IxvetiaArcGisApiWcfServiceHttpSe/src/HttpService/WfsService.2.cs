/*
 * Wraps a WFS endpoint as a map service. UpdateMap and UpdateMapAsync reset Map through
 * GetMapBasics and request an availability check from WebauthorWfsServicesApi, sending the URL,
 * parameter encoding, headers, language and credentials from _Info. They then pass the response
 * data and Map to WfsDtoMapper. Apart from the blocking client call, the two versions are the
 * same.
 */
using Ixvetia.ArcGisApi.Model.Mapping;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;
using System.Threading.Tasks;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    /// <summary>
    /// Retrieve information from an OGC web service - cf. <see href="https://www.opengeospatial.org/standards/wfs"/>
    /// </summary>
    public class WfsService : OgcService<WfsServiceInfo>
    {
        /// <summary>
        /// WFS Server HTTP API
        /// </summary>
        public virtual IWebauthorWfsServicesApi WebauthorWfsServicesApi { get; private set; }

        /// <summary>
        /// Uses a client built from ApiClientConfiguration unless one is injected.
        /// </summary>
        public WfsService(IApiHttpService api, WfsServiceInfo serviceInfo, IWebauthorWfsServicesApi webauthorWfsServicesApi = null) : base(api, serviceInfo)
        {
            if (webauthorWfsServicesApi == null) webauthorWfsServicesApi = new WebauthorWfsServicesApi(ApiClientConfiguration);
            WebauthorWfsServicesApi = webauthorWfsServicesApi;
        }

        public override MapType MapType => MapType.WFS;

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics(null);

            // The password goes through CFacade().EP with CLib.Environment.Shared, unlike
            // ArcGisService. The call returns the ApiResponse wrapper, whose Data is checked next.
            ApiResponse<WfsDto> response = await WebauthorWfsServicesApi.CheckAvailabilityAsyncWithHttpInfo(_Info.Url, _Info.EncodingOfParameters, _Info.HeaderUserAgent, _Info.HeaderReferer, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, CLib.Environment.Shared), 90);

            // An empty body raises ApiException before mapping, leaving Map holding only the
            // basics set above.
            if (response.Data == null) throw new ApiException($"WfsService.UpdateMap(): {_Info.Url} throws empty result on {BaseRestUrl}.");

            WfsDtoMapper mapper = new WfsDtoMapper();
            mapper.MapWfsToMap(Map, response.Data, _Api.GetIDByUri);

            return true;
        }

        public override bool UpdateMap()
        {
            Map = GetMapBasics(null);

            // Blocking counterpart; keep its argument order aligned with the asynchronous call
            // above.
            ApiResponse<WfsDto> response = WebauthorWfsServicesApi.CheckAvailabilityWithHttpInfo(_Info.Url, _Info.EncodingOfParameters, _Info.HeaderUserAgent, _Info.HeaderReferer, GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, CLib.Environment.Shared), 90);

            if (response.Data == null) throw new ApiException($"WfsService.UpdateMap(): {_Info.Url} throws empty result on {BaseRestUrl}.");

            WfsDtoMapper mapper = new WfsDtoMapper();
            mapper.MapWfsToMap(Map, response.Data, _Api.GetIDByUri);

            return true;
        }

        /// <summary>
        /// Prefixes the configured Url unchanged, so a Url value U yields "WfsService." followed by
        /// U.
        /// </summary>
        public override string GetMapServiceName() => "WfsService." + _Info.Url;
    }
}
