/*
 * Creates an IBaseService for an API, either from stored service info or from a UMDB service URL,
 * a target URL and credentials.
 */
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.Model.ServiceInfo;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Factory
{
    public interface IServiceFactory
    {
        IBaseService GetService(IApiHttpService api, BaseServiceInfo info);
        IBaseService GetService(IApiHttpService api, string umdbServiceUrl, string url, string username, string password);
    }
}
