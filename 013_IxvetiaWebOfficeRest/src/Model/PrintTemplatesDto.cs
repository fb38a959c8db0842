using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Print templates of a print service
    /// </summary>
    [DataContract]
    public class PrintTemplatesDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintTemplatesDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="Templates">Templates.</param>
        public PrintTemplatesDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), List<PrintTemplateDto> Templates = default(List<PrintTemplateDto>))
        {
            this.Error = Error;
            this.Warnings = Warnings;
            this.Templates = Templates;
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
        /// Gets or Sets Templates
        /// </summary>
        [DataMember(Name="templates", EmitDefaultValue=false)]
        public List<PrintTemplateDto> Templates { get; set; }
    }

}
