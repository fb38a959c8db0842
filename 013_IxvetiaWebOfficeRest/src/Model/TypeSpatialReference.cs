using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Map spatial reference.  For reference of usage, see &lt;see mapSpatial Reference&gt;&lt;see href&#x3D;\&quot;http://resources.esri.com/help/9.3/arcgisserver/apis/rest/mapserver.html\&quot;&gt;link&lt;/see&gt;&lt;/see&gt; 
    /// </summary>
    [DataContract]
    public class TypeSpatialReference :  IEquatable<TypeSpatialReference>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeSpatialReference" /> class.
        /// </summary>
        /// <param name="Wkt">Wkt.</param>
        /// <param name="Wkid">Wkid.</param>
        /// <param name="SynId">If set this property identifies the definition in the synergy database.</param>
        /// <param name="LatestWkid">LatestWkid.</param>
        /// <param name="VcsWkid">VcsWkid.</param>
        /// <param name="LatestVcsWkid">LatestVcsWkid.</param>
        /// <param name="Cs">Cs.</param>
        /// <param name="SynType">SynType.</param>
        public TypeSpatialReference(string Wkt = default(string), int? Wkid = default(int?), string SynId = default(string), int? LatestWkid = default(int?), int? VcsWkid = default(int?), int? LatestVcsWkid = default(int?), string Cs = default(string), string SynType = default(string))
        {
            // No member is required, and nothing ties Wkt to Wkid. Either one, both or neither may
            // be set.
            this.Wkt = Wkt;
            this.Wkid = Wkid;
            this.SynId = SynId;
            this.LatestWkid = LatestWkid;
            this.VcsWkid = VcsWkid;
            this.LatestVcsWkid = LatestVcsWkid;
            this.Cs = Cs;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets Wkt
        /// </summary>
        [DataMember(Name="wkt", EmitDefaultValue=false)]
        public string Wkt { get; set; }
        /// <summary>
        /// Gets or Sets Wkid
        /// </summary>
        [DataMember(Name="wkid", EmitDefaultValue=false)]
        public int? Wkid { get; set; }
        /// <summary>
        /// If set this property identifies the definition in the synergy database.
        /// </summary>
        /// <value>If set this property identifies the definition in the synergy database.</value>
        [DataMember(Name="syn_Id", EmitDefaultValue=false)]
        public string SynId { get; set; }
        /// <summary>
        /// Gets or Sets LatestWkid
        /// </summary>
        [DataMember(Name="latestWkid", EmitDefaultValue=false)]
        public int? LatestWkid { get; set; }
        /// <summary>
        /// Gets or Sets VcsWkid
        /// </summary>
        [DataMember(Name="vcsWkid", EmitDefaultValue=false)]
        public int? VcsWkid { get; set; }
        /// <summary>
        /// Gets or Sets LatestVcsWkid
        /// </summary>
        [DataMember(Name="latestVcsWkid", EmitDefaultValue=false)]
        public int? LatestVcsWkid { get; set; }
        /// <summary>
        /// Gets or Sets Cs
        /// </summary>
        [DataMember(Name="cs", EmitDefaultValue=false)]
        public string Cs { get; set; }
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
            // Null members leave an empty value after their label. Wkt is appended as-is, so any
            // line breaks inside it carry into the output.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeSpatialReference {\n");
            sb.Append("  Wkt: ").Append(Wkt).Append("\n");
            sb.Append("  Wkid: ").Append(Wkid).Append("\n");
            sb.Append("  SynId: ").Append(SynId).Append("\n");
            sb.Append("  LatestWkid: ").Append(LatestWkid).Append("\n");
            sb.Append("  VcsWkid: ").Append(VcsWkid).Append("\n");
            sb.Append("  LatestVcsWkid: ").Append(LatestVcsWkid).Append("\n");
            sb.Append("  Cs: ").Append(Cs).Append("\n");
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
            // Members use their DataMember names, such as "syn_Id" and "latestWkid", and null
            // members are omitted from the JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null, or a non-TypeSpatialReference, compares unequal.
            return this.Equals(obj as TypeSpatialReference);
        }

        /// <summary>
        /// Returns true if TypeSpatialReference instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeSpatialReference to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeSpatialReference other)
        {
            if (other == null)
                return false;

            // Every member takes part in the comparison. A reference given only by Wkid and one
            // given only by Wkt are unequal even if they describe the same system. Strings compare
            // ordinally and case-sensitively.
            return 
                (
                    this.Wkt == other.Wkt ||
                    this.Wkt != null &&
                    this.Wkt.Equals(other.Wkt)
                ) && 
                (
                    this.Wkid == other.Wkid ||
                    this.Wkid != null &&
                    this.Wkid.Equals(other.Wkid)
                ) && 
                (
                    this.SynId == other.SynId ||
                    this.SynId != null &&
                    this.SynId.Equals(other.SynId)
                ) && 
                (
                    this.LatestWkid == other.LatestWkid ||
                    this.LatestWkid != null &&
                    this.LatestWkid.Equals(other.LatestWkid)
                ) && 
                (
                    this.VcsWkid == other.VcsWkid ||
                    this.VcsWkid != null &&
                    this.VcsWkid.Equals(other.VcsWkid)
                ) && 
                (
                    this.LatestVcsWkid == other.LatestVcsWkid ||
                    this.LatestVcsWkid != null &&
                    this.LatestVcsWkid.Equals(other.LatestVcsWkid)
                ) && 
                (
                    this.Cs == other.Cs ||
                    this.Cs != null &&
                    this.Cs.Equals(other.Cs)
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
                // Members are folded in declaration order as hash * 59 + memberHash, starting at
                // 41. For example, with only Wkid = 4326 set, the hash is 2419 + 4326 = 6745.
                // Unchecked arithmetic lets longer combinations wrap around int without throwing.
                int hash = 41;
                // Wkt, SynId, Cs and SynType use string.GetHashCode. That value is fixed within
                // one process but not guaranteed across processes, so the result should not be
                // stored.
                if (this.Wkt != null)
                    hash = hash * 59 + this.Wkt.GetHashCode();
                if (this.Wkid != null)
                    hash = hash * 59 + this.Wkid.GetHashCode();
                if (this.SynId != null)
                    hash = hash * 59 + this.SynId.GetHashCode();
                if (this.LatestWkid != null)
                    hash = hash * 59 + this.LatestWkid.GetHashCode();
                if (this.VcsWkid != null)
                    hash = hash * 59 + this.VcsWkid.GetHashCode();
                if (this.LatestVcsWkid != null)
                    hash = hash * 59 + this.LatestVcsWkid.GetHashCode();
                if (this.Cs != null)
                    hash = hash * 59 + this.Cs.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
