using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Web maps of a portal user
    /// </summary>
    [DataContract]
    public class WebMapsDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="WebMapsDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="Webmaps">Webmaps.</param>
        public WebMapsDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), List<WebMapDto> Webmaps = default(List<WebMapDto>))
        {
            this.Error = Error;
            this.Warnings = Warnings;
            this.Webmaps = Webmaps;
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
        /// Gets or Sets Webmaps
        /// </summary>
        [DataMember(Name="webmaps", EmitDefaultValue=false)]
        public List<WebMapDto> Webmaps { get; set; }
    }

}
