using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Column of a database table
    /// </summary>
    [DataContract]
    public class ColumnDto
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
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }

}
