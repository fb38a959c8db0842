using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Folders of a portal user
    /// </summary>
    [DataContract]
    public class FoldersDto
    { 
        /// <summary>
        /// Gets or Sets Folders
        /// </summary>
        [DataMember(Name="folders", EmitDefaultValue=false)]
        public List<FolderDto> Folders { get; set; }
    }

}
