/*
 * Defines a plain WCF contract for reading opened and selected maps and syncing the map extent.
 * Four of its five operations return Task, letting the implementation run asynchronously while
 * clients still see request-reply operations.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGisApi.WcfService.Services
{
    [ServiceContract]
    public interface IMapService : IBaseService
    {
        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        Task<List<Map>> GetOpenedMap();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        Task<Map> GetOpenedMapById(Guid id, bool isSynchroniseTocFirst);

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        Task<Map> GetSelectedMap();

        /// <summary>
        /// Same signature as on IDuplexService, returning a double.
        /// </summary>
        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        double PingApiVersion();

        [FaultContract(typeof(ServiceFault))]
        [OperationContract]
        Task SynchroniseMapExtent();
    }
}
