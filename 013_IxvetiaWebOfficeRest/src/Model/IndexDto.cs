using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Index of a database table
    /// </summary>
    [DataContract]
    public class IndexDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="IndexDto" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Fields">Fields.</param>
        public IndexDto(string Name = default(string), List<string> Fields = default(List<string>))
        {
            this.Name = Name;
            this.Fields = Fields;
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
        public List<string> Fields { get; set; }
    }

}
