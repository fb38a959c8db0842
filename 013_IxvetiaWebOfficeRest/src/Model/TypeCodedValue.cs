using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Defines the CodedValue
    /// </summary>
    [DataContract]
    public class TypeCodedValue : IEquatable<TypeCodedValue>
    {  
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeCodedValue" /> class.
        /// </summary>
        /// <param name="Code">Code.</param>
        /// <param name="Name">Name.</param>
        /// <param name="SynType">SynType.</param>
        public TypeCodedValue(string Code = default, string Name = default, string SynType = default)
        {
            // All three strings are kept as given. Null and empty are different values for Equals,
            // and only null is left out of the JSON.
            this.Code = Code;
            this.Name = Name;
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [DataMember(Name="code", EmitDefaultValue=false)]
        public string Code { get; set; }
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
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
            // Strings are appended with no quotes, so an empty Code and a null Code print the same
            // way.
            var sb = new StringBuilder();
            sb.Append("class TypeCodedValue {\n");
            sb.Append("  Code: ").Append(Code).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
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
            // The JSON keys come from DataMember: code, name and syn_Type. Null members are not
            // written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A non-TypeCodedValue argument becomes null through the cast and gives false.
            return this.Equals(obj as TypeCodedValue);
        }

        /// <summary>
        /// Returns true if TypeCodedValue instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeCodedValue to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeCodedValue other)
        {
            // A null argument is never equal.
            if (other == null)
                return false;

            // Code, Name and SynType must all match with ordinal, case-sensitive string equality.
            // A null on one side and text on the other is unequal, and two nulls are equal.
            return 
                (
                    this.Code == other.Code ||
                    this.Code != null &&
                    this.Code.Equals(other.Code)
                ) && 
                (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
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
            // Unchecked lets the multiply-add wrap past the int range instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41 and multiplies by 59 for each non-null string, in the
                // order Code, Name, SynType. A null field adds no step.
                int hash = 41;
                    if (this.Code != null)
                    hash = hash * 59 + this.Code.GetHashCode();
                    if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                    if (this.SynType != null)
                        hash = hash * 59 + this.SynType.GetHashCode();
                // String hashes differ between processes, so this value is only meaningful within
                // one run.
                return hash;
            }
        }
    }
}
