using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// XML namespace
    /// </summary>
    [DataContract]
    public class NamespaceDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceDto" /> class.
        /// </summary>
        /// <param name="Prefix">Prefix.</param>
        /// <param name="Uri">Uri.</param>
        public NamespaceDto(string Prefix = default(string), string Uri = default(string))
        {
            this.Prefix = Prefix;
            this.Uri = Uri;
        }

        /// <summary>
        /// Gets or Sets Prefix
        /// </summary>
        [DataMember(Name="prefix", EmitDefaultValue=false)]
        public string Prefix { get; set; }
        /// <summary>
        /// Gets or Sets Uri
        /// </summary>
        [DataMember(Name="uri", EmitDefaultValue=false)]
        public string Uri { get; set; }
    }

}
