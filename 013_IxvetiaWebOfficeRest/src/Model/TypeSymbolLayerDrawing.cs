using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Symbol
    /// </summary>
    [DataContract]
    public class TypeSymbolLayerDrawing :  IEquatable<TypeSymbolLayerDrawing>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeSymbolLayerDrawing" /> class.
        /// </summary>
        /// <param name="Type">Type.</param>
        /// <param name="SynType">SynType.</param>
        public TypeSymbolLayerDrawing(string Type = default(string), string SynType = default(string))
        {
            this.Type = Type;
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }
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
            var sb = new StringBuilder();
            sb.Append("class TypeSymbolLayerDrawing {\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TypeSymbolLayerDrawing);
        }

        /// <summary>
        /// Returns true if TypeSymbolLayerDrawing instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeSymbolLayerDrawing to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeSymbolLayerDrawing other)
        {
            if (other == null)
                return false;

            return (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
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
                int hash = 41;
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }
    }

}
