using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// ArrayOfCoords
    /// </summary>
    [DataContract]
    public class ArrayOfCoords : IEquatable<ArrayOfCoords>
    {


        /// <summary>
        /// Initializes a new instance of the <see cref="ArrayOfCoords" /> class.
        /// </summary>
        /// <param name="Points">Points.</param>
        /// <param name="SynType">SynType.</param>
        public ArrayOfCoords(List<ArrayOfDouble> Points = default(List<ArrayOfDouble>), string SynType = default(string))
        {
            // Points is kept as the caller's list reference, so later edits to that list show
            // through here. Either argument may be omitted and then stays null.
            this.Points = Points;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets Points
        /// </summary>
        [DataMember(Name="points", EmitDefaultValue=false)]
        public List<ArrayOfDouble> Points { get; set; }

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
            sb.Append("class ArrayOfCoords {\n");
            sb.Append("  Points: ").Append(Points).Append("\n");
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
            // SynType is written under the key "syn_Type". A null Points or SynType is left out of
            // the JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // An obj that is null or of any other type becomes null and compares unequal.
            return this.Equals(obj as ArrayOfCoords);
        }

        /// <summary>
        /// Returns true if ArrayOfCoords instances are equal
        /// </summary>
        /// <param name="other">Instance of ArrayOfCoords to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ArrayOfCoords other)
        {
            if (other == null)
                return false;

            // Points compare item by item, in order, so the same coordinates in another order are
            // unequal. SynType compares ordinally and is case-sensitive.
            return 
                (
                    this.Points == other.Points ||
                    this.Points != null && other.Points != null &&
                    this.Points.SequenceEqual(other.Points)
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
                // This uses the same scheme as ArcGisServiceDto: 41, then times 59 plus each
                // non-null member's hash. With only SynType set, the result is 2419 plus its hash.
                int hash = 41;
                    if (this.Points != null)
                    hash = hash * 59 + this.Points.Aggregate(17, (h, p) => h * 31 + (p == null ? 0 : p.GetHashCode()));
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }
    }

}
