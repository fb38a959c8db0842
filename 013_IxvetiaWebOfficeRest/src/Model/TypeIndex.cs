using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a Index entity object.
    /// </summary>
                    [DataContract]
        public class TypeIndex :  IEquatable<TypeIndex>
    { 

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeIndex" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Fields">Fields.</param>
        /// <param name="IsAscending">IsAscending.</param>
        /// <param name="IsUnique">IsUnique.</param>
        /// <param name="Description">Description.</param>
        /// <param name="SynType">SynType.</param>
        public TypeIndex(string Name = null, string Fields = null, bool? IsAscending = null, bool? IsUnique = null, string Description = null, string SynType = null)
        {
            // Fields is a single string, not a list. The constructor does not validate or split
            // it.
            this.Name = Name;
            this.Fields = Fields;
            this.IsAscending = IsAscending;
            this.IsUnique = IsUnique;
            this.Description = Description;
            this.SynType = SynType;
                }

                /// <summary>
        /// Gets or Sets Name
        /// </summary>
                [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets Fields
        /// </summary>
                [DataMember(Name="fields", EmitDefaultValue=false)]
        public string Fields { get; set; }
        /// <summary>
        /// Gets or Sets IsAscending
        /// </summary>
                [DataMember(Name="isAscending", EmitDefaultValue=false)]
        public bool? IsAscending { get; set; }
        /// <summary>
        /// Gets or Sets IsUnique
        /// </summary>
                [DataMember(Name="isUnique", EmitDefaultValue=false)]
        public bool? IsUnique { get; set; }
        /// <summary>
        /// Gets or Sets Description
        /// </summary>
                [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }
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
            // Null strings and unset flags print as empty values after their labels.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeIndex {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Fields: ").Append(Fields).Append("\n");
            sb.Append("  IsAscending: ").Append(IsAscending).Append("\n");
            sb.Append("  IsUnique: ").Append(IsUnique).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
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
            // Unset flags are left out of the JSON. An IsUnique of false is written, because false
            // is not null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Only another TypeIndex can compare as equal.
            return this.Equals(obj as TypeIndex);
        }

        /// <summary>
        /// Returns true if TypeIndex instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeIndex to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeIndex other)
        {
            if (other == null)
                return false;

            // String properties are compared ordinally and case-sensitively. An IsAscending of
            // null does not match false.
            return 
                (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.Fields == other.Fields ||
                    this.Fields != null &&
                    this.Fields.Equals(other.Fields)
                ) && 
                (
                    this.IsAscending == other.IsAscending ||
                    this.IsAscending != null &&
                    this.IsAscending.Equals(other.IsAscending)
                ) && 
                (
                    this.IsUnique == other.IsUnique ||
                    this.IsUnique != null &&
                    this.IsUnique.Equals(other.IsUnique)
                ) && 
                (
                    this.Description == other.Description ||
                    this.Description != null &&
                    this.Description.Equals(other.Description)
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
                // Properties that are null are skipped in the hash. Non-null ones contribute hash
                // * 59 + value, in field order.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                    if (this.Fields != null)
                    hash = hash * 59 + this.Fields.GetHashCode();
                    if (this.IsAscending != null)
                    hash = hash * 59 + this.IsAscending.GetHashCode();
                    if (this.IsUnique != null)
                    hash = hash * 59 + this.IsUnique.GetHashCode();
                    if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }

}
