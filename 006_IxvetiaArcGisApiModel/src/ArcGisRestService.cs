/*
 * Plain result containers for a list of REST services: an optional error type and message sit
 * beside the service list, which starts empty rather than null.
 */
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    public class ArcGisRestServices
    {
        public string ErrorMessage { get; set; }

        public MapErrorType? Error { get; set; }

        public List<ArcGisRestService> Services { get; set; } = new List<ArcGisRestService>();
    }

    public class ArcGisRestService
    {
        public string Name { get; set; }

        public string EndpointUrl { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }

        public bool SynSoeGatewayCapable { get; set; }
    }
}
