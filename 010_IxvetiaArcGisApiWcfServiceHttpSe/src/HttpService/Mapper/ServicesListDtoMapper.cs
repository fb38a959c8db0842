/*
 * Builds an ArcGisRestServices result from a service list DTO, copying each entry's endpoint,
 * name, status and type, and always reports Ok with no message. SynSoeGatewayCapable becomes true
 * only when the nullable value is exactly true. The Services list must be non-null, since Select
 * is called on it directly.
 */
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper
{
    public class ServicesListDtoMapper
    {
        public ArcGisRestServices MapServicesListDto(ServiceListDto services)
        {
            return new ArcGisRestServices
            {
                Services = services.Services.Select(s => new ArcGisRestService
                {
                    EndpointUrl = s.EndpointUrl,
                    Name = s.Name,
                    Status = s.Status,
                    Type = s.Type,
                    SynSoeGatewayCapable = s.SynSoeGatewayCapable == true
                }).ToList(),
                Error = MapErrorType.Ok,
                ErrorMessage = null
            };
        }
    }
}
