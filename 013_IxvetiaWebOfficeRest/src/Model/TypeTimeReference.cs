using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// Defines TypeTimeReference
    /// </summary>
    [DataContract]
    public class TypeTimeReference :  IEquatable<TypeTimeReference>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeTimeReference" /> class.
        /// </summary>
        /// <param name="TimeZone">TimeZone.</param>
        /// <param name="RespectsDaylightSaving">RespectsDaylightSaving.</param>
        /// <param name="SynType">SynType.</param>
        public TypeTimeReference(string TimeZone = default(string), bool? RespectsDaylightSaving = default(bool?), string SynType = default(string))
        {
            // All members are optional and stored without checks. TimeZone is kept as free text,
            // and nothing here validates its name.
            this.TimeZone = TimeZone;
            // RespectsDaylightSaving is tri-state: null means unspecified and is omitted from the
            // JSON, which is distinct from false.
            this.RespectsDaylightSaving = RespectsDaylightSaving;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets TimeZone
        /// </summary>
        [DataMember(Name="timeZone", EmitDefaultValue=false)]
        public string TimeZone { get; set; }

        /// <summary>
        /// Gets or Sets RespectsDaylightSaving
        /// </summary>
        [DataMember(Name="respectsDaylightSaving", EmitDefaultValue=false)]
        public bool? RespectsDaylightSaving { get; set; }

        /// <summary>
        /// A discriminator for inheritance.
        /// </summary>
        /// <value>A discriminator for inheritance.</value>
        [DataMember(Name="syn_Type", EmitDefaultValue=false)]
        public string SynType { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Produces a multi-line debug dump. A null value prints as nothing after its label.
            var sb = new StringBuilder();
            sb.Append("class TypeTimeReference {\n");
            sb.Append("  TimeZone: ").Append(TimeZone).Append("\n");
            sb.Append("  RespectsDaylightSaving: ").Append(RespectsDaylightSaving).Append("\n");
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
            // Keys come out as "timeZone", "respectsDaylightSaving" and "syn_Type". Null members
            // are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A non-TypeTimeReference argument becomes null and so compares unequal.
            return this.Equals(obj as TypeTimeReference);
        }

        /// <summary>
        /// Returns true if TypeTimeReference instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeTimeReference to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeTimeReference other)
        {
            // A null argument is never equal.
            if (other == null)
                return false;

            // String members compare ordinally and case-sensitively, so "UTC" and "utc" are
            // unequal. Two nulls count as equal.
            return 
                (
                    this.TimeZone == other.TimeZone ||
                    this.TimeZone != null &&
                    this.TimeZone.Equals(other.TimeZone)
                ) && 
                (
                    this.RespectsDaylightSaving == other.RespectsDaylightSaving ||
                    this.RespectsDaylightSaving != null &&
                    this.RespectsDaylightSaving.Equals(other.RespectsDaylightSaving)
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
            // unchecked lets the combining arithmetic wrap on overflow.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41, and each set member applies hash * 59 + memberHash. With only
                // RespectsDaylightSaving = false (hash 0), the result is 41 * 59 + 0 = 2419.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.TimeZone != null)
                    hash = hash * 59 + this.TimeZone.GetHashCode();
                if (this.RespectsDaylightSaving != null)
                    hash = hash * 59 + this.RespectsDaylightSaving.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                // Members are combined in declaration order. Null members add nothing.
                return hash;
            }
        }

    }
}
