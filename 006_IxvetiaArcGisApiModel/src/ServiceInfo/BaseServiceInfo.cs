/*
 * Abstract description of a remote service: a URL, credentials and a derived HttpKey that defines
 * identity. Equals and GetHashCode both go through the virtual HttpKey, so each subclass decides
 * which settings make two services the same. The KnownType list lets a data contract serializer
 * handle any listed subclass held in a BaseServiceInfo member.
 */
using System;
using Ixvetia.Shared;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
    [DataContract]
    [KnownType(typeof(WfsServiceInfo))]
    [KnownType(typeof(ArcGisOnlineHostedServiceInfo))]
    [KnownType(typeof(WmtsServiceInfo))]
    [KnownType(typeof(WmsServiceInfo))]
    [KnownType(typeof(JdbcServiceInfo))]
    [KnownType(typeof(BingServiceInfo))]
    [KnownType(typeof(OsmServiceInfo))]
    [KnownType(typeof(ArcGisServiceInfo))]
    [KnownType(typeof(BaseOgcMapserviceInfo))]
    public abstract class BaseServiceInfo
    {
        private string _url;
        private string _username;
        private string _password;

        /// <summary>
        /// IsForceReload and LastTimeUpdatedTimestampMs have no DataMember attribute, so data
        /// contract serialization skips them.
        /// </summary>
        private bool _isForceReload = false;
        private long _lastTimeUpdatedTimestampMs = 0;

        [DataMember]
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }
        [DataMember]
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }
        [DataMember]
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Key to ensure that the ArcGIS Token of this service is only fetched and generated one time.
        /// </summary>
        public virtual string HttpKey
        {
            get
            {
                // Url must be non-null because ToLower is called on it. Only the URL is
                // lowercased. The password enters only as a CryptoFacade hash taken together with
                // the runtime type's full name, so equal credentials on different subclasses give
                // different keys.
                return Url.ToLower() + Username + new CryptoFacade().GetHashSum(Password + GetType().FullName);
            }
        }

        public bool IsForceReload
        {
            get
            {
                return _isForceReload;
            }
            set
            {
                _isForceReload = value;
            }
        }

        public long LastTimeUpdatedTimestampMs
        {
            get
            {
                return _lastTimeUpdatedTimestampMs;
            }
            set
            {
                _lastTimeUpdatedTimestampMs = value;
            }
        }

        /// <summary>
        /// The hash follows HttpKey, so changing Url, Username or Password on an instance held in a
        /// hash set or used as a dictionary key leaves it filed under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HttpKey.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var serviceInfo = obj as BaseServiceInfo;
            if (obj == null || serviceInfo == null)
            {
                return false;
            }

            return string.Equals(this.HttpKey, serviceInfo.HttpKey);
        }
    }
}
