using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// WebOffice project made from a web map
    /// </summary>
    [DataContract]
    public class ProjectDto
    { 
        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="error", EmitDefaultValue=false)]
        public ErrorDto Error { get; set; }
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }
        /// <summary>
        /// Gets or Sets ConfigXml
        /// </summary>
        [DataMember(Name="config_xml", EmitDefaultValue=false)]
        public string ConfigXml { get; set; }
    }

}
