using System;
using System.Text;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Warning of a WebOffice REST reply
    /// </summary>
    [DataContract]
    public class WarningDto :  IEquatable<WarningDto>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="WarningDto" /> class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="ElementId">ElementId.</param>
        /// <param name="Description">Description.</param>
        public WarningDto(string Type = default(string), string ElementId = default(string), string Description = default(string))
        {
            this.Type = Type;
            this.ElementId = ElementId;
            this.Description = Description;
        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }
        /// <summary>
        /// Gets or Sets ElementId
        /// </summary>
        [DataMember(Name="element_id", EmitDefaultValue=false)]
        public string ElementId { get; set; }
        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class WarningDto {\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  ElementId: ").Append(ElementId).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as WarningDto);
        }

        /// <summary>
        /// Returns true if WarningDto instances are equal
        /// </summary>
        /// <param name="other">Instance of WarningDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(WarningDto other)
        {
            if (other == null)
                return false;

            return (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                ) && 
                (
                    this.ElementId == other.ElementId ||
                    this.ElementId != null &&
                    this.ElementId.Equals(other.ElementId)
                ) && 
                (
                    this.Description == other.Description ||
                    this.Description != null &&
                    this.Description.Equals(other.Description)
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
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                if (this.ElementId != null)
                    hash = hash * 59 + this.ElementId.GetHashCode();
                if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                return hash;
            }
        }
    }

}
