using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Database table
    /// </summary>
    [DataContract]
    public class TableDto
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
    }

}
