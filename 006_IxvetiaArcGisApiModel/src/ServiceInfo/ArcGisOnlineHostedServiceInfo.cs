/*
 * Holds the same data as ArcGisServiceInfo. Because the base HttpKey hashes the runtime type name,
 * a hosted info and a plain one with equal URL and credentials are not Equal.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(WfsServiceInfo))]
    [KnownType(typeof(BaseServiceInfo))]
    [KnownType(typeof(BaseOgcMapserviceInfo))]
    public class ArcGisOnlineHostedServiceInfo : ArcGisServiceInfo
    {

        public ArcGisOnlineHostedServiceInfo(string url, string username, string password) : base(url, username, password)
        {
        }
    }
}
