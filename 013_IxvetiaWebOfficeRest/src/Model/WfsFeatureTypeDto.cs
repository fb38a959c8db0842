using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// WFS feature type
    /// </summary>
    [DataContract]
    public class WfsFeatureTypeDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="WfsFeatureTypeDto" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Title">Title.</param>
        /// <param name="_Namespace">_Namespace.</param>
        /// <param name="Fields">Fields.</param>
        public WfsFeatureTypeDto(string Name = default(string), string Title = default(string), NamespaceDto _Namespace = default(NamespaceDto), List<WfsFeatureTypeFieldDto> Fields = default(List<WfsFeatureTypeFieldDto>))
        {
            this.Name = Name;
            this.Title = Title;
            this._Namespace = _Namespace;
            this.Fields = Fields;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name="title", EmitDefaultValue=false)]
        public string Title { get; set; }
        /// <summary>
        /// Gets or Sets _Namespace
        /// </summary>
        [DataMember(Name="namespace", EmitDefaultValue=false)]
        public NamespaceDto _Namespace { get; set; }
        /// <summary>
        /// Gets or Sets Fields
        /// </summary>
        [DataMember(Name="fields", EmitDefaultValue=false)]
        public List<WfsFeatureTypeFieldDto> Fields { get; set; }
    }

}
