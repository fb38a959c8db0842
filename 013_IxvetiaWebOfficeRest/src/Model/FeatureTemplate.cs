using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// FeatureTemplate
    /// </summary>
    [DataContract]
    public class FeatureTemplate :  IEquatable<FeatureTemplate>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureTemplate" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Description">Description.</param>
        /// <param name="SynType">SynType.</param>
        public FeatureTemplate(string Name = default(string), string Description = default(string), string SynType = default(string))
        {
            this.Name = Name;
            this.Description = Description;
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }
        /// <summary>
        /// Gets or Sets SynType
        /// </summary>
        [DataMember(Name="syn_Type", EmitDefaultValue=false)]
        public string SynType { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class FeatureTemplate {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  SynType: ").Append(SynType).Append("\n");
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
            return this.Equals(obj as FeatureTemplate);
        }

        /// <summary>
        /// Returns true if FeatureTemplate instances are equal
        /// </summary>
        /// <param name="other">Instance of FeatureTemplate to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(FeatureTemplate other)
        {
            if (other == null)
                return false;

            return (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.Description == other.Description ||
                    this.Description != null &&
                    this.Description.Equals(other.Description)
                ) && 
                (
                    this.SynType == other.SynType ||
                    this.SynType != null &&
                    this.SynType.Equals(other.SynType)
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
                if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }
    }

}
