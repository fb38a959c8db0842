/*
 * Turns one service element from the XML configuration, plus values already read from it, into a
 * typed ServiceInformationDto subclass. The element name alone selects the subclass; every branch
 * sets the same shared fields and then only the extra properties that subclass has, ignoring the
 * remaining arguments. The first matching branch wins, and a name that no branch matches ends in
 * an XmlSchemaException.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    /// <summary>
    /// Has no state, so one instance can be reused for any number of calls.
    /// </summary>
    public class ServiceInformationFactory
    {
        /// <summary>
        /// Takes twenty arguments, many meaningful for only one or a few service kinds: checktile
        /// and subdomains only for OsmServiceInformation, bingMapType and token only for
        /// BingServiceInformation, filteredJdbcTables only for JdbcServiceInformation; other
        /// branches silently drop them. xmlService must not be null: the mapability check tolerates
        /// null, but the first name comparison dereferences it.
        /// </summary>
        public ServiceInformationDto GetServiceInformation(Ixvetia.Shared.XmlAdapter.IXmlElement xmlService, string serviceId, string username, string password, string passwordDecrypted, string service, string urlRest, string urlNormalisedUmdb,
            string serviceName, bool hasWmsLegend, string headerUserAgent, string headerReferer, bool useLayerEncoding, string encodingOfParameters, string checktile, string subdomains, string bingMapType, string token, bool isDoCheckContent, string[] filteredJdbcTables)
        {
            // Computed once before any branch, from the element's name and its parent's name, and
            // copied into IsLayerMapable of whichever object is returned.
            bool isMapable = new Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaGisServicesService().IsArcGisServiceElementsFromXml(xmlService?.Name, xmlService?.Parent?.Name);

            // Sixteen element names share the ArcGisServiceInformation type; all comparisons are
            // ordinal and case-sensitive, so a name differing only in case falls through to the
            // exception.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GEOMETRYSERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPSERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_MAPEXPORT_GPSERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_NETWORKSERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPPRINTINGTOOLS) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_CLEANUP_AGS_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_EPAPER_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_EXTRACT_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_MAPEXPORT_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR_SERVICE) ||
                string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_PRINT_SERVICE))
            {
                // Shared by every branch: service is lower-cased and urlRest trimmed, both
                // null-safe, so "Roads" becomes "roads" and " x " becomes "x";
                // ServiceNameCurrently keeps serviceName exactly as given.
                return new ArcGisServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName
                };
            }

            // Hosted services additionally carry isDoCheckContent and receive no header or
            // encoding values.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE))
            {
                return new ArcGisOnlineHostedServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceUsername = username,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    IsDoCheckContent = isDoCheckContent
                };
            }

            // The only branch that uses encodingOfParameters; it also takes the legend flag, both
            // headers and the layer-encoding flag.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE))
            {
                return new WfsServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    HasWmsLegend = hasWmsLegend,
                    HeaderUserAgent = headerUserAgent,
                    HeaderReferer = headerReferer,
                    IsUseLayerEncoding = useLayerEncoding,
                    EncodingOfParameters = encodingOfParameters
                };
            }

            // Takes checktile, the user agent header and subdomains, but not the referer or the
            // legend flag.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE))
            {
                return new OsmServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    Checktile = checktile,
                    HeaderUserAgent = headerUserAgent,
                    Subdomains = subdomains
                };
            }

            // Takes the user agent, bingMapType, token and isDoCheckContent.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE))
            {
                return new BingServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    HeaderUserAgent = headerUserAgent,
                    BingMapType = bingMapType,
                    Token = token,
                    IsDoCheckContent = isDoCheckContent
                };
            }

            // Gets the legend flag, both headers and layer encoding, but not encodingOfParameters,
            // which only WfsServiceInformation adds.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE))
            {
                return new OgcServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    HeaderUserAgent = headerUserAgent,
                    HasWmsLegend = hasWmsLegend,
                    HeaderReferer = headerReferer,
                    IsUseLayerEncoding = useLayerEncoding
                };
            }

            // Matches the OgcServiceInformation branch and adds isDoCheckContent.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS))
            {
                return new WmtsServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    HeaderUserAgent = headerUserAgent,
                    HasWmsLegend = hasWmsLegend,
                    HeaderReferer = headerReferer,
                    IsUseLayerEncoding = useLayerEncoding,
                    IsDoCheckContent = isDoCheckContent
                };
            }

            // filteredJdbcTables is assigned as the same array reference; objects from this branch
            // report IsJdbcService as true because ServiceElement holds this element.
            if (string.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECT))
            {
                return new JdbcServiceInformation()
                {
                    ServiceElement = xmlService,
                    IsLayerMapable = isMapable,
                    ServiceId = serviceId,
                    ServicePassword = password,
                    ServicePasswordDecrypted = passwordDecrypted,
                    ServiceUsername = username,
                    ServiceNormalisedUmdb = urlNormalisedUmdb,
                    ServiceNameRest = service?.ToLower(),
                    ServiceUrlRest = urlRest?.Trim(),
                    ServiceNameCurrently = serviceName,
                    FilteredTables = filteredJdbcTables
                };
            }

            // Reached only when no branch matched; the message is formatted with this factory's
            // type and the unmatched element name, so every new service element needs its own
            // branch above.
            throw new Ixvetia.Shared.Exceptions.XmlSchemaException(string.Format(Payloads.PayloadDecoder.IR(), this.GetType(), xmlService.Name));
        }
    }
}
