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
