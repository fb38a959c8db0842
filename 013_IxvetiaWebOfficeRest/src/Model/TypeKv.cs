using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a Kv entity object.
    /// </summary>
                    [DataContract]
        public class TypeKv :  IEquatable<TypeKv>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeKv" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected TypeKv() { }

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeKv" /> class.
        /// </summary>
        /// <param name="Value">Value (required).</param>
        /// <param name="Key">Key.</param>
        /// <param name="SynType">SynType.</param>
        public TypeKv(TypeKvValue Value = null, string Key = null, string SynType = null)
        {
            // to ensure "Value" is required (not null)
            if (Value == null)
            {
                // Creating a TypeKv with a null Value throws InvalidDataException. Key and SynType
                // may stay null.
                throw new System.IO.InvalidDataException("Value is a required property for TypeKv and cannot be null");
            }
            else
            {
                // The caller's object is stored by reference, not copied.
                this.Value = Value;
            }
            // Key is optional and accepts null or duplicates. Nothing here enforces uniqueness
            // across a list.
            this.Key = Key;
            this.SynType = SynType;
                }

                /// <summary>
        /// Gets or Sets Value
        /// </summary>
                [DataMember(Name="value", EmitDefaultValue=false)]
        public TypeKvValue Value { get; set; }
        /// <summary>
        /// Gets or Sets Key
        /// </summary>
                [DataMember(Name="key", EmitDefaultValue=false)]
        public string Key { get; set; }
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
            // Value is printed through its own ToString, so its nested text appears inline.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeKv {\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
            sb.Append("  Key: ").Append(Key).Append("\n");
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
            // The protected constructor marked JsonConstructor is used when reading JSON, and it
            // skips the null check. A deserialized TypeKv can therefore hold a null Value.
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
            return this.Equals(obj as TypeKv);
        }

        /// <summary>
        /// Returns true if TypeKv instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeKv to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeKv other)
        {
            if (other == null)
                return false;

            // Value is compared through TypeKvValue.Equals. A null Value on both sides, which is
            // possible after deserialization, still counts as a match.
            return 
                (
                    this.Value == other.Value ||
                    this.Value != null &&
                    this.Value.Equals(other.Value)
                ) && 
                (
                    this.Key == other.Key ||
                    this.Key != null &&
                    this.Key.Equals(other.Key)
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
            // Overflow wraps instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // A null Value adds nothing to the hash, the same as the other optional fields.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Value != null)
                    hash = hash * 59 + this.Value.GetHashCode();
                    if (this.Key != null)
                    hash = hash * 59 + this.Key.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }

}
