/*
 * Describes tile services of the OSM kind, holding subdomain, timeout, connection and header
 * settings, all kept as text except the nullable tiling schema flag. The three static factories
 * fill only the name, thumbnail style and external call id, plus a URL from CommonResources for
 * two of them, and GetServiceList returns them in the order standard, cycle, transport. URL
 * normalisation goes through the same helper call as the OGC entries.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;

namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class OsmServiceInformation : ServiceInformationDto
    {
        public string Subdomains
        {
            get => _subdomains;
            set => _subdomains = value;
        }

        /// <summary>
        /// Null until set because the field has no initialiser, so readers see three states: unset,
        /// true or false.
        /// </summary>
        public bool? IgnoreTilingSchema
        {
            get => _ignoreTilingSchema;
            set => _ignoreTilingSchema = value;
        }
        /// <summary>
        /// Timeout and MaxConnections are stored as text; nothing here parses them, so a
        /// non-numeric value is kept as given.
        /// </summary>
        public string Timeout
        {
            get => _timeout;
            set => _timeout = value;
        }
        public string HeaderUserAgent
        {
            get => _headerUserAgent;
            set => _headerUserAgent = value;
        }
        public string HeaderAccept
        {
            get => _headerAccept;
            set => _headerAccept = value;
        }
        public string HeaderAcceptLanguage
        {
            get => _headerAcceptLanguage;
            set => _headerAcceptLanguage = value;
        }
        public string HeaderAcceptEncoding
        {
            get => _headerAcceptEncoding;
            set => _headerAcceptEncoding = value;
        }
        public string MaxConnections
        {
            get => _maxConnections;
            set => _maxConnections = value;
        }
        public string Checktile
        {
            get => _checktile;
            set => _checktile = value;
        }

        public override string ServiceUrlNormalised => ArcGisServerUrlHelper.NormaliseUrl(ServiceUrlRest, true, false); 

        public static List<ServiceInformationDto> GetServiceList()
        {
            return new List<ServiceInformationDto>()
            {
                GetOsmService(), 
                GetOsmServiceCycle(),
                GetOsmServiceTransport()
            };
        }

        /// <summary>
        /// Sets no ServiceUrlRest, so this entry keeps whatever URL the base class starts with, and
        /// the normalised URL is derived from that.
        /// </summary>
        public static ServiceInformationDto GetOsmService()
        {
            return new OsmServiceInformation()
            {
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.OSM_SERVICE_NAME),
                ThumbnailStyle = CommonResources.OSM_SERVICE_THUMB,
                BaseMapExtCallId = CommonResources.OSM_SERVICE_EXT_CALLID
            };
        }

        public static ServiceInformationDto GetOsmServiceCycle()
        {
            return new OsmServiceInformation()
            {
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.OSM_SERVICE_CYCLE_NAME),
                ServiceUrlRest = CommonResources.OSM_SERVICE_CYCLE_URL,
                ThumbnailStyle = CommonResources.OSM_SERVICE_CYCLE_THUMB,
                BaseMapExtCallId = CommonResources.OSM_SERVICE_CYCLE_EXT_CALLID
            };
        }

        /// <summary>
        /// The only factory that sets Subdomains, and it reads that value from a resource named for
        /// the ArcGIS online service set.
        /// </summary>
        public static ServiceInformationDto GetOsmServiceTransport()
        {
            return new OsmServiceInformation()
            {
                ServiceNameRest = GlobalisationHelper.LocaliseString(CommonResources.OSM_SERVICE_TRANSPORT_NAME),
                ServiceUrlRest = CommonResources.OSM_SERVICE_TRANSPORT_URL,
                ThumbnailStyle = CommonResources.OSM_SERVICE_TRANSPORT_THUMB,
                BaseMapExtCallId = CommonResources.OSM_SERVICE_TRANSPORT_EXT_CALLID,
                Subdomains = CommonResources.ARCGIS_ONLINE_SERVICE_OSM_SUBDOMAIN
            };
        }

        private string _subdomains;
        private bool? _ignoreTilingSchema;
        private string _timeout;
        private string _headerUserAgent;
        private string _headerAccept;
        private string _headerAcceptLanguage;
        private string _headerAcceptEncoding;
        private string _maxConnections;
        private string _checktile;
    }
}
