using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a Kvs entity object.
    /// </summary>
                    [DataContract]
        public class TypeKvs :  IEquatable<TypeKvs>
    { 

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeKvs" /> class.
        /// </summary>
        /// <param name="Kvs">Kvs.</param>
        /// <param name="SynType">SynType.</param>
        public TypeKvs(List<TypeKv> Kvs = null, string SynType = null)
        {
            // The caller's list is stored by reference. Adding to it later also changes this
            // instance.
            this.Kvs = Kvs;
            this.SynType = SynType;
                }

                /// <summary>
        /// Gets or Sets Kvs
        /// </summary>
                [DataMember(Name="kvs", EmitDefaultValue=false)]
        public List<TypeKv> Kvs { get; set; }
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
            // A list appends only its type name, not its items.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeKvs {\n");
            sb.Append("  Kvs: ").Append(Kvs).Append("\n");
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
            // A null list is left out. An empty list is written as an empty JSON array.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Only another TypeKvs can compare as equal.
            return this.Equals(obj as TypeKvs);
        }

        /// <summary>
        /// Returns true if TypeKvs instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeKvs to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeKvs other)
        {
            if (other == null)
                return false;

            // Lists match item by item in order, using TypeKv.Equals, so the same pairs in a
            // different order do not compare as equal. A null list does not match an empty one.
            return 
                (
                    this.Kvs == other.Kvs ||
                    this.Kvs != null &&
                    other.Kvs != null &&
                    this.Kvs.SequenceEqual(other.Kvs)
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
                // A null list is skipped, so an instance with both properties null hashes to 41.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Kvs != null)
                    hash = hash * 59 + this.Kvs.Aggregate(17, (h, kv) => h * 31 + (kv == null ? 0 : kv.GetHashCode()));
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }

}
