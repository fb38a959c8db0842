/*
 * Describes a WFS service: the URL, credentials and OGC headers from the base classes, plus a
 * parameter encoding name that also feeds the identity key.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    [KnownType(typeof(BaseOgcMapserviceInfo))]
    public class WfsServiceInfo : BaseOgcMapserviceInfo
    {
        private string _encodingOfParameters;

        public WfsServiceInfo(string serverUrlRest, string serviceUsername, string servicePasswordDecrypted, string headerUserAgent, string headerReferer, string encodingOfParameters)
        {
            Url = serverUrlRest;
            Username = serviceUsername;
            Password = servicePasswordDecrypted;
            HeaderUserAgent = headerUserAgent;
            HeaderReferer = headerReferer;
            this.EncodingOfParameters = encodingOfParameters;
        }

        [DataMember]
        public string EncodingOfParameters
        {
            get
            {
                return _encodingOfParameters;
            }
            set
            {
                _encodingOfParameters = value;
            }
        }

        public override string HttpKey
        {
            get
            {
                // Appends the encoding to the OGC key, so the same server with two encodings gives
                // two distinct infos that are not Equal. A null encoding adds nothing.
                return base.HttpKey + EncodingOfParameters;
            }
        }
    }
}
