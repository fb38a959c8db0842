/*
 * Describes a WMTS service. The constructor fills the URL, credentials and both OGC header values,
 * and identity comes from BaseOgcMapserviceInfo.HttpKey, which also includes the type name through
 * the password hash.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    [KnownType(typeof(BaseOgcMapserviceInfo))]

    public class WmtsServiceInfo : BaseOgcMapserviceInfo
    {
        public WmtsServiceInfo(string serverUrlRest, string serviceUsername, string servicePasswordDecrypted, string headerUserAgent, string headerReferer)
        {
            Url = serverUrlRest;
            Username = serviceUsername;
            Password = servicePasswordDecrypted;
            HeaderUserAgent = headerUserAgent;
            HeaderReferer = headerReferer;
        }
    }
}
