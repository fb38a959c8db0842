using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Ager - class break Info
    /// </summary>
    [DataContract]
    public class TypeAgerClassBreakInfos :  IEquatable<TypeAgerClassBreakInfos>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeAgerClassBreakInfos" /> class.
        /// </summary>
        /// <param name="Colors">Colors.</param>
        /// <param name="OldestAge">OldestAge.</param>
        /// <param name="Alpha">Alpha.</param>
        /// <param name="Size">Size.</param>
        /// <param name="SynType">SynType.</param>
        public TypeAgerClassBreakInfos(List<int?> Colors = default, long? OldestAge = default, double? Alpha = default, double? Size = default, string SynType = default)
        {
            // The Colors list is stored by reference, not copied. Changes made later through the
            // caller's list show up here and change the results of Equals and ToJson.
            this.Colors = Colors;
            this.OldestAge = OldestAge;
            this.Alpha = Alpha;
            this.Size = Size;
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets Colors
        /// </summary>
        [DataMember(Name="colors", EmitDefaultValue=false)]
        public List<int?> Colors { get; set; }
        /// <summary>
        /// Gets or Sets OldestAge
        /// </summary>
        [DataMember(Name="oldestAge", EmitDefaultValue=false)]
        public long? OldestAge { get; set; }
        /// <summary>
        /// Gets or Sets Alpha
        /// </summary>
        [DataMember(Name="alpha", EmitDefaultValue=false)]
        public double? Alpha { get; set; }
        /// <summary>
        /// Gets or Sets Size
        /// </summary>
        [DataMember(Name="size", EmitDefaultValue=false)]
        public double? Size { get; set; }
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
            // The dump is for people to read. Colors is appended as an object, so it shows the
            // list's type name rather than its elements.
            var sb = new StringBuilder();
            sb.Append("class TypeAgerClassBreakInfos {\n");
            sb.Append("  Colors: ").Append(Colors).Append("\n");
            // Nullable numbers that are null append nothing. Alpha and Size use the current
            // culture's formatting, so the decimal separator can differ from the JSON output.
            sb.Append("  OldestAge: ").Append(OldestAge).Append("\n");
            sb.Append("  Alpha: ").Append(Alpha).Append("\n");
            sb.Append("  Size: ").Append(Size).Append("\n");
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
            // Null members are omitted under their DataMember names, for example oldestAge and
            // syn_Type. An empty Colors list is not null, so it is written as [].
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Objects of any other type turn into null through the as cast and compare as unequal.
            return this.Equals(obj as TypeAgerClassBreakInfos);
        }

        /// <summary>
        /// Returns true if TypeAgerClassBreakInfos instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeAgerClassBreakInfos to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeAgerClassBreakInfos other)
        {
            // A null argument is never equal to an instance.
            if (other == null)
                return false;

            // Colors compares element by element and in order, so [1, 2] and [2, 1] are different,
            // while two distinct lists holding the same values are equal. A null list is equal
            // only to another null list. For Alpha and Size, Equals on double? treats NaN as equal
            // to NaN, although == would not.
            return 
                (
                    this.Colors == other.Colors ||
                    this.Colors != null &&
                    other.Colors != null &&
                    this.Colors.SequenceEqual(other.Colors)
                ) && 
                (
                    this.OldestAge == other.OldestAge ||
                    this.OldestAge != null &&
                    this.OldestAge.Equals(other.OldestAge)
                ) && 
                (
                    this.Alpha == other.Alpha ||
                    this.Alpha != null &&
                    this.Alpha.Equals(other.Alpha)
                ) && 
                (
                    this.Size == other.Size ||
                    this.Size != null &&
                    this.Size.Equals(other.Size)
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
            // The running product can exceed the int range. Unchecked makes it wrap instead of
            // throwing.
            unchecked // Overflow is fine, just wrap
            {
                // Each non-null field folds in as hash * 59 + fieldHash. For example, if only
                // OldestAge is set, the result is 2419 plus the hash of the long.
                int hash = 41;
                    // Colors contributes the hashes of its elements, in order.
                    if (this.Colors != null)
                    foreach (var color in this.Colors)
                        hash = hash * 59 + color.GetHashCode();
                    if (this.OldestAge != null)
                    hash = hash * 59 + this.OldestAge.GetHashCode();
                    if (this.Alpha != null)
                    hash = hash * 59 + this.Alpha.GetHashCode();
                    if (this.Size != null)
                    hash = hash * 59 + this.Size.GetHashCode();
                    if (this.SynType != null)
                        hash = hash * 59 + this.SynType.GetHashCode();
                // Null fields add no step, so they contribute the same way on both sides of an
                // equal pair.
                return hash;
            }
        }
    }
}
