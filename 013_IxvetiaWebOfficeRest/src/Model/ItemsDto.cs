using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Items of a portal user
    /// </summary>
    [DataContract]
    public class ItemsDto
    { 
        /// <summary>
        /// Gets or Sets Items
        /// </summary>
        [DataMember(Name="items", EmitDefaultValue=false)]
        public List<ItemDto> Items { get; set; }
    }

}
