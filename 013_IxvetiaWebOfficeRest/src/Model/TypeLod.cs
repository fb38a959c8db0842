using System;
using System.Text;
using System.Net.Mime;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ixvetia.WebOffice.Rest.Model;
using System.Linq;

namespace Ixvetia.WebOffice.Rest.Model { 
    /// <summary>
    /// TypeLod
    /// </summary>
    [DataContract]
    public class TypeLod : IEquatable<TypeLod>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeLod" /> class.
        /// </summary>
        /// <param name="Level">.</param>
        /// <param name="Resolution">.</param>
        /// <param name="Scale">.</param>
        /// <param name="SynType">SynType.</param>
        public TypeLod(int? Level = default, double? Resolution = default, double? Scale = default, string SynType = default)
        {
            // Level, Resolution and Scale are stored with no range or consistency check between
            // them.
            this.Level = Level;
            this.Resolution = Resolution;
            this.Scale = Scale;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets Level
        /// </summary>
        [DataMember(Name = "level", EmitDefaultValue = false)]
        public int? Level { get; set; }

        /// <summary>
        /// Gets or Sets Resolution
        /// </summary>
        [DataMember(Name = "resolution", EmitDefaultValue = false)]
        public double? Resolution { get; set; }

        /// <summary>
        /// Gets or Sets Scale
        /// </summary>
        [DataMember(Name = "scale", EmitDefaultValue = false)]
        public double? Scale { get; set; }

        /// <summary>
        /// Gets or Sets SynType
        /// </summary>
        [DataMember(Name = "syn_Type", EmitDefaultValue = false)]
        public string SynType { get; set; }
        

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null members print empty after their label.
            var sb = new StringBuilder();
            sb.Append("class TypeLod {\n");
            sb.Append("  Level: ").Append(Level).Append("\n");
            sb.Append("  Resolution: ").Append(Resolution).Append("\n");
            sb.Append("  Scale: ").Append(Scale).Append("\n");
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
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TypeLod);
        }

        /// <summary>
        /// Returns true if TypeLod instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeLod to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeLod other)
        {
            if (other == null)
                return false;

            // Resolution and Scale compare as exact doubles, so values that differ only by
            // rounding are unequal.
            return 
                (
                    this.Level == other.Level ||
                    this.Level != null &&
                    this.Level.Equals(other.Level)
                ) && 
                (
                    this.Resolution == other.Resolution ||
                    this.Resolution != null &&
                    this.Resolution.Equals(other.Resolution)
                ) && 
                (
                    this.Scale == other.Scale ||
                    this.Scale != null &&
                    this.Scale.Equals(other.Scale)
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
            // Wrapping on overflow is intended here; unchecked stops an exception.
            unchecked // Overflow is fine, just wrap
            {
                // With every member null the result stays 41.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Level != null)
                    hash = hash * 59 + this.Level.GetHashCode();
                    if (this.Resolution != null)
                    hash = hash * 59 + this.Resolution.GetHashCode();
                    if (this.Scale != null)
                    hash = hash * 59 + this.Scale.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
