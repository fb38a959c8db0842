/*
 * Turns a stored service-information record into the matching HTTP service info object used to
 * reach that service. GetHttpService tests the record's runtime type against known record types in
 * a fixed order. It copies the URL, the credentials with the decrypted password, and type-specific
 * header or option values into the constructor of the matching info class. A record of no known
 * type, or a null record, ends in an IxvetiaException.
 */
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.Shared.Exceptions;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Shared.Wizard.MapService.Model
{
    public class EsriHttpServiceInfoFactory
    {
        /// <summary>
        /// Because is also matches derived types, the first branch that matches wins; a record type
        /// therefore has to be tested before any base type it derives from, and moving branches can
        /// change which info class is built.
        /// </summary>
        public BaseServiceInfo GetHttpService(ServiceInformationDto serviceInformation)
        {
            // Stays null when no branch matches; a null argument matches none, since is yields
            // false for null.
            BaseServiceInfo httpService = null;

            if (serviceInformation is ArcGisOnlineHostedServiceInformation)
            {
                httpService =
                    new ArcGisOnlineHostedServiceInfo(serviceInformation.ServiceUrlRest,
                        serviceInformation.ServiceUsername, serviceInformation.ServicePasswordDecrypted);
            }
            else if (serviceInformation is ArcGisServiceInformation)
            {
                httpService =
                    new ArcGisServiceInfo(serviceInformation.ServiceUrlRest,
                        serviceInformation.ServiceUsername, serviceInformation.ServicePasswordDecrypted);
            }
            else if (serviceInformation is WfsServiceInformation)
            {
                var wfsServiceInformation = (WfsServiceInformation)serviceInformation;
                httpService =
                    new WfsServiceInfo(serviceInformation.ServiceUrlRest,
                        serviceInformation.ServiceUsername, serviceInformation.ServicePasswordDecrypted,
                        wfsServiceInformation.HeaderUserAgent, wfsServiceInformation.HeaderReferer,
                        wfsServiceInformation.EncodingOfParameters);
            }
            else if (serviceInformation is OsmServiceInformation)
            {
                var osmServiceInformation = (OsmServiceInformation)serviceInformation;
                // OSM takes no credentials; it uses subdomains, a check-tile value and a user
                // agent.
                httpService = new OsmServiceInfo(osmServiceInformation.ServiceUrlRest, osmServiceInformation.Subdomains,
                    osmServiceInformation.Checktile, osmServiceInformation.HeaderUserAgent);
            }
            else if (serviceInformation is BingServiceInformation)
            {
                var bingServiceInformation = (BingServiceInformation) serviceInformation;
                // Bing is built from map type and token instead of a URL and credentials.
                httpService = new BingServiceInfo(
                    bingServiceInformation.BingMapType,
                    bingServiceInformation.Token,
                    bingServiceInformation.HeaderUserAgent,
                    bingServiceInformation.IsDoCheckContent);
            }
            else if (serviceInformation is WmtsServiceInformation)
            {
                var wmtsServiceInformation = (WmtsServiceInformation) serviceInformation;
                httpService = new WmtsServiceInfo(
                    wmtsServiceInformation.ServiceUrlRest,
                    wmtsServiceInformation.ServiceUsername,
                    wmtsServiceInformation.ServicePasswordDecrypted,
                    wmtsServiceInformation.HeaderUserAgent,
                    wmtsServiceInformation.HeaderReferer);
            }
            else if (serviceInformation is OgcServiceInformation)
            {
                // cast for headers! -> must be last
                var ogcServiceInformation = (OgcServiceInformation)serviceInformation;
                // OGC records become a WMS service info carrying both header values.
                httpService =
                    new WmsServiceInfo(serviceInformation.ServiceUrlRest,
                        serviceInformation.ServiceUsername, serviceInformation.ServicePasswordDecrypted,
                        ogcServiceInformation.HeaderUserAgent, ogcServiceInformation.HeaderReferer);
            }
            else if (serviceInformation is JdbcServiceInformation)
            {
                var jdbcServiceInformation = (JdbcServiceInformation)serviceInformation;
                // JDBC records also pass their filtered table list.
                httpService =
                    new JdbcServiceInfo(serviceInformation.ServiceUrlRest,
                        serviceInformation.ServiceUsername, serviceInformation.ServicePasswordDecrypted,
                        jdbcServiceInformation.FilteredTables);
            }

            if (httpService == null)
            {
                // For a null argument the type part is empty, giving "Unknown service information
                // type .".
                throw new IxvetiaException($"Unknown service information type {serviceInformation?.GetType()}.");
            }

            return httpService;
        }
    }
}
