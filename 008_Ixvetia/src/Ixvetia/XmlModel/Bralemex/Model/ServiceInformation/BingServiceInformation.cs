/*
 * Builds the three preconfigured Bing base map entries, each with a thumbnail style, localised
 * name, map type and external call id from CommonResources plus a token from the caller.
 * GetServiceList passes one token to every factory, so all three entries share it, and none of the
 * entries sets ServiceUrlRest.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class BingServiceInformation : OgcServiceInformation
    {
        public string BingMapType
        {
            get => _bingMapType;
            set => _bingMapType = value;
        }

        public string Token
        {
            get => _token;
            set => _token = value;
        }

        /// <summary>
        /// False on a new instance from the field initialiser; each factory here sets it to true.
        /// </summary>
        public bool? IsDoCheckContent
        {
            get => _isDoCheckContent;
            set => _isDoCheckContent = value;
        }

        /// <summary>
        /// Without an argument the token is the empty string, not null, and the list order is
        /// aerial, hybrid, road.
        /// </summary>
        public static List<ServiceInformationDto> GetServiceList(string token="")
        {
            return new List<ServiceInformationDto>()
            {
                GetBingServiceAerial(token), 
                GetBingServiceHybrid(token), 
                GetBingServiceRoad(token)
            };
        }

        /// <summary>
        /// The token is stored as given, with no check here for null or empty.
        /// </summary>
        public static ServiceInformationDto GetBingServiceAerial(string token)
        {
            return new BingServiceInformation()
            {
                ThumbnailStyle = CommonResources.BING_SERVICE_AERIAL_THUMB,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.BING_SERVICE_AERIAL_NAME),
                BingMapType = CommonResources.BING_SERVICE_AERIAL_MAP_TYPE,
                IsDoCheckContent = true,
                Token = token,
                BaseMapExtCallId = CommonResources.BING_SERVICE_AERIAL_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetBingServiceHybrid(string token)
        {
            return new BingServiceInformation()
            {
                ThumbnailStyle = CommonResources.BING_SERVICE_HYBRID_THUMB,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.BING_SERVICE_HYBRID_NAME),
                BingMapType = CommonResources.BING_SERVICE_HYBRID_MAP_TYPE,
                IsDoCheckContent = true,
                Token = token,
                BaseMapExtCallId = CommonResources.BING_SERVICE_HYBRID_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetBingServiceRoad(string token)
        {
            return new BingServiceInformation()
            {
                ThumbnailStyle = CommonResources.BING_SERVICE_ROAD_THUMB,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.BING_SERVICE_ROAD_NAME),
                BingMapType = CommonResources.BING_SERVICE_ROAD_MAP_TYPE,
                IsDoCheckContent = true,
                Token = token,
                BaseMapExtCallId = CommonResources.BING_SERVICE_ROAD_EXT_CALLID
            };
        }

        /// <summary>
        /// Both strings stay null until set, as neither field has an initialiser.
        /// </summary>
        private string _bingMapType;
        private string _token;
        private bool? _isDoCheckContent = false;
    }
}
