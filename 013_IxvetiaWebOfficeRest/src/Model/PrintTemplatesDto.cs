using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Print templates of a print service
    /// </summary>
    [DataContract]
    public class PrintTemplatesDto :  IEquatable<PrintTemplatesDto>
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
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PrintTemplatesDto {\n");
            sb.Append("  Error: ").Append(Error).Append("\n");
            sb.Append("  Warnings: ").Append(Warnings).Append("\n");
            sb.Append("  Templates: ").Append(Templates).Append("\n");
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
            return this.Equals(obj as PrintTemplatesDto);
        }

        /// <summary>
        /// Returns true if PrintTemplatesDto instances are equal
        /// </summary>
        /// <param name="other">Instance of PrintTemplatesDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PrintTemplatesDto other)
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
                    this.Templates == other.Templates ||
                    this.Templates != null &&
                    this.Templates.SequenceEqual(other.Templates)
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
                if (this.Templates != null)
                    hash = hash * 59 + this.Templates.GetHashCode();
                return hash;
            }
        }
    }

}
