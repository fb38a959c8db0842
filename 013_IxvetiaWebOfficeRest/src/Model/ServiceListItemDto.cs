using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Service of an ArcGIS server
    /// </summary>
    [DataContract]
    public class ServiceListItemDto :  IEquatable<ServiceListItemDto>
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
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ServiceListItemDto {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  EndpointUrl: ").Append(EndpointUrl).Append("\n");
            sb.Append("  SynSoeGatewayCapable: ").Append(SynSoeGatewayCapable).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ServiceListItemDto);
        }

        /// <summary>
        /// Returns true if ServiceListItemDto instances are equal
        /// </summary>
        /// <param name="other">Instance of ServiceListItemDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ServiceListItemDto other)
        {
            if (other == null)
                return false;

            return (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                ) && 
                (
                    this.Status == other.Status ||
                    this.Status != null &&
                    this.Status.Equals(other.Status)
                ) && 
                (
                    this.EndpointUrl == other.EndpointUrl ||
                    this.EndpointUrl != null &&
                    this.EndpointUrl.Equals(other.EndpointUrl)
                ) && 
                (
                    this.SynSoeGatewayCapable == other.SynSoeGatewayCapable ||
                    this.SynSoeGatewayCapable != null &&
                    this.SynSoeGatewayCapable.Equals(other.SynSoeGatewayCapable)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                if (this.Status != null)
                    hash = hash * 59 + this.Status.GetHashCode();
                if (this.EndpointUrl != null)
                    hash = hash * 59 + this.EndpointUrl.GetHashCode();
                if (this.SynSoeGatewayCapable != null)
                    hash = hash * 59 + this.SynSoeGatewayCapable.GetHashCode();
                return hash;
            }
        }
    }

}
