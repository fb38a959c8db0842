using System;
using System.Text;
using System.Net.Mime;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ixvetia.WebOffice.Rest.Model;
using System.Linq;

namespace Ixvetia.WebOffice.Rest.Model { 
    /// <summary>
    /// TypeObservationAger
    /// </summary>
    [DataContract]
    public class TypeObservationAger : IEquatable<TypeObservationAger>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeObservationAger" /> class.
        /// </summary>
        /// <param name="TimeUnits">TimeUnits.</param>
        /// <param name="AgerClassBreakInfos">.</param>
        /// <param name="ColorRanges">.</param>
        /// <param name="AlphaRanges">.</param>
        /// <param name="SizeRanges">.</param>
        /// <param name="SynType">SynType.</param>
        public TypeObservationAger(string TimeUnits = default, List<TypeAgerClassBreakInfos> AgerClassBreakInfos = default, List<int?> ColorRanges = default, List<double?> AlphaRanges = default, List<double?> SizeRanges = default, string SynType = default)
        {
            // The lists are stored by reference, not copied, so later edits by the caller change
            // this object.
            this.TimeUnits = TimeUnits;
            this.AgerClassBreakInfos = AgerClassBreakInfos;
            this.ColorRanges = ColorRanges;
            this.AlphaRanges = AlphaRanges;
            this.SizeRanges = SizeRanges;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets TimeUnits
        /// </summary>
        [DataMember(Name = "timeUnits", EmitDefaultValue = false)]
        public string TimeUnits { get; set; }

        /// <summary>
        /// Gets or Sets AgerClassBreakInfos
        /// </summary>
        [DataMember(Name = "agerClassBreakInfos", EmitDefaultValue = false)]
        public List<TypeAgerClassBreakInfos> AgerClassBreakInfos { get; set; }

        /// <summary>
        /// Gets or Sets ColorRanges
        /// </summary>
        [DataMember(Name = "colorRanges", EmitDefaultValue = false)]
        public List<int?> ColorRanges { get; set; }

        /// <summary>
        /// Gets or Sets AlphaRanges
        /// </summary>
        [DataMember(Name = "alphaRanges", EmitDefaultValue = false)]
        public List<double?> AlphaRanges { get; set; }

        /// <summary>
        /// Gets or Sets SizeRanges
        /// </summary>
        [DataMember(Name = "sizeRanges", EmitDefaultValue = false)]
        public List<double?> SizeRanges { get; set; }

        /// <summary>
        /// Gets or Sets SynType
        /// </summary>
        [DataMember(Name = "syn_Type", EmitDefaultValue = false)]
        public string SynType { get; set; }
        

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class TypeObservationAger {\n");
            sb.Append("  TimeUnits: ").Append(TimeUnits).Append("\n");
            // A List prints its type name, not its items, so this line does not show list
            // contents.
            sb.Append("  AgerClassBreakInfos: ").Append(AgerClassBreakInfos).Append("\n");
            sb.Append("  ColorRanges: ").Append(ColorRanges).Append("\n");
            sb.Append("  AlphaRanges: ").Append(AlphaRanges).Append("\n");
            sb.Append("  SizeRanges: ").Append(SizeRanges).Append("\n");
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
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TypeObservationAger);
        }

        /// <summary>
        /// Returns true if TypeObservationAger instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeObservationAger to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeObservationAger other)
        {
            if (other == null)
                return false;

            // Lists compare item by item in order with SequenceEqual: the same items in another
            // order are unequal, and a null list never equals an empty one.
            return 
                (
                    this.TimeUnits == other.TimeUnits ||
                    this.TimeUnits != null &&
                    this.TimeUnits.Equals(other.TimeUnits)
                ) && 
                (
                    this.AgerClassBreakInfos == other.AgerClassBreakInfos ||
                    this.AgerClassBreakInfos != null &&
                    other.AgerClassBreakInfos != null &&
                    this.AgerClassBreakInfos.SequenceEqual(other.AgerClassBreakInfos)
                ) && 
                (
                    this.ColorRanges == other.ColorRanges ||
                    this.ColorRanges != null &&
                    other.ColorRanges != null &&
                    this.ColorRanges.SequenceEqual(other.ColorRanges)
                ) && 
                (
                    this.AlphaRanges == other.AlphaRanges ||
                    this.AlphaRanges != null &&
                    other.AlphaRanges != null &&
                    this.AlphaRanges.SequenceEqual(other.AlphaRanges)
                ) && 
                (
                    this.SizeRanges == other.SizeRanges ||
                    this.SizeRanges != null &&
                    other.SizeRanges != null &&
                    this.SizeRanges.SequenceEqual(other.SizeRanges)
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
            // unchecked lets the product wrap rather than throw on overflow.
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.TimeUnits != null)
                    hash = hash * 59 + this.TimeUnits.GetHashCode();
                    // The list hash comes from its items, so two lists with equal items, which
                    // Equals treats as equal, hash alike.
                    if (this.AgerClassBreakInfos != null)
                    hash = hash * 59 + this.AgerClassBreakInfos.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                    if (this.ColorRanges != null)
                    hash = hash * 59 + this.ColorRanges.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                    if (this.AlphaRanges != null)
                    hash = hash * 59 + this.AlphaRanges.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                    if (this.SizeRanges != null)
                    hash = hash * 59 + this.SizeRanges.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
