using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGisApi.WcfClient.MapServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "MapServiceReference.IMapService")]
    public interface IMapService
    {
        [OperationContract(Action="http://tempuri.org/IMapService/GetOpenedMap",
            ReplyAction="http://tempuri.org/IMapService/GetOpenedMapResponse")]
        [FaultContract(typeof (ServiceFault), Action = "http://tempuri.org/IMapService/GetOpenedMapServiceFaultFault",
            Name = "ServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Map[] GetOpenedMap();

        [OperationContract(Action = "http://tempuri.org/IMapService/GetOpenedMap",
            ReplyAction = "http://tempuri.org/IMapService/GetOpenedMapResponse")]
        Task<Map[]> GetOpenedMapAsync();

        [OperationContract(Action="http://tempuri.org/IMapService/GetOpenedMapById",
            ReplyAction="http://tempuri.org/IMapService/GetOpenedMapByIdResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IMapService/GetOpenedMapByIdServiceFaultFault", 
            Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Map GetOpenedMapById(System.Guid id, bool isSynchroniseTocFirst);

        [OperationContract(Action = "http://tempuri.org/IMapService/GetOpenedMapById",
            ReplyAction = "http://tempuri.org/IMapService/GetOpenedMapByIdResponse")]
        Task<Map> GetOpenedMapByIdAsync(System.Guid id, bool isSynchroniseTocFirst);

        [OperationContract(Action="http://tempuri.org/IMapService/GetSelectedMap",
            ReplyAction="http://tempuri.org/IMapService/GetSelectedMapResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IMapService/GetSelectedMapServiceFaultFault", 
            Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        Map GetSelectedMap();

        [OperationContract(Action="http://tempuri.org/IMapService/GetSelectedMap",
            ReplyAction="http://tempuri.org/IMapService/GetSelectedMapResponse")]
        Task<Map> GetSelectedMapAsync();

        [OperationContract(Action="http://tempuri.org/IMapService/PingApiVersion",
            ReplyAction="http://tempuri.org/IMapService/PingApiVersionResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IMapService/PingApiVersionServiceFaultFault", 
            Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        double PingApiVersion();

        [OperationContract(Action="http://tempuri.org/IMapService/PingApiVersion",
            ReplyAction="http://tempuri.org/IMapService/PingApiVersionResponse")]
        Task<double> PingApiVersionAsync();

        [OperationContract(Action="http://tempuri.org/IMapService/SynchroniseMapExtent",
            ReplyAction="http://tempuri.org/IMapService/SynchroniseMapExtentResponse")]
        [FaultContract(typeof (ServiceFault), Action="http://tempuri.org/IMapService/SynchroniseMapExtentServiceFaultFault", 
            Name="ServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model")]
        void SynchroniseMapExtent();

        [OperationContract(Action = "http://tempuri.org/IMapService/SynchroniseMapExtent",
            ReplyAction = "http://tempuri.org/IMapService/SynchroniseMapExtentResponse")]
        Task SynchroniseMapExtentAsync();
    }
}
