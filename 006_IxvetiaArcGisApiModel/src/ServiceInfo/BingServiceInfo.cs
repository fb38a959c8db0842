/*
 * Describes a Bing service by map type, token, User-Agent header and an optional content check
 * flag, all serialized as data members. Url and credentials from the base are not set here.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
	[DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    public class BingServiceInfo : BaseServiceInfo
    {
        private string _bingMapType;
        private string _headerUserAgent;
        private string _token;
        private bool? _isDoCheckContent;

        /// <summary>
        /// IsDoCheckContent is nullable, so a caller can leave it unset as well as set it to true
        /// or false.
        /// </summary>
        public BingServiceInfo(string bingMapType, string token, string headerUserAgent, bool? isDoCheckContent)
        {
            BingMapType = bingMapType;
            Token = token;
            IsDoCheckContent = isDoCheckContent;
            HeaderUserAgent = headerUserAgent;
        }

        public BingServiceInfo()
        {
           
        }

        /// <summary>
        /// Identity rests only on Token and BingMapType and replaces the base key, so two infos
        /// that differ only in User-Agent or IsDoCheckContent are Equal. Url.ToLower is not called,
        /// so a null Url does not break this key.
        /// </summary>
        public override string HttpKey
        {
            get
            {
                return Token + BingMapType;
            }
        }
        [DataMember]
        public string BingMapType
        {
            get
            {
                return _bingMapType;
            }
            set
            {
                _bingMapType = value;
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
        public string Token
        {
            get
            {
                return _token;
            }
            set
            {
                _token = value;
            }
        }
        [DataMember]
        public bool? IsDoCheckContent
        {
            get
            {
                return _isDoCheckContent;
            }
            set
            {
                _isDoCheckContent = value;
            }
        }
    }
}
