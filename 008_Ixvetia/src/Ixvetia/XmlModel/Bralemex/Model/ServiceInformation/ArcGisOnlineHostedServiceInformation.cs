/*
 * Builds the fixed set of hosted map services offered as base maps, each a fresh
 * ArcGisOnlineHostedServiceInformation whose URL, display name, thumbnail style and external call
 * id come from CommonResources. GetPreconfiguredArcGisOnlineServices calls the nine single-service
 * factories in a set order and returns their results as a list of the base ServiceInformationDto
 * type. Every factory appends the map server suffix to its URL, which the suffix checks inherited
 * from ArcGisServiceInformation then use to classify the entry, and every factory sets
 * IsDoCheckContent to true. Names pass through GlobalisationHelper.LocaliseString when a factory
 * runs, so each call yields new objects whose names are fixed at that time.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;

namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class ArcGisOnlineHostedServiceInformation : ArcGisServiceInformation
    {
        /// <summary>
        /// Nullable flag that is false on a new instance because of its field initialiser; every
        /// factory here sets it to true, and callers that hold the base type must cast to reach it.
        /// </summary>
        public bool? IsDoCheckContent
        {
            get => _isDoCheckContent;
            set => _isDoCheckContent = value;
        }

        /// <summary>
        /// The list order follows this initialiser, not the order in which the factories are
        /// declared, so a caller that shows entries in list order gets WTM first and WOB last; each
        /// call builds new objects.
        /// </summary>
        public static List<ServiceInformationDto> GetPreconfiguredArcGisOnlineServices()
        {
            return new List<ServiceInformationDto>()
            {
                GetArcGisOnlineServiceWTM(),
                GetArcGisOnlineServiceWSM(),
                GetArcGisOnlineServiceWI(),
                GetArcGisOnlineServiceNGWM(),
                GetArcGisOnlineServiceWSR(),
                GetArcGisOnlineServiceWTB(),
                GetArcGisOnlineServiceWLGB(), 
                GetArcGisOnlineServiceWDGB(), 
                GetArcGisOnlineServiceWOB()
            };
        }

        /// <summary>
        /// Unlike most factories here, this one leaves IsDynamicServiceByTileInfo unset, so it
        /// keeps the false default of the base field, which gives the same value as the factories
        /// that set it explicitly.
        /// </summary>
        public static ServiceInformationDto GetArcGisOnlineServiceWTM()
        {
            // Returned as the base type, so the concrete class is known to a caller only through a
            // type check or cast.
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WTM + ArcGisServerConstants.MAPSERVER,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WTM_NAME),
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WTM_THUMB,
                IsDoCheckContent = true,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WTM_EXT_CALLID
            };
        }

        /// <summary>
        /// Like GetArcGisOnlineServiceWTM, this factory relies on the base default for
        /// IsDynamicServiceByTileInfo instead of setting it.
        /// </summary>
        public static ServiceInformationDto GetArcGisOnlineServiceWSM()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WSM + ArcGisServerConstants.MAPSERVER,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WSM_NAME),
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WSM_THUMB,
                IsDoCheckContent = true,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WSM_EXT_CALLID
            };
        }

        /// <summary>
        /// The remaining factories differ only in which CommonResources entries they read; a new
        /// service needs its URL, name, thumbnail and call id entries plus a place in
        /// GetPreconfiguredArcGisOnlineServices, or it is never listed.
        /// </summary>
        public static ServiceInformationDto GetArcGisOnlineServiceWLGB()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WLGB + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WLGB_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WLGB_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WLGB_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetArcGisOnlineServiceWDGB()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WDGB + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WDGB_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WDGB_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WDGB_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetArcGisOnlineServiceNGWM()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_NGWM + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_NGWM_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_NGWM_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_NGWM_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetArcGisOnlineServiceWI()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WI + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WI_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WI_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WI_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetArcGisOnlineServiceWOB()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WOB + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WOB_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WOB_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WOB_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetArcGisOnlineServiceWTB()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WTB + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WTB_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WTB_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WTB_EXT_CALLID
            };
        }
        public static ServiceInformationDto GetArcGisOnlineServiceWSR()
        {
            return new ArcGisOnlineHostedServiceInformation()
            {
                ServiceUrlRest = CommonResources.ARCGIS_ONLINE_SERVICE_WSR + ArcGisServerConstants.MAPSERVER,
                IsDynamicServiceByTileInfo = false,
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.ARCGIS_ONLINE_SERVICE_WSR_NAME),
                IsDoCheckContent = true,
                ThumbnailStyle = CommonResources.ARCGIS_ONLINE_SERVICE_WSR_THUMB,
                BaseMapExtCallId = CommonResources.ARCGIS_ONLINE_SERVICE_WSR_EXT_CALLID
            };
        }

        /// <summary>
        /// Starts as false rather than null, so an instance made outside the factories reports
        /// false until set; null is reachable only through the setter.
        /// </summary>
        private bool? _isDoCheckContent = false;
    }
}
