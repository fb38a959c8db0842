using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// ScaleRange
    /// </summary>
    [DataContract]
    public class ScaleRangeDouble :  IEquatable<ScaleRangeDouble>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleRangeDouble" /> class.
        /// </summary>
        /// <param name="MinScale">MinScale.</param>
        /// <param name="MaxScale">MaxScale.</param>
        /// <param name="SynType">SynType.</param>
        public ScaleRangeDouble(double? MinScale = default(double?), double? MaxScale = default(double?), string SynType = default(string))
        {
            this.MinScale = MinScale;
            this.MaxScale = MaxScale;
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets MinScale
        /// </summary>
        [DataMember(Name="minScale", EmitDefaultValue=false)]
        public double? MinScale { get; set; }
        /// <summary>
        /// Gets or Sets MaxScale
        /// </summary>
        [DataMember(Name="maxScale", EmitDefaultValue=false)]
        public double? MaxScale { get; set; }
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
            sb.Append("class ScaleRangeDouble {\n");
            sb.Append("  MinScale: ").Append(MinScale).Append("\n");
            sb.Append("  MaxScale: ").Append(MaxScale).Append("\n");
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
            return this.Equals(obj as ScaleRangeDouble);
        }

        /// <summary>
        /// Returns true if ScaleRangeDouble instances are equal
        /// </summary>
        /// <param name="other">Instance of ScaleRangeDouble to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ScaleRangeDouble other)
        {
            if (other == null)
                return false;

            return (
                    this.MinScale == other.MinScale ||
                    this.MinScale != null &&
                    this.MinScale.Equals(other.MinScale)
                ) && 
                (
                    this.MaxScale == other.MaxScale ||
                    this.MaxScale != null &&
                    this.MaxScale.Equals(other.MaxScale)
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
                if (this.MinScale != null)
                    hash = hash * 59 + this.MinScale.GetHashCode();
                if (this.MaxScale != null)
                    hash = hash * 59 + this.MaxScale.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }
    }

}
