/*
 * Builds a concrete service object from a service description. The first overload picks an
 * implementation by the runtime type of the info object. The second reads a type from a UMDB
 * service URL and, only for the REST type, wraps the URL and credentials in an ArcGisServiceInfo
 * before calling the first. Input that matches nothing, including null, ends in an ApiException
 * rather than a null result.
 */
using System.Collections.Concurrent;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Factory
{
    public class ServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Because it is static, one map exists per process and every factory instance shares it;
        /// ConcurrentDictionary lets several threads read and write it without extra locking.
        /// </summary>
        public static ConcurrentDictionary<string, Configuration> ApiClientConfiguration { get; } = new ConcurrentDictionary<string, Configuration>();

        public IBaseService GetService(IApiHttpService api, BaseServiceInfo info)
        {
            if (info is ArcGisServiceInfo)
            {
                return new ArcGisService(api, info as ArcGisServiceInfo, null);
            }

            if (info is WfsServiceInfo)
            {
                return new WfsService(api, info as WfsServiceInfo, null);
            }

            if (info is OsmServiceInfo)
            {
                return new OsmService(api, info as OsmServiceInfo, null);
            }

            if (info is BingServiceInfo)
            {
                return new BingService(api, info as BingServiceInfo, null);
            }

            if (info is WmsServiceInfo)
            {
                return new WmsService(api, info as WmsServiceInfo, null);
            }

            if (info is WmtsServiceInfo)
            {
                return new WmtsService(api, info as WmtsServiceInfo, null);
            }

            if (info is JdbcServiceInfo)
            {
                return new JdbcService(api, info as JdbcServiceInfo, null, null);
            }

            // A null info fails every is-test above, so it reaches this check, which throws a
            // clear message instead of letting info.GetType() below raise a
            // NullReferenceException.
            if (info == null)
            {
                throw new ApiException($"GetService(): Empty service info");
            }

            throw new ApiException($"GetService(): No service implementation found for {info.GetType()}");
        }

        public IBaseService GetService(IApiHttpService api, string umdbServiceUrl, string url, string username, string password)
        {
            var umdbType = ArcGisServerUrlHelper.GetUmdbTypeFromUmdbService(umdbServiceUrl);

            // This is an ordinal, case-sensitive match, so only the exact string rest is accepted;
            // any other value, including null, falls through to the exception.
            if (umdbType == "rest")
            {
                return GetService(api, new ArcGisServiceInfo(url, username, password));
            }

            throw new ApiException($"GetService(): No service implementation found for umdb type {ArcGisServerUrlHelper.GetUmdbTypeFromUmdbService(umdbServiceUrl)}");
        }
    }
}
