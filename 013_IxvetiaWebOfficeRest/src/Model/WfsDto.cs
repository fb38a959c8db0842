using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Capabilities of a WFS
    /// </summary>
    [DataContract]
    public class WfsDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="WfsDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="Version">Version.</param>
        /// <param name="Operations">Operations.</param>
        /// <param name="FeatureTypeOperations">FeatureTypeOperations.</param>
        /// <param name="FeatureTypes">FeatureTypes.</param>
        public WfsDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), string Version = default(string), List<string> Operations = default(List<string>), List<string> FeatureTypeOperations = default(List<string>), List<WfsFeatureTypeDto> FeatureTypes = default(List<WfsFeatureTypeDto>))
        {
            this.Error = Error;
            this.Warnings = Warnings;
            this.Version = Version;
            this.Operations = Operations;
            this.FeatureTypeOperations = FeatureTypeOperations;
            this.FeatureTypes = FeatureTypes;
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
        /// Gets or Sets Version
        /// </summary>
        [DataMember(Name="version", EmitDefaultValue=false)]
        public string Version { get; set; }
        /// <summary>
        /// Gets or Sets Operations
        /// </summary>
        [DataMember(Name="operations", EmitDefaultValue=false)]
        public List<string> Operations { get; set; }
        /// <summary>
        /// Gets or Sets FeatureTypeOperations
        /// </summary>
        [DataMember(Name="feature_type_operations", EmitDefaultValue=false)]
        public List<string> FeatureTypeOperations { get; set; }
        /// <summary>
        /// Gets or Sets FeatureTypes
        /// </summary>
        [DataMember(Name="feature_types", EmitDefaultValue=false)]
        public List<WfsFeatureTypeDto> FeatureTypes { get; set; }
    }

}
