/*
 * Checks a WFS endpoint and fills a Map from its description, using the WebOffice REST WFS
 * services client. UpdateMap and UpdateMapAsync run the same steps: reset Map from GetMapBasics,
 * request availability with the URL, parameter encoding, headers, language and credentials, then
 * map the returned data with WfsDtoMapper. A response without data raises ApiException, so Map
 * keeps only its basics in that case.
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
using Ixvetia.WebOffice.Rest.Api;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    public class WfsService : OgcService<WfsServiceInfo>
    {
        public WfsService(IApiHttpService api, WfsServiceInfo serviceInfo, IWebauthorWfsServicesApi webauthorWfsServicesApi = null)
            : base(api, serviceInfo)
        {
            webauthorWfsServicesApi ??= new WebauthorWfsServicesApi(ApiClientConfiguration);
            WebauthorWfsServicesApi = webauthorWfsServicesApi;
        }

        public virtual IWebauthorWfsServicesApi WebauthorWfsServicesApi { get; private set; }

        public override MapType MapType => MapType.WfsMap;

        /// <summary>
        /// The password is passed through CFacade().EP or sent as null when empty; 90 is passed as
        /// the last argument of the availability call, and the request is made fresh each time.
        /// </summary>
        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics();
            var response = await WebauthorWfsServicesApi.CheckAvailabilityAsyncWithHttpInfo(
                _Info.Url,
                _Info.EncodingOfParameters,
                _Info.HeaderUserAgent,
                _Info.HeaderReferer,
                GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                _Info.Username,
                string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN, false),
                90);
            // The check is on response.Data, so a response whose body is null is treated as a
            // failure.
            if (response.Data == null)
            {
                throw new ApiException($"{nameof(WfsService)}.{nameof(UpdateMap)}(): {_Info.Url} throws empty result on {BaseRestUrl}.");
            }

            new WfsDtoMapper().MapWfsToMap(Map, response.Data, _Api.GetIDByUri);
            return true;
        }

        /// <summary>
        /// Synchronous version with the same arguments and mapping as UpdateMapAsync.
        /// </summary>
        public override bool UpdateMap()
        {
            Map = GetMapBasics();
            var response = WebauthorWfsServicesApi.CheckAvailabilityWithHttpInfo(
                _Info.Url,
                _Info.EncodingOfParameters,
                _Info.HeaderUserAgent,
                _Info.HeaderReferer,
                GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                _Info.Username,
                string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN, false),
                90);
            if (response.Data == null)
            {
                throw new ApiException($"{nameof(WfsService)}.{nameof(UpdateMap)}(): {_Info.Url} throws empty result on {BaseRestUrl}.");
            }

            new WfsDtoMapper().MapWfsToMap(Map, response.Data, _Api.GetIDByUri);
            return true;
        }

        /// <summary>
        /// The name is the literal prefix "WfsService." followed by the configured URL unchanged.
        /// </summary>
        public override string GetMapServiceName()
        {
            return $"WfsService.{_Info.Url}";
        }
    }
}
