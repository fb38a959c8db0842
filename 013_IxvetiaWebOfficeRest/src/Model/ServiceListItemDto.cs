using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Service of an ArcGIS server
    /// </summary>
    [DataContract]
    public class ServiceListItemDto
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceListItemDto" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Type">Type.</param>
        /// <param name="Status">Status.</param>
        /// <param name="EndpointUrl">EndpointUrl.</param>
        /// <param name="SynSoeGatewayCapable">SynSoeGatewayCapable.</param>
        public ServiceListItemDto(string Name = default(string), string Type = default(string), string Status = default(string), string EndpointUrl = default(string), bool? SynSoeGatewayCapable = default(bool?))
        {
            this.Name = Name;
            this.Type = Type;
            this.Status = Status;
            this.EndpointUrl = EndpointUrl;
            this.SynSoeGatewayCapable = SynSoeGatewayCapable;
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
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public string Status { get; set; }
        /// <summary>
        /// Gets or Sets EndpointUrl
        /// </summary>
        [DataMember(Name="endpoint_url", EmitDefaultValue=false)]
        public string EndpointUrl { get; set; }
        /// <summary>
        /// Gets or Sets SynSoeGatewayCapable
        /// </summary>
        [DataMember(Name="syn_soe_gateway_capable", EmitDefaultValue=false)]
        public bool? SynSoeGatewayCapable { get; set; }
    }

}
