using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Database table
    /// </summary>
    [DataContract]
    public class TableDto :  IEquatable<TableDto>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="TableDto" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="FullName">FullName.</param>
        /// <param name="Columns">Columns.</param>
        /// <param name="Indexes">Indexes.</param>
        public TableDto(string Name = default(string), string FullName = default(string), List<ColumnDto> Columns = default(List<ColumnDto>), List<IndexDto> Indexes = default(List<IndexDto>))
        {
            this.Name = Name;
            this.FullName = FullName;
            this.Columns = Columns;
            this.Indexes = Indexes;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets FullName
        /// </summary>
        [DataMember(Name="full_name", EmitDefaultValue=false)]
        public string FullName { get; set; }
        /// <summary>
        /// Gets or Sets Columns
        /// </summary>
        [DataMember(Name="columns", EmitDefaultValue=false)]
        public List<ColumnDto> Columns { get; set; }
        /// <summary>
        /// Gets or Sets Indexes
        /// </summary>
        [DataMember(Name="indexes", EmitDefaultValue=false)]
        public List<IndexDto> Indexes { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class TableDto {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  FullName: ").Append(FullName).Append("\n");
            sb.Append("  Columns: ").Append(Columns).Append("\n");
            sb.Append("  Indexes: ").Append(Indexes).Append("\n");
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
            return this.Equals(obj as TableDto);
        }

        /// <summary>
        /// Returns true if TableDto instances are equal
        /// </summary>
        /// <param name="other">Instance of TableDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TableDto other)
        {
            if (other == null)
                return false;

            return (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.FullName == other.FullName ||
                    this.FullName != null &&
                    this.FullName.Equals(other.FullName)
                ) && 
                (
                    this.Columns == other.Columns ||
                    this.Columns != null &&
                    this.Columns.SequenceEqual(other.Columns)
                ) && 
                (
                    this.Indexes == other.Indexes ||
                    this.Indexes != null &&
                    this.Indexes.SequenceEqual(other.Indexes)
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
                if (this.FullName != null)
                    hash = hash * 59 + this.FullName.GetHashCode();
                if (this.Columns != null)
                    hash = hash * 59 + this.Columns.GetHashCode();
                if (this.Indexes != null)
                    hash = hash * 59 + this.Indexes.GetHashCode();
                return hash;
            }
        }
    }

}
