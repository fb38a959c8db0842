using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a KvValue entity object.
    /// </summary>
                    [DataContract]
        public class TypeKvValue :  IEquatable<TypeKvValue>
    { 

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeKvValue" /> class.
        /// </summary>
        /// <param name="SynType">SynType.</param>
        public TypeKvValue(string SynType = null)
        {
            // SynType is the only property of this type.
            this.SynType = SynType;
                }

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
            // This prints a single line for SynType, which is empty when it is null.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeKvValue {\n");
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
            // When SynType is null, the JSON is an empty object.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Only another TypeKvValue can compare as equal.
            return this.Equals(obj as TypeKvValue);
        }

        /// <summary>
        /// Returns true if TypeKvValue instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeKvValue to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeKvValue other)
        {
            if (other == null)
                return false;

            // Two instances are equal exactly when their SynType strings match ordinally, or are
            // both null.
            return 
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
                // With SynType null the hash is 41. Otherwise it is 2419 + hash(SynType), which
                // may wrap.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }

}
