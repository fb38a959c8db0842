/*
 * Describes a service by URL, subdomains, a check tile string and a User-Agent header, all
 * serialized; no credentials are set, and these four values alone define its identity.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
	[DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    public class OsmServiceInfo : BaseServiceInfo
    {
        private string _subdomains;
        private string _headerUserAgent;
        private string _checktile;

        public OsmServiceInfo()
        {
        }

        public OsmServiceInfo(string serviceUrlRest, string subdomains, string checktile, string headerUserAgent)
        {
            Checktile = checktile;
            Url = serviceUrlRest;
            SubDomains = subdomains;
            HeaderUserAgent = headerUserAgent;
        }

        public override string HttpKey
        {
            get
            {
                // Plain concatenation: the URL is not lowercased, credentials are ignored and null
                // parts add nothing. Example: Url "u" and SubDomains "abc" with the other two null
                // give the key "uabc".
                return Url + SubDomains + HeaderUserAgent + Checktile;
            }
        }
        [DataMember]
        public string SubDomains
        {
            get
            {
                return _subdomains;
            }
            set
            {
                _subdomains = value;
            }
        }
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
        public string Checktile
        {
            get
            {
                return _checktile;
            }
            set
            {
                _checktile = value;
            }
        }
    }
}
