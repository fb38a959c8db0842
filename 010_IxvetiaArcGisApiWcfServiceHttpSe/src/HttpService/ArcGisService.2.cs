/*
 * Wraps an ArcGIS server endpoint as a map service. UpdateMap and UpdateMapAsync replace the
 * shared Map with GetMapBasics, ask WebauthorArcgisServicesApi to check the service, and pass the
 * returned DTO with Map to ArcGISServiceDtoMapper. That order matters: the mapper receives the Map
 * instance that was assigned just before. GetServices lists the host's services through
 * GetServicesByApi and turns any exception into an ArcGisRestServices result carrying the error.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Mapping;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Model;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    /// <summary>
    /// Retrieve information from an ArcGis REST web service - cf. <see href="http://resources.arcgis.com/en/help/arcgis-rest-api/"/>
    /// </summary>
    public class ArcGisService : BaseService<ArcGisServiceInfo>
    {
        /// <summary>
        /// When no API client is supplied, one is built from the inherited ApiClientConfiguration,
        /// so callers may inject their own implementation or omit the argument.
        /// </summary>
        public ArcGisService(IApiHttpService api, ArcGisServiceInfo serviceInfo, IWebauthorArcgisServicesApi serviceApi = null) : base(api, serviceInfo)
        {
            if (serviceApi == null) serviceApi = new WebauthorArcgisServicesApi(ApiClientConfiguration);
            WebauthorArcgisServicesApi = serviceApi;
        }

        /// <summary>
        /// ArcGIS Server HTTP API
        /// </summary>
        public virtual IWebauthorArcgisServicesApi WebauthorArcgisServicesApi { get; private set; }

        public override MapType MapType => MapType.ArcGisServer;

        public override global::Ixvetia.ArcGisApi.Model.Map GetMapBasics(global::Ixvetia.ArcGisApi.Model.Map m = null)
        {
            m = base.GetMapBasics(m);
            // Compares the lower-cased URI ending, so a Uri ending in "FeatureServer" gives true
            // and one ending in "MapServer" gives false; a null Uri also gives false, because the
            // null-conditional chain yields null, which is not equal to true.
            m.HttpIsFeatureService = m?.Uri?.ToLower()?.EndsWith("featureserver") == true;
            return m;
        }

        public override async Task<bool> UpdateMapAsync()
        {
            Map = GetMapBasics(null);

            // A null or empty password is sent as null; otherwise it is passed through
            // CFacade().EP with CLib.Environment.Server. The language comes from the active
            // configuration profile.
            ArcGisServiceDto serviceDto = await WebauthorArcgisServicesApi.CheckServiceAvailabilityAsync(_Info.Url, _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password,  CLib.Environment.Server), GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 90);

            // A null DTO stops the update here, so the mapper is never called without data.
            if (serviceDto == null) throw new ApiException($"ArcGisService.UpdateMap(): {_Info.Url} throws empty result on {BaseRestUrl}.");

            ArcGISServiceDtoMapper mapper = new ArcGISServiceDtoMapper();
            mapper.MapArcGISServiceToMap(Map, serviceDto, _Api.GetIDByUri);
            // Every path that does not throw returns true, so failure is reported only through
            // exceptions.
            return true;
        }

        public override bool UpdateMap()
        {
            Map = GetMapBasics(null);

            // Blocking twin of UpdateMapAsync; keep the arguments and null check of both methods
            // in step.
            ArcGisServiceDto serviceDto = WebauthorArcgisServicesApi.CheckServiceAvailability(_Info.Url, _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, CLib.Environment.Server), GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), 90);

            if (serviceDto == null) throw new ApiException($"ArcGisService.UpdateMap(): {_Info.Url} throws empty result on {BaseRestUrl}.");

            ArcGISServiceDtoMapper mapper = new ArcGISServiceDtoMapper();
            mapper.MapArcGISServiceToMap(Map, serviceDto, _Api.GetIDByUri);
            return true;
        }

        public async Task<ArcGisRestServices> GetServices(bool querySynSoeCapability)
        {
            try
            {
                return await GetServicesByApi(querySynSoeCapability);
            }
            catch (Exception ex)
            {
                Map map = GetExceptionMap(ex);
                // Logs the username, URL and API base path but not the password. GetExceptionMap
                // supplies both the message and the Error value copied into the result.
                _Logger.Error("Error while retrieve services from " + _Info.Username + "@" + _Info.Url + " by " + WebauthorArcgisServicesApi.GetBasePath() + ": " + map.ErrorMessage);
                return new ArcGisRestServices { ErrorMessage = map.ErrorMessage, Error = map.Error };
            }
        }

        /// <summary>
        /// Unlike GetServices, exceptions from the HTTP call or the mapper propagate from here.
        /// querySynSoeCapability is forwarded unchanged.
        /// </summary>
        internal async Task<ArcGisRestServices> GetServicesByApi(bool querySynSoeCapability)
        {
            _Logger.Info("Trying to retrieve services from " + _Info.Username + "@" + _Info.Url + " by " + WebauthorArcgisServicesApi.GetBasePath());

            ServiceListDto serviceListDto = await WebauthorArcgisServicesApi.GetAllByHostAsync(_Info.Url, _Info.Username, string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, CLib.Environment.Server), GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language), querySynSoeCapability);

            ServicesListDtoMapper mapper = new ServicesListDtoMapper();
            return mapper.MapServicesListDto(serviceListDto);
        }

        public override string GetMapServiceName() => GetArcGisMapServiceName();
    }
}
