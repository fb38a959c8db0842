/*
 * Describes an ArcGIS service by URL, username and password only. It adds no fields, so its
 * identity is the base HttpKey built from those three values and the type name.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    [KnownType(typeof(BaseOgcMapserviceInfo))]
    [KnownType(typeof(WfsServiceInfo))]
    public class ArcGisServiceInfo : BaseServiceInfo
    {
        public ArcGisServiceInfo(string url, string username, string password)
        {
            Url = url;
            Username = username;
            Password = password;
        }
    }
}
