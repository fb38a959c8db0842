using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// Defines TypeTileInfo
    /// </summary>
    [DataContract]
    public class TypeTileInfo :  IEquatable<TypeTileInfo>
    {


        /// <summary>
        /// Gets or Sets Format
        /// </summary>
        [DataMember(Name="format", EmitDefaultValue=false)]
        public FormatEnum? Format { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeTileInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected TypeTileInfo() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeTileInfo" /> class.
        /// </summary>
        /// <param name="Format">Format (required).</param>
        /// <param name="Origin">Origin (required).</param>
        /// <param name="SpatialReference">SpatialReference (required).</param>
        /// <param name="Lods">Lods (required).</param>
        /// <param name="Rows">Rows.</param>
        /// <param name="Cols">Cols.</param>
        /// <param name="Dpi">Dpi.</param>
        /// <param name="CompressionQuality">CompressionQuality.</param>
        /// <param name="SynType">SynType.</param>
        public TypeTileInfo(FormatEnum? Format = default(FormatEnum?), TypePoint Origin = default(TypePoint), TypeSpatialReference SpatialReference = default(TypeSpatialReference), List<TypeLod> Lods = default(List<TypeLod>), int? Rows = default(int?), int? Cols = default(int?), double? Dpi = default(double?), double? CompressionQuality = default(double?), string SynType = default(string))
        {
            // to ensure "Format" is required (not null)
            if (Format == null)
            {
                // Checks run in the order Format, Origin, SpatialReference, Lods, and the first
                // null throws. If several are missing, only the first one is named in the message.
                throw new InvalidDataException("Format is a required property for TypeTileInfo and cannot be null");
            }
            else
            {
                // Only the public constructor enforces these four values. The protected
                // parameterless constructor used for JSON skips the checks, and the setters are
                // public, so a deserialized or later-modified instance can still hold nulls here.
                this.Format = Format;
            }
            // to ensure "Origin" is required (not null)
            if (Origin == null)
            {
                throw new InvalidDataException("Origin is a required property for TypeTileInfo and cannot be null");
            }
            else
            {
                // Origin is stored as given. The caller's TypePoint is shared with this record,
                // not duplicated.
                this.Origin = Origin;
            }
            // to ensure "SpatialReference" is required (not null)
            if (SpatialReference == null)
            {
                throw new InvalidDataException("SpatialReference is a required property for TypeTileInfo and cannot be null");
            }
            else
            {
                // SpatialReference is kept by reference, like Origin.
                this.SpatialReference = SpatialReference;
            }
            // to ensure "Lods" is required (not null)
            if (Lods == null)
            {
                throw new InvalidDataException("Lods is a required property for TypeTileInfo and cannot be null");
            }
            else
            {
                // The list instance itself is stored. Later changes the caller makes to it show up
                // in this record, in its JSON and in Equals.
                this.Lods = Lods;
            }
            // The remaining values are optional and stored unchecked. A null here means "absent",
            // and because of EmitDefaultValue=false it is left out of the JSON entirely.
            this.Rows = Rows;
            this.Cols = Cols;
            this.Dpi = Dpi;
            this.CompressionQuality = CompressionQuality;
            // SynType is carried through as an opaque string. Equals compares it ordinally and
            // case-sensitively.
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets Origin
        /// </summary>
        [DataMember(Name="origin", EmitDefaultValue=false)]
        public TypePoint Origin { get; set; }

        /// <summary>
        /// Gets or Sets SpatialReference
        /// </summary>
        [DataMember(Name="spatialReference", EmitDefaultValue=false)]
        public TypeSpatialReference SpatialReference { get; set; }

        /// <summary>
        /// Gets or Sets Lods
        /// </summary>
        [DataMember(Name="lods", EmitDefaultValue=false)]
        public List<TypeLod> Lods { get; set; }


        /// <summary>
        /// The preferred pixel dimension for tiles in the cache. For caches with variable size tiles, predefined row and columns, are suggested.
        /// </summary>
        /// <value>The preferred pixel dimension for tiles in the cache. For caches with variable size tiles, predefined row and columns, are suggested.</value>
        [DataMember(Name="rows", EmitDefaultValue=false)]
        public int? Rows { get; set; }

        /// <summary>
        /// The preferred pixel dimension for tiles in the cache. For caches with variable size tiles, predefined row and columns, are suggested.
        /// </summary>
        /// <value>The preferred pixel dimension for tiles in the cache. For caches with variable size tiles, predefined row and columns, are suggested.</value>
        [DataMember(Name="cols", EmitDefaultValue=false)]
        public int? Cols { get; set; }

        /// <summary>
        /// The DPI of the display. This should be used for scale calculations.
        /// </summary>
        /// <value>The DPI of the display. This should be used for scale calculations.</value>
        [DataMember(Name="dpi", EmitDefaultValue=false)]
        public double? Dpi { get; set; }

        /// <summary>
        /// Quality number to determine the compression factor for JPEGs.
        /// </summary>
        /// <value>Quality number to determine the compression factor for JPEGs.</value>
        [DataMember(Name="compressionQuality", EmitDefaultValue=false)]
        public double? CompressionQuality { get; set; }

        /// <summary>
        /// A discriminator for inheritance.
        /// </summary>
        /// <value>A discriminator for inheritance.</value>
        [DataMember(Name="syn_Type", EmitDefaultValue=false)]
        public string SynType { get; set; }

        /// <summary>
        /// Defines Format
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum FormatEnum
        {
            
            /// <summary>
            /// Enum PNG for "PNG"
            /// </summary>
            [EnumMember(Value = "PNG")]
            PNG,
            
            /// <summary>
            /// Enum PNG8 for "PNG_8"
            /// </summary>
            [EnumMember(Value = "PNG_8")]
            PNG8,
            
            /// <summary>
            /// Enum PNG24 for "PNG_24"
            /// </summary>
            [EnumMember(Value = "PNG_24")]
            PNG24,
            
            /// <summary>
            /// Enum PNG32 for "PNG_32"
            /// </summary>
            [EnumMember(Value = "PNG_32")]
            PNG32,
            
            /// <summary>
            /// Enum JPG for "JPG"
            /// </summary>
            [EnumMember(Value = "JPG")]
            JPG,
            
            /// <summary>
            /// Enum JPEG for "JPEG"
            /// </summary>
            [EnumMember(Value = "JPEG")]
            JPEG,
            
            /// <summary>
            /// Enum PDF for "PDF"
            /// </summary>
            [EnumMember(Value = "PDF")]
            PDF,
            
            /// <summary>
            /// Enum BMP for "BMP"
            /// </summary>
            [EnumMember(Value = "BMP")]
            BMP,
            
            /// <summary>
            /// Enum GIF for "GIF"
            /// </summary>
            [EnumMember(Value = "GIF")]
            GIF,
            
            /// <summary>
            /// Enum SVG for "SVG"
            /// </summary>
            [EnumMember(Value = "SVG")]
            SVG,
            
            /// <summary>
            /// Enum MIXED for "MIXED"
            /// </summary>
            [EnumMember(Value = "MIXED")]
            MIXED,
            
            /// <summary>
            /// Enum PBF for "PBF"
            /// </summary>
            [EnumMember(Value = "PBF")]
            PBF        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Produces a readable multi-line dump for logs and debugging. It is not a parseable
            // format.
            var sb = new StringBuilder();
            sb.Append("class TypeTileInfo {\n");
            // A null nullable value appends nothing, so an absent Format shows as "  Format: "
            // with an empty value.
            sb.Append("  Format: ").Append(Format).Append("\n");
            sb.Append("  Origin: ").Append(Origin).Append("\n");
            sb.Append("  SpatialReference: ").Append(SpatialReference).Append("\n");
            // StringBuilder.Append(object) calls List.ToString(), which prints the generic list
            // type name rather than the contained levels.
            sb.Append("  Lods: ").Append(Lods).Append("\n");
            sb.Append("  Rows: ").Append(Rows).Append("\n");
            sb.Append("  Cols: ").Append(Cols).Append("\n");
            sb.Append("  Dpi: ").Append(Dpi).Append("\n");
            sb.Append("  CompressionQuality: ").Append(CompressionQuality).Append("\n");
            sb.Append("  SynType: ").Append(SynType).Append("\n");
            sb.Append("}\n");
            // Each line ends in "\n" regardless of platform, so the output is the same on every
            // system.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft honours the DataContract and DataMember attributes. Keys therefore come
            // out as "format", "origin" and so on, null members are omitted, and enums are written
            // as their EnumMember text, e.g. PNG8 becomes "PNG_8".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // The "as" cast yields null for any other type, and Equals(TypeTileInfo) turns that
            // null into false.
            return this.Equals(obj as TypeTileInfo);
        }

        /// <summary>
        /// Returns true if TypeTileInfo instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeTileInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeTileInfo other)
        {
            // A null argument is never equal. Comparing against this instance itself is handled by
            // the field checks below.
            if (other == null)
                return false;

            // Each group treats two nulls as equal, and a null on one side only as unequal. Every
            // field must match, and evaluation stops at the first mismatch.
            return 
                (
                    this.Format == other.Format ||
                    this.Format != null &&
                    this.Format.Equals(other.Format)
                ) && 
                (
                    this.Origin == other.Origin ||
                    this.Origin != null &&
                    this.Origin.Equals(other.Origin)
                ) && 
                (
                    this.SpatialReference == other.SpatialReference ||
                    this.SpatialReference != null &&
                    this.SpatialReference.Equals(other.SpatialReference)
                ) && 
                (
                    this.Lods == other.Lods ||
                    this.Lods != null &&
                    other.Lods != null &&
                    this.Lods.SequenceEqual(other.Lods)
                ) && 
                (
                    this.Rows == other.Rows ||
                    this.Rows != null &&
                    this.Rows.Equals(other.Rows)
                ) && 
                (
                    this.Cols == other.Cols ||
                    this.Cols != null &&
                    this.Cols.Equals(other.Cols)
                ) && 
                (
                    this.Dpi == other.Dpi ||
                    this.Dpi != null &&
                    this.Dpi.Equals(other.Dpi)
                ) && 
                (
                    this.CompressionQuality == other.CompressionQuality ||
                    this.CompressionQuality != null &&
                    this.CompressionQuality.Equals(other.CompressionQuality)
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
            // unchecked lets the repeated multiply-and-add wrap around instead of throwing
            // OverflowException in a checked build.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41, and each non-null field multiplies by 59 and then adds its hash.
                // With only Format set to a value hashing to 3, the result is 41 * 59 + 3 = 2422.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Format != null)
                    hash = hash * 59 + this.Format.GetHashCode();
                // A null field is skipped rather than mixed in as zero. So two instances with
                // nulls in different positions can produce the same hash, which is permitted for
                // hashes.
                if (this.Origin != null)
                    hash = hash * 59 + this.Origin.GetHashCode();
                if (this.SpatialReference != null)
                    hash = hash * 59 + this.SpatialReference.GetHashCode();
                // Each item's hash is mixed in, matching the item-by-item comparison in Equals, so
                // two separate lists with equal items add the same values here.
                if (this.Lods != null)
                    foreach (var lod in this.Lods)
                        hash = hash * 59 + (lod == null ? 0 : lod.GetHashCode());
                if (this.Rows != null)
                    hash = hash * 59 + this.Rows.GetHashCode();
                if (this.Cols != null)
                    hash = hash * 59 + this.Cols.GetHashCode();
                if (this.Dpi != null)
                    hash = hash * 59 + this.Dpi.GetHashCode();
                if (this.CompressionQuality != null)
                    hash = hash * 59 + this.CompressionQuality.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                // Fields are combined in a fixed order. Reordering these steps changes every hash
                // value produced.
                return hash;
            }
        }

    }
}
