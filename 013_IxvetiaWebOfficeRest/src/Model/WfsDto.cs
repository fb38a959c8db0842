using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Capabilities of a WFS
    /// </summary>
    [DataContract]
    public class WfsDto :  IEquatable<WfsDto>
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
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class WfsDto {\n");
            sb.Append("  Error: ").Append(Error).Append("\n");
            sb.Append("  Warnings: ").Append(Warnings).Append("\n");
            sb.Append("  Version: ").Append(Version).Append("\n");
            sb.Append("  Operations: ").Append(Operations).Append("\n");
            sb.Append("  FeatureTypeOperations: ").Append(FeatureTypeOperations).Append("\n");
            sb.Append("  FeatureTypes: ").Append(FeatureTypes).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as WfsDto);
        }

        /// <summary>
        /// Returns true if WfsDto instances are equal
        /// </summary>
        /// <param name="other">Instance of WfsDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(WfsDto other)
        {
            if (other == null)
                return false;

            return (
                    this.Error == other.Error ||
                    this.Error != null &&
                    this.Error.Equals(other.Error)
                ) && 
                (
                    this.Warnings == other.Warnings ||
                    this.Warnings != null &&
                    this.Warnings.SequenceEqual(other.Warnings)
                ) && 
                (
                    this.Version == other.Version ||
                    this.Version != null &&
                    this.Version.Equals(other.Version)
                ) && 
                (
                    this.Operations == other.Operations ||
                    this.Operations != null &&
                    this.Operations.SequenceEqual(other.Operations)
                ) && 
                (
                    this.FeatureTypeOperations == other.FeatureTypeOperations ||
                    this.FeatureTypeOperations != null &&
                    this.FeatureTypeOperations.SequenceEqual(other.FeatureTypeOperations)
                ) && 
                (
                    this.FeatureTypes == other.FeatureTypes ||
                    this.FeatureTypes != null &&
                    this.FeatureTypes.SequenceEqual(other.FeatureTypes)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                if (this.Error != null)
                    hash = hash * 59 + this.Error.GetHashCode();
                if (this.Warnings != null)
                    hash = hash * 59 + this.Warnings.GetHashCode();
                if (this.Version != null)
                    hash = hash * 59 + this.Version.GetHashCode();
                if (this.Operations != null)
                    hash = hash * 59 + this.Operations.GetHashCode();
                if (this.FeatureTypeOperations != null)
                    hash = hash * 59 + this.FeatureTypeOperations.GetHashCode();
                if (this.FeatureTypes != null)
                    hash = hash * 59 + this.FeatureTypes.GetHashCode();
                return hash;
            }
        }
    }

}
