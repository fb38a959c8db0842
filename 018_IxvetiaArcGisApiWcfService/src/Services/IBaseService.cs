using System.ServiceModel;

namespace Ixvetia.ArcGisApi.WcfService.Services
{
    /// <summary>
    /// Common base of the WCF service contracts (IDuplexService, IMapService, IServiceManagerService); it declares no operations.
    /// </summary>
    [ServiceContract]
    public interface IBaseService
    {
    }
}
