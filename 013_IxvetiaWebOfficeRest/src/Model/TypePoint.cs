using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Point geometry. The structure of a point should be consistent with other classes that extend geometry.. 
    /// </summary>
    [DataContract]
    public class TypePoint :  IEquatable<TypePoint>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypePoint" /> class.
        /// </summary>
        /// <param name="SpatialReference">SpatialReference.</param>
        /// <param name="HasM">HasM.</param>
        /// <param name="HasZ">HasZ.</param>
        /// <param name="X">X.</param>
        /// <param name="Y">Y.</param>
        /// <param name="Z">Z.</param>
        /// <param name="M">M.</param>
        /// <param name="SynType">SynType.</param>
        public TypePoint(TypeSpatialReference SpatialReference = default(TypeSpatialReference), bool? HasM = default(bool?), bool? HasZ = default(bool?), double? X = default(double?), double? Y = default(double?), double? Z = default(double?), double? M = default(double?), string SynType = default(string))
        {
            // The constructor only copies values and checks nothing. Every argument is optional,
            // and any of them may stay null, meaning "absent".
            this.SpatialReference = SpatialReference;
            this.HasM = HasM;
            this.HasZ = HasZ;
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.M = M;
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
        /// Gets or Sets X
        /// </summary>
        [DataMember(Name="x", EmitDefaultValue=false)]
        public double? X { get; set; }
        /// <summary>
        /// Gets or Sets Y
        /// </summary>
        [DataMember(Name="y", EmitDefaultValue=false)]
        public double? Y { get; set; }
        /// <summary>
        /// Gets or Sets Z
        /// </summary>
        [DataMember(Name="z", EmitDefaultValue=false)]
        public double? Z { get; set; }
        /// <summary>
        /// Gets or Sets M
        /// </summary>
        [DataMember(Name="m", EmitDefaultValue=false)]
        public double? M { get; set; }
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
            // A null member appends nothing, so its line shows only the label, e.g. "  Z: ".
            // Doubles are formatted with the current culture.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypePoint {\n");
            // This nests the multi-line text of TypeSpatialReference.ToString inside this block.
            sb.Append("  SpatialReference: ").Append(SpatialReference).Append("\n");
            sb.Append("  HasM: ").Append(HasM).Append("\n");
            sb.Append("  HasZ: ").Append(HasZ).Append("\n");
            sb.Append("  X: ").Append(X).Append("\n");
            sb.Append("  Y: ").Append(Y).Append("\n");
            sb.Append("  Z: ").Append(Z).Append("\n");
            sb.Append("  M: ").Append(M).Append("\n");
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
            // Newtonsoft.Json follows the DataContract attributes, so the output uses the
            // DataMember names such as "x" and "syn_Type". Members that are null are left out
            // because EmitDefaultValue=false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument, or an object of another type, turns into null through "as", and the
            // typed overload then returns false.
            return this.Equals(obj as TypePoint);
        }

        /// <summary>
        /// Returns true if TypePoint instances are equal
        /// </summary>
        /// <param name="other">Instance of TypePoint to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypePoint other)
        {
            if (other == null)
                return false;

            // For each member, "==" covers the case where both sides are null or equal. The right
            // side runs only when this side is non-null. Nullable double Equals treats NaN as
            // equal to NaN, so two points with X = NaN compare equal even though "==" alone would
            // say they differ.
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
                    this.X == other.X ||
                    this.X != null &&
                    this.X.Equals(other.X)
                ) && 
                (
                    this.Y == other.Y ||
                    this.Y != null &&
                    this.Y.Equals(other.Y)
                ) && 
                (
                    this.Z == other.Z ||
                    this.Z != null &&
                    this.Z.Equals(other.Z)
                ) && 
                (
                    this.M == other.M ||
                    this.M != null &&
                    this.M.Equals(other.M)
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
                // The hash starts at 41, and each non-null member folds in as hash * 59 +
                // memberHash. For example, with only X set, the result is 41 * 59 +
                // X.GetHashCode() = 2419 + X.GetHashCode(). Null members are skipped, so they do
                // not change the hash.
                int hash = 41;
                // Members must be folded in the same order for every instance. Objects that are
                // equal by Equals then produce the same hash.
                if (this.SpatialReference != null)
                    hash = hash * 59 + this.SpatialReference.GetHashCode();
                if (this.HasM != null)
                    hash = hash * 59 + this.HasM.GetHashCode();
                if (this.HasZ != null)
                    hash = hash * 59 + this.HasZ.GetHashCode();
                if (this.X != null)
                    hash = hash * 59 + this.X.GetHashCode();
                if (this.Y != null)
                    hash = hash * 59 + this.Y.GetHashCode();
                if (this.Z != null)
                    hash = hash * 59 + this.Z.GetHashCode();
                if (this.M != null)
                    hash = hash * 59 + this.M.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
