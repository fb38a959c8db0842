/*
 * Base for OGC map service descriptions that send custom User-Agent and Referer header values;
 * both are serialized and folded into HttpKey, so equality follows them.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    public class BaseOgcMapserviceInfo : BaseServiceInfo
    {
        private string _headerUserAgent;
        private string _headerReferer;

        [DataMember]
        public string HeaderUserAgent
        {
            get
            {
                return _headerUserAgent;
            }
            set
            {
                _headerUserAgent = value;
            }
        }
        [DataMember]
        public string HeaderReferer
        {
            get
            {
                return _headerReferer;
            }
            set
            {
                _headerReferer = value;
            }
        }

        /// <summary>
        /// Appends both headers to the base key, so two services with the same URL and credentials
        /// but a different User-Agent or Referer are not Equal. Null headers add nothing.
        /// </summary>
        public override string HttpKey
        {
            get
            {
                return base.HttpKey + HeaderUserAgent + HeaderReferer;
            }
        }

        public BaseOgcMapserviceInfo()
        {
        }
    }
}
