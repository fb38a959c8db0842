using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a Envelope entity object.
    /// </summary>
                    [DataContract]
        public class TypeEnvelope :  IEquatable<TypeEnvelope>
    { 

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeEnvelope" /> class.
        /// </summary>
        /// <param name="SpatialReference">SpatialReference.</param>
        /// <param name="HasM">HasM.</param>
        /// <param name="HasZ">HasZ.</param>
        /// <param name="Xmin">Xmin.</param>
        /// <param name="Ymin">Ymin.</param>
        /// <param name="Xmax">Xmax.</param>
        /// <param name="Ymax">Ymax.</param>
        /// <param name="SynType">SynType.</param>
        public TypeEnvelope(TypeSpatialReference SpatialReference = null, bool? HasM = null, bool? HasZ = null, double? Xmin = null, double? Ymin = null, double? Xmax = null, double? Ymax = null, string SynType = null)
        {
            // No check is made that Xmin <= Xmax or Ymin <= Ymax, so inverted or partial extents
            // are stored as given.
            this.SpatialReference = SpatialReference;
            this.HasM = HasM;
            this.HasZ = HasZ;
            this.Xmin = Xmin;
            this.Ymin = Ymin;
            this.Xmax = Xmax;
            this.Ymax = Ymax;
            this.SynType = SynType;
                }

                /// <summary>
        /// Gets or Sets SpatialReference
        /// </summary>
                [DataMember(Name="spatialReference", EmitDefaultValue=false)]
        public TypeSpatialReference SpatialReference { get; set; }
        /// <summary>
        /// Gets or Sets HasM
        /// </summary>
                [DataMember(Name="hasM", EmitDefaultValue=false)]
        public bool? HasM { get; set; }
        /// <summary>
        /// Gets or Sets HasZ
        /// </summary>
                [DataMember(Name="hasZ", EmitDefaultValue=false)]
        public bool? HasZ { get; set; }
        /// <summary>
        /// Gets or Sets Xmin
        /// </summary>
                [DataMember(Name="xmin", EmitDefaultValue=false)]
        public double? Xmin { get; set; }
        /// <summary>
        /// Gets or Sets Ymin
        /// </summary>
                [DataMember(Name="ymin", EmitDefaultValue=false)]
        public double? Ymin { get; set; }
        /// <summary>
        /// Gets or Sets Xmax
        /// </summary>
                [DataMember(Name="xmax", EmitDefaultValue=false)]
        public double? Xmax { get; set; }
        /// <summary>
        /// Gets or Sets Ymax
        /// </summary>
                [DataMember(Name="ymax", EmitDefaultValue=false)]
        public double? Ymax { get; set; }
        /// <summary>
        /// Gets or Sets SynType
        /// </summary>
                [DataMember(Name="syn_Type", EmitDefaultValue=false)]
        public string SynType { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The nullable doubles are formatted with the current culture, so the decimal
            // separator in this text can vary by machine.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeEnvelope {\n");
            sb.Append("  SpatialReference: ").Append(SpatialReference).Append("\n");
            sb.Append("  HasM: ").Append(HasM).Append("\n");
            sb.Append("  HasZ: ").Append(HasZ).Append("\n");
            sb.Append("  Xmin: ").Append(Xmin).Append("\n");
            sb.Append("  Ymin: ").Append(Ymin).Append("\n");
            sb.Append("  Xmax: ").Append(Xmax).Append("\n");
            sb.Append("  Ymax: ").Append(Ymax).Append("\n");
            sb.Append("  SynType: ").Append(SynType).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Properties left null are left out of the output, so an envelope with only xmin and
            // ymax set serializes just those two fields.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Objects of other types, and null, compare as not equal.
            return this.Equals(obj as TypeEnvelope);
        }

        /// <summary>
        /// Returns true if TypeEnvelope instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeEnvelope to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeEnvelope other)
        {
            if (other == null)
                return false;

            // Coordinates are compared exactly, with no tolerance. For example, 0.1 + 0.2 does not
            // match 0.3. A NaN coordinate still matches NaN through double.Equals, even though ==
            // is false for it.
            return 
                (
                    this.SpatialReference == other.SpatialReference ||
                    this.SpatialReference != null &&
                    this.SpatialReference.Equals(other.SpatialReference)
                ) && 
                (
                    this.HasM == other.HasM ||
                    this.HasM != null &&
                    this.HasM.Equals(other.HasM)
                ) && 
                (
                    this.HasZ == other.HasZ ||
                    this.HasZ != null &&
                    this.HasZ.Equals(other.HasZ)
                ) && 
                (
                    this.Xmin == other.Xmin ||
                    this.Xmin != null &&
                    this.Xmin.Equals(other.Xmin)
                ) && 
                (
                    this.Ymin == other.Ymin ||
                    this.Ymin != null &&
                    this.Ymin.Equals(other.Ymin)
                ) && 
                (
                    this.Xmax == other.Xmax ||
                    this.Xmax != null &&
                    this.Xmax.Equals(other.Xmax)
                ) && 
                (
                    this.Ymax == other.Ymax ||
                    this.Ymax != null &&
                    this.Ymax.Equals(other.Ymax)
                ) && 
                (
                    this.SynType == other.SynType ||
                    this.SynType != null &&
                    this.SynType.Equals(other.SynType)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrapping on overflow is intended here. Only the hash needs to be stable, not its
            // size.
            unchecked // Overflow is fine, just wrap
            {
                // Null properties are skipped, so an envelope with everything null hashes to 41.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.SpatialReference != null)
                    hash = hash * 59 + this.SpatialReference.GetHashCode();
                    if (this.HasM != null)
                    hash = hash * 59 + this.HasM.GetHashCode();
                    if (this.HasZ != null)
                    hash = hash * 59 + this.HasZ.GetHashCode();
                    if (this.Xmin != null)
                    hash = hash * 59 + this.Xmin.GetHashCode();
                    if (this.Ymin != null)
                    hash = hash * 59 + this.Ymin.GetHashCode();
                    if (this.Xmax != null)
                    hash = hash * 59 + this.Xmax.GetHashCode();
                    if (this.Ymax != null)
                    hash = hash * 59 + this.Ymax.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }

}
