using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Services of an ArcGIS server
    /// </summary>
    [DataContract]
    public class ServiceListDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceListDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="Services">Services.</param>
        public ServiceListDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), List<ServiceListItemDto> Services = default(List<ServiceListItemDto>))
        {
            this.Error = Error;
            this.Warnings = Warnings;
            this.Services = Services;
        }

        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="error", EmitDefaultValue=false)]
        public ErrorDto Error { get; set; }
        /// <summary>
        /// Gets or Sets Warnings
        /// </summary>
        [DataMember(Name="warnings", EmitDefaultValue=false)]
        public List<WarningDto> Warnings { get; set; }
        /// <summary>
        /// Gets or Sets Services
        /// </summary>
        [DataMember(Name="services", EmitDefaultValue=false)]
        public List<ServiceListItemDto> Services { get; set; }
    }

}
