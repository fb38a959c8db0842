/*
 * Turns service descriptions into the matching IBaseService implementation. The first GetService
 * overload checks the runtime type of a BaseServiceInfo and builds the service for it. The second
 * overload starts from a UMDB service URL and credentials, builds an ArcGisServiceInfo and passes
 * it on to the first. Both overloads throw ApiException rather than return null when no
 * implementation fits.
 */
using System.Collections.Concurrent;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared.CLib;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;
using ApiException = Ixvetia.Shared.Exceptions.ApiException;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Factory
{
    public class ServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Process-wide map from a string key to REST client Configuration objects; it is static
        /// and concurrent, so all factory instances and threads share it, but nothing in this class
        /// reads or writes it.
        /// </summary>
        public static ConcurrentDictionary<string, WebOffice.Rest.Client.Configuration> ApiClientConfiguration { get; } = new ConcurrentDictionary<string, WebOffice.Rest.Client.Configuration>();

        /// <summary>
        /// The `is` checks run in the order written and the first match wins. A null info fails
        /// every check and reaches the throw, which reports "Empty service info". Any other type
        /// that is not listed gets a message with its type name.
        /// </summary>
        public IBaseService GetService(IApiHttpService api, BaseServiceInfo info)
        {
            return info is ArcGisServiceInfo
                ? new ArcGisService(api, (ArcGisServiceInfo)info)
                : info is WfsServiceInfo
                    ? new WfsService(api, (WfsServiceInfo)info)
                    : info is OsmServiceInfo
                        ? new OsmService(api, (OsmServiceInfo)info)
                        : info is BingServiceInfo
                            ? new BingService(api, (BingServiceInfo)info)
                            : info is WmsServiceInfo
                                ? new WmsService(api, (WmsServiceInfo)info)
                                : info is WmtsServiceInfo
                                    ? new WmtsService(api, (WmtsServiceInfo)info)
                                    : info is JdbcServiceInfo
                                        ? (IBaseService)new JdbcService(api, (JdbcServiceInfo)info)
                                        : throw new ApiException(info == null
                                            ? "GetService(): Empty service info"
                                            : string.Format("GetService(): No service implementation found for {0}", info.GetType()));
        }

        /// <summary>
        /// Only a UMDB type equal to "rest" (exact, case-sensitive) is supported, so this overload
        /// always yields an ArcGisService or throws; url, username and password go straight into
        /// the new ArcGisServiceInfo.
        /// </summary>
        public IBaseService GetService(IApiHttpService api, string umdbServiceUrl, string url, string username, string password)
        {
            var umdbType = ArcGisServerUrlHelper.GetUmdbTypeFromUmdbService(umdbServiceUrl);
            return umdbType == "rest"
                ? GetService(api, new ArcGisServiceInfo(url, username, password))
                : throw new ApiException("GetService(): No service implementation found for umdb type " + umdbType);
        }
    }
}
