using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Polyline geometry.
    /// </summary>
    [DataContract]
    public class TypePolyline :  IEquatable<TypePolyline>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypePolyline" /> class.
        /// </summary>
        [JsonConstructor]
        protected TypePolyline() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypePolyline" /> class.
        /// </summary>
        /// <param name="SpatialReference">SpatialReference.</param>
        /// <param name="HasM">HasM.</param>
        /// <param name="HasZ">HasZ.</param>
        /// <param name="Paths">An array of paths (list of points). May not be null. (required).</param>
        /// <param name="SynType">SynType.</param>
        public TypePolyline(TypeSpatialReference SpatialReference = default(TypeSpatialReference), bool? HasM = default(bool?), bool? HasZ = default(bool?), List<ArrayOfCoords> Paths = default(List<ArrayOfCoords>), string SynType = default(string))
        {
            // to ensure "Paths" is required (not null)
            if (Paths == null) {
                // Paths is checked first, so a null Paths throws before any other member is
                // assigned.
                throw new InvalidDataException("Paths is a required property for TypePolyline and cannot be null");
            } else {
                this.Paths = Paths;
            }
            // The other members are optional and are copied without checks.
            this.SpatialReference = SpatialReference;
            this.HasM = HasM;
            this.HasZ = HasZ;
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
        /// An array of paths (list of points). May not be null.
        /// </summary>
        /// <value>An array of paths (list of points). May not be null.</value>
        [DataMember(Name="paths", EmitDefaultValue=false)]
        public List<ArrayOfCoords> Paths { get; set; }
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
            // Paths is appended through List.ToString, which prints the type name rather than the
            // coordinates.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypePolyline {\n");
            sb.Append("  SpatialReference: ").Append(SpatialReference).Append("\n");
            sb.Append("  HasM: ").Append(HasM).Append("\n");
            sb.Append("  HasZ: ").Append(HasZ).Append("\n");
            sb.Append("  Paths: ").Append(Paths).Append("\n");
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
            // Members are named by their DataMember names. Null members are omitted, so a Paths of
            // null is left out of the JSON entirely.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a TypePolyline, including null, compares unequal.
            return this.Equals(obj as TypePolyline);
        }

        /// <summary>
        /// Returns true if TypePolyline instances are equal
        /// </summary>
        /// <param name="other">Instance of TypePolyline to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypePolyline other)
        {
            if (other == null)
                return false;

            // Paths are compared element by element, in order, using each ArrayOfCoords' Equals.
            // The same paths listed in a different order compare unequal. Two lists that are the
            // same reference match through "==" without being walked.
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
                    this.Paths == other.Paths ||
                    this.Paths != null && other.Paths != null &&
                    this.Paths.SequenceEqual(other.Paths)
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
            unchecked // Overflow is fine, just wrap
            {
                // This uses the same 41 / 59 folding as the other models. Null members are
                // skipped, and unchecked lets the products wrap around int.
                int hash = 41;
                if (this.SpatialReference != null)
                    hash = hash * 59 + this.SpatialReference.GetHashCode();
                if (this.HasM != null)
                    hash = hash * 59 + this.HasM.GetHashCode();
                if (this.HasZ != null)
                    hash = hash * 59 + this.HasZ.GetHashCode();
                if (this.Paths != null)
                    foreach (var path in this.Paths)
                        hash = hash * 59 + (path != null ? path.GetHashCode() : 0);
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
