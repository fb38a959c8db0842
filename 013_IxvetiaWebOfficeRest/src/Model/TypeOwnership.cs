using System;
using System.Text;
using System.Net.Mime;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ixvetia.WebOffice.Rest.Model;
using System.Linq;

namespace Ixvetia.WebOffice.Rest.Model { 
    /// <summary>
    /// TypeOwnership
    /// </summary>
    [DataContract]
    public class TypeOwnership : IEquatable<TypeOwnership>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeOwnership" /> class.
        /// </summary>
        /// <param name="AllowOthersToQuery">.</param>
        /// <param name="SynType">SynType.</param>
        public TypeOwnership(bool? AllowOthersToQuery = default, string SynType = default)
        {
            // A null AllowOthersToQuery is omitted from the JSON, so null and false are not the
            // same thing on the wire.
            this.AllowOthersToQuery = AllowOthersToQuery;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets AllowOthersToQuery
        /// </summary>
        [DataMember(Name = "allowOthersToQuery", EmitDefaultValue = false)]
        public bool? AllowOthersToQuery { get; set; }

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
            // A null member prints as an empty value.
            var sb = new StringBuilder();
            sb.Append("class TypeOwnership {\n");
            sb.Append("  AllowOthersToQuery: ").Append(AllowOthersToQuery).Append("\n");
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
            // Objects of other types and null give false.
            return this.Equals(obj as TypeOwnership);
        }

        /// <summary>
        /// Returns true if TypeOwnership instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeOwnership to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeOwnership other)
        {
            if (other == null)
                return false;

            // Two nulls are equal; null against false is not.
            return 
                (
                    this.AllowOthersToQuery == other.AllowOthersToQuery ||
                    this.AllowOthersToQuery != null &&
                    this.AllowOthersToQuery.Equals(other.AllowOthersToQuery)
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
            // unchecked makes an overflowing product wrap.
            unchecked // Overflow is fine, just wrap
            {
                // With both members null the hash stays 41.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.AllowOthersToQuery != null)
                    hash = hash * 59 + this.AllowOthersToQuery.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
