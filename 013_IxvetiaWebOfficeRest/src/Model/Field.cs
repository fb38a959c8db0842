using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Field
    /// </summary>
    [DataContract]
    public class Field :  IEquatable<Field>
    { 
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// Enum SmallInteger for value: esriFieldTypeSmallInteger
            /// </summary>
            [EnumMember(Value = "esriFieldTypeSmallInteger")]
            SmallInteger = 0,

            /// <summary>
            /// Enum Integer for value: esriFieldTypeInteger
            /// </summary>
            [EnumMember(Value = "esriFieldTypeInteger")]
            Integer = 1,

            /// <summary>
            /// Enum BigInteger for value: esriFieldTypeBigInteger
            /// </summary>
            [EnumMember(Value = "esriFieldTypeBigInteger")]
            BigInteger = 2,

            /// <summary>
            /// Enum Single for value: esriFieldTypeSingle
            /// </summary>
            [EnumMember(Value = "esriFieldTypeSingle")]
            Single = 3,

            /// <summary>
            /// Enum Double for value: esriFieldTypeDouble
            /// </summary>
            [EnumMember(Value = "esriFieldTypeDouble")]
            Double = 4,

            /// <summary>
            /// Enum String for value: esriFieldTypeString
            /// </summary>
            [EnumMember(Value = "esriFieldTypeString")]
            String = 5,

            /// <summary>
            /// Enum Date for value: esriFieldTypeDate
            /// </summary>
            [EnumMember(Value = "esriFieldTypeDate")]
            Date = 6,

            /// <summary>
            /// Enum OID for value: esriFieldTypeOID
            /// </summary>
            [EnumMember(Value = "esriFieldTypeOID")]
            OID = 7,

            /// <summary>
            /// Enum Geometry for value: esriFieldTypeGeometry
            /// </summary>
            [EnumMember(Value = "esriFieldTypeGeometry")]
            Geometry = 8,

            /// <summary>
            /// Enum Blob for value: esriFieldTypeBlob
            /// </summary>
            [EnumMember(Value = "esriFieldTypeBlob")]
            Blob = 9,

            /// <summary>
            /// Enum Raster for value: esriFieldTypeRaster
            /// </summary>
            [EnumMember(Value = "esriFieldTypeRaster")]
            Raster = 10,

            /// <summary>
            /// Enum GUID for value: esriFieldTypeGUID
            /// </summary>
            [EnumMember(Value = "esriFieldTypeGUID")]
            GUID = 11,

            /// <summary>
            /// Enum GlobalID for value: esriFieldTypeGlobalID
            /// </summary>
            [EnumMember(Value = "esriFieldTypeGlobalID")]
            GlobalID = 12,

            /// <summary>
            /// Enum XML for value: esriFieldTypeXML
            /// </summary>
            [EnumMember(Value = "esriFieldTypeXML")]
            XML = 13        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public TypeEnum? Type { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets Alias
        /// </summary>
        [DataMember(Name="alias", EmitDefaultValue=false)]
        public string Alias { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Field {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Alias: ").Append(Alias).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Field);
        }

        /// <summary>
        /// Returns true if Field instances are equal
        /// </summary>
        /// <param name="other">Instance of Field to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Field other)
        {
            if (other == null)
                return false;

            return (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                ) && 
                (
                    this.Alias == other.Alias ||
                    this.Alias != null &&
                    this.Alias.Equals(other.Alias)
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
                if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                if (this.Alias != null)
                    hash = hash * 59 + this.Alias.GetHashCode();
                return hash;
            }
        }
    }

}
