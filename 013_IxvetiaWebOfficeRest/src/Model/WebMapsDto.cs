using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Web maps of a portal user
    /// </summary>
    [DataContract]
    public class WebMapsDto :  IEquatable<WebMapsDto>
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
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class WebMapsDto {\n");
            sb.Append("  Error: ").Append(Error).Append("\n");
            sb.Append("  Warnings: ").Append(Warnings).Append("\n");
            sb.Append("  Webmaps: ").Append(Webmaps).Append("\n");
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
            return this.Equals(obj as WebMapsDto);
        }

        /// <summary>
        /// Returns true if WebMapsDto instances are equal
        /// </summary>
        /// <param name="other">Instance of WebMapsDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(WebMapsDto other)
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
                    this.Webmaps == other.Webmaps ||
                    this.Webmaps != null &&
                    this.Webmaps.SequenceEqual(other.Webmaps)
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
                if (this.Webmaps != null)
                    hash = hash * 59 + this.Webmaps.GetHashCode();
                return hash;
            }
        }
    }

}
