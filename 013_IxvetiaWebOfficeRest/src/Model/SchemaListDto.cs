using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Schemas of a database connection
    /// </summary>
    [DataContract]
    public class SchemaListDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="SchemaListDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="Schemas">Schemas.</param>
        public SchemaListDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), List<SchemaDto> Schemas = default(List<SchemaDto>))
        {
            this.Error = Error;
            this.Warnings = Warnings;
            this.Schemas = Schemas;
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
        /// Gets or Sets Schemas
        /// </summary>
        [DataMember(Name="schemas", EmitDefaultValue=false)]
        public List<SchemaDto> Schemas { get; set; }
    }

}
