/*
 * Adds to IApi the state an HTTP API holds: its services, both as a synchronized collection and as
 * a list copy, its configuration profile and its last refresh time in milliseconds.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.Shared;
using System.Collections.Generic;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Api
{
    public interface IApiHttpService : IApi
    {
        SynchronizedCollection<BaseServiceInfo> Services { get; }
        List<BaseServiceInfo> ServicesThreadSafeCopy { get; }


        IConfigurationProfileServiceSettings ConfigurationProfile { get; set; }
        long LastServiceRefreshTimestampMs { get; set; }
    }
}
