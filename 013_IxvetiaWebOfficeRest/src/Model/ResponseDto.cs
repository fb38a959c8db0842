using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Reply of a WebOffice REST check without further content
    /// </summary>
    [DataContract]
    public class ResponseDto
    { 
        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="error", EmitDefaultValue=false)]
        public ErrorDto Error { get; set; }
    }

}
