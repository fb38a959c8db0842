using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Column of a database table
    /// </summary>
    [DataContract]
    public class ColumnDto :  IEquatable<ColumnDto>
    { 
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// Enum String for value: STRING
            /// </summary>
            [EnumMember(Value = "STRING")]
            String = 0,

            /// <summary>
            /// Enum Integer for value: INTEGER
            /// </summary>
            [EnumMember(Value = "INTEGER")]
            Integer = 1,

            /// <summary>
            /// Enum Float for value: FLOAT
            /// </summary>
            [EnumMember(Value = "FLOAT")]
            Float = 2,

            /// <summary>
            /// Enum Number for value: NUMBER
            /// </summary>
            [EnumMember(Value = "NUMBER")]
            Number = 3,

            /// <summary>
            /// Enum Date for value: DATE
            /// </summary>
            [EnumMember(Value = "DATE")]
            Date = 4,

            /// <summary>
            /// Enum Geometry for value: GEOMETRY
            /// </summary>
            [EnumMember(Value = "GEOMETRY")]
            Geometry = 5,

            /// <summary>
            /// Enum Rowid for value: ROWID
            /// </summary>
            [EnumMember(Value = "ROWID")]
            Rowid = 6        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public TypeEnum? Type { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnDto" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Type">Type.</param>
        public ColumnDto(string Name = default(string), TypeEnum? Type = default(TypeEnum?))
        {
            this.Name = Name;
            this.Type = Type;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ColumnDto {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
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
            return this.Equals(obj as ColumnDto);
        }

        /// <summary>
        /// Returns true if ColumnDto instances are equal
        /// </summary>
        /// <param name="other">Instance of ColumnDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ColumnDto other)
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
                return hash;
            }
        }
    }

}
