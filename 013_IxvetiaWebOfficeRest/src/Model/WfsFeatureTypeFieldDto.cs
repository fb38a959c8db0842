using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Field of a WFS feature type
    /// </summary>
    [DataContract]
    public class WfsFeatureTypeFieldDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="WfsFeatureTypeFieldDto" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Type">Type.</param>
        public WfsFeatureTypeFieldDto(string Name = default(string), string Type = default(string))
        {
            this.Name = Name;
            this.Type = Type;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }
    }

}
