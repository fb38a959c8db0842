using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a Font entity object.
    /// </summary>
                    [DataContract]
        public class TypeFont :  IEquatable<TypeFont>
    { 

                                    /// <summary>
        /// Gets or Sets Style
        /// </summary>
                [JsonConverter(typeof(StringEnumConverter))]
        public enum StyleEnum
        {
                        /// <summary>
            /// Enum ITALIC for value: ITALIC
            /// </summary>
            [EnumMember(Value = "ITALIC")]
            ITALIC = 0,
            /// <summary>
            /// Enum NORMAL for value: NORMAL
            /// </summary>
            [EnumMember(Value = "NORMAL")]
            NORMAL = 1,
            /// <summary>
            /// Enum OBLIQUE for value: OBLIQUE
            /// </summary>
            [EnumMember(Value = "OBLIQUE")]
            OBLIQUE = 2        }

        /// <summary>
        /// Gets or Sets Style
        /// </summary>
                [DataMember(Name="style", EmitDefaultValue=false)]
        public StyleEnum? Style { get; set; }
                                        /// <summary>
        /// Gets or Sets Weight
        /// </summary>
                [JsonConverter(typeof(StringEnumConverter))]
        public enum WeightEnum
        {
                        /// <summary>
            /// Enum BOLD for value: BOLD
            /// </summary>
            [EnumMember(Value = "BOLD")]
            BOLD = 0,
            /// <summary>
            /// Enum BOLDER for value: BOLDER
            /// </summary>
            [EnumMember(Value = "BOLDER")]
            BOLDER = 1,
            /// <summary>
            /// Enum LIGHT for value: LIGHT
            /// </summary>
            [EnumMember(Value = "LIGHT")]
            LIGHT = 2,
            /// <summary>
            /// Enum NORMAL for value: NORMAL
            /// </summary>
            [EnumMember(Value = "NORMAL")]
            NORMAL = 3        }

        /// <summary>
        /// Gets or Sets Weight
        /// </summary>
                [DataMember(Name="weight", EmitDefaultValue=false)]
        public WeightEnum? Weight { get; set; }
                                        /// <summary>
        /// Gets or Sets Decoration
        /// </summary>
                [JsonConverter(typeof(StringEnumConverter))]
        public enum DecorationEnum
        {
                        /// <summary>
            /// Enum LINETHROUGH for value: LINE___THROUGH
            /// </summary>
            [EnumMember(Value = "LINE___THROUGH")]
            LINETHROUGH = 0,
            /// <summary>
            /// Enum UNDERLINE for value: UNDERLINE
            /// </summary>
            [EnumMember(Value = "UNDERLINE")]
            UNDERLINE = 1,
            /// <summary>
            /// Enum NONE for value: NONE
            /// </summary>
            [EnumMember(Value = "NONE")]
            NONE = 2        }

        /// <summary>
        /// Gets or Sets Decoration
        /// </summary>
                [DataMember(Name="decoration", EmitDefaultValue=false)]
        public DecorationEnum? Decoration { get; set; }

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeFont" /> class.
        /// </summary>
        /// <param name="Family">Family.</param>
        /// <param name="Size">Size.</param>
        /// <param name="Style">Style.</param>
        /// <param name="Weight">Weight.</param>
        /// <param name="Decoration">Decoration.</param>
        /// <param name="SynType">SynType.</param>
        public TypeFont(string Family = null, double? Size = null, StyleEnum? Style = null, WeightEnum? Weight = null, DecorationEnum? Decoration = null, string SynType = null)
        {
            // The enums are nullable, so "not set" is kept apart from the member numbered 0
            // (ITALIC, BOLD, LINETHROUGH). A value of 0 is a real choice, not a missing one.
            this.Family = Family;
            this.Size = Size;
            this.Style = Style;
            this.Weight = Weight;
            this.Decoration = Decoration;
            this.SynType = SynType;
                }

                /// <summary>
        /// Gets or Sets Family
        /// </summary>
                [DataMember(Name="family", EmitDefaultValue=false)]
        public string Family { get; set; }
        /// <summary>
        /// Gets or Sets Size
        /// </summary>
                [DataMember(Name="size", EmitDefaultValue=false)]
        public double? Size { get; set; }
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
            // Enums print by their C# member name, such as LINETHROUGH. They do not print by their
            // JSON text.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeFont {\n");
            sb.Append("  Family: ").Append(Family).Append("\n");
            sb.Append("  Size: ").Append(Size).Append("\n");
            sb.Append("  Style: ").Append(Style).Append("\n");
            sb.Append("  Weight: ").Append(Weight).Append("\n");
            sb.Append("  Decoration: ").Append(Decoration).Append("\n");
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
            // The enums are written through StringEnumConverter using their EnumMember values. For
            // example, Decoration.LINETHROUGH becomes "LINE___THROUGH". Renaming a member or
            // changing its EnumMember value changes the wire format.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Only another TypeFont can compare as equal.
            return this.Equals(obj as TypeFont);
        }

        /// <summary>
        /// Returns true if TypeFont instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeFont to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeFont other)
        {
            if (other == null)
                return false;

            // Family is compared with string Equals, which is ordinal and case-sensitive, so
            // "Arial" does not match "arial". Size is compared exactly.
            return 
                (
                    this.Family == other.Family ||
                    this.Family != null &&
                    this.Family.Equals(other.Family)
                ) && 
                (
                    this.Size == other.Size ||
                    this.Size != null &&
                    this.Size.Equals(other.Size)
                ) && 
                (
                    this.Style == other.Style ||
                    this.Style != null &&
                    this.Style.Equals(other.Style)
                ) && 
                (
                    this.Weight == other.Weight ||
                    this.Weight != null &&
                    this.Weight.Equals(other.Weight)
                ) && 
                (
                    this.Decoration == other.Decoration ||
                    this.Decoration != null &&
                    this.Decoration.Equals(other.Decoration)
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
            // This wraps on overflow rather than throwing.
            unchecked // Overflow is fine, just wrap
            {
                // Start at 41 and fold in each non-null property with a factor of 59, in
                // declaration order. An unset Style adds nothing.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Family != null)
                    hash = hash * 59 + this.Family.GetHashCode();
                    if (this.Size != null)
                    hash = hash * 59 + this.Size.GetHashCode();
                    if (this.Style != null)
                    hash = hash * 59 + this.Style.GetHashCode();
                    if (this.Weight != null)
                    hash = hash * 59 + this.Weight.GetHashCode();
                    if (this.Decoration != null)
                    hash = hash * 59 + this.Decoration.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }

}
