using System;
using System.Text;
using System.IO;
using System.Net.Mime;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ixvetia.WebOffice.Rest.Model;
using System.Linq;

namespace Ixvetia.WebOffice.Rest.Model { 
    /// <summary>
    /// TypeLabellingInfo
    /// </summary>
    [DataContract]
    public class TypeLabellingInfo : IEquatable<TypeLabellingInfo>
    {
        /// <summary>
        /// Defines LabelPlacement
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum LabelPlacementEnum
        {
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTABOVECENTER for ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_CENTER
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_CENTER")]
            POINTLABELPLACEMENTABOVECENTER = 0,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTABOVELEFT for ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_LEFT
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_LEFT")]
            POINTLABELPLACEMENTABOVELEFT = 1,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTABOVERIGHT for ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_RIGHT
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_RIGHT")]
            POINTLABELPLACEMENTABOVERIGHT = 2,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTBELOWCENTER for ESRI_SERVER_POINT_LABEL_PLACEMENT_BELOW_CENTER
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_BELOW_CENTER")]
            POINTLABELPLACEMENTBELOWCENTER = 3,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTBELOWLEFT for ESRI_SERVER_POINT_LABEL_PLACEMENT_BELOW_LEFT
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_BELOW_LEFT")]
            POINTLABELPLACEMENTBELOWLEFT = 4,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTBELOWRIGHT for ESRI_SERVER_POINT_LABEL_PLACEMENT_BELOW_RIGHT
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_BELOW_RIGHT")]
            POINTLABELPLACEMENTBELOWRIGHT = 5,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTCENTERCENTER for ESRI_SERVER_POINT_LABEL_PLACEMENT_CENTER_CENTER
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_CENTER_CENTER")]
            POINTLABELPLACEMENTCENTERCENTER = 6,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTCENTERLEFT for ESRI_SERVER_POINT_LABEL_PLACEMENT_CENTER_LEFT
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_CENTER_LEFT")]
            POINTLABELPLACEMENTCENTERLEFT = 7,
            
            /// <summary>
            /// Enum POINTLABELPLACEMENTCENTERRIGHT for ESRI_SERVER_POINT_LABEL_PLACEMENT_CENTER_RIGHT
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POINT_LABEL_PLACEMENT_CENTER_RIGHT")]
            POINTLABELPLACEMENTCENTERRIGHT = 8,
            
            /// <summary>
            /// Enum LINEPLACEMENTABOVEAFTER for ESRI_SERVER_LINE_PLACEMENT_ABOVE_AFTER
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_ABOVE_AFTER")]
            LINEPLACEMENTABOVEAFTER = 9,
            
            /// <summary>
            /// Enum LINEPLACEMENTABOVEALONG for ESRI_SERVER_LINE_PLACEMENT_ABOVE_ALONG
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_ABOVE_ALONG")]
            LINEPLACEMENTABOVEALONG = 10,
            
            /// <summary>
            /// Enum LINEPLACEMENTABOVEBEFORE for ESRI_SERVER_LINE_PLACEMENT_ABOVE_BEFORE
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_ABOVE_BEFORE")]
            LINEPLACEMENTABOVEBEFORE = 11,
            
            /// <summary>
            /// Enum LINEPLACEMENTABOVESTART for ESRI_SERVER_LINE_PLACEMENT_ABOVE_START
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_ABOVE_START")]
            LINEPLACEMENTABOVESTART = 12,
            
            /// <summary>
            /// Enum LINEPLACEMENTABOVEEND for ESRI_SERVER_LINE_PLACEMENT_ABOVE_END
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_ABOVE_END")]
            LINEPLACEMENTABOVEEND = 13,
            
            /// <summary>
            /// Enum LINEPLACEMENTBELOWAFTER for ESRI_SERVER_LINE_PLACEMENT_BELOW_AFTER
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_BELOW_AFTER")]
            LINEPLACEMENTBELOWAFTER = 14,
            
            /// <summary>
            /// Enum LINEPLACEMENTBELOWALONG for ESRI_SERVER_LINE_PLACEMENT_BELOW_ALONG
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_BELOW_ALONG")]
            LINEPLACEMENTBELOWALONG = 15,
            
            /// <summary>
            /// Enum LINEPLACEMENTBELOWBEFORE for ESRI_SERVER_LINE_PLACEMENT_BELOW_BEFORE
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_BELOW_BEFORE")]
            LINEPLACEMENTBELOWBEFORE = 16,
            
            /// <summary>
            /// Enum LINEPLACEMENTBELOWSTART for ESRI_SERVER_LINE_PLACEMENT_BELOW_START
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_BELOW_START")]
            LINEPLACEMENTBELOWSTART = 17,
            
            /// <summary>
            /// Enum LINEPLACEMENTBELOWEND for ESRI_SERVER_LINE_PLACEMENT_BELOW_END
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_BELOW_END")]
            LINEPLACEMENTBELOWEND = 18,
            
            /// <summary>
            /// Enum LINEPLACEMENTCENTERAFTER for ESRI_SERVER_LINE_PLACEMENT_CENTER_AFTER
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_CENTER_AFTER")]
            LINEPLACEMENTCENTERAFTER = 19,
            
            /// <summary>
            /// Enum LINEPLACEMENTCENTERALONG for ESRI_SERVER_LINE_PLACEMENT_CENTER_ALONG
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_CENTER_ALONG")]
            LINEPLACEMENTCENTERALONG = 20,
            
            /// <summary>
            /// Enum LINEPLACEMENTCENTERBEFORE for ESRI_SERVER_LINE_PLACEMENT_CENTER_BEFORE
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_CENTER_BEFORE")]
            LINEPLACEMENTCENTERBEFORE = 21,
            
            /// <summary>
            /// Enum LINEPLACEMENTCENTERSTART for ESRI_SERVER_LINE_PLACEMENT_CENTER_START
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_CENTER_START")]
            LINEPLACEMENTCENTERSTART = 22,
            
            /// <summary>
            /// Enum LINEPLACEMENTCENTEREND for ESRI_SERVER_LINE_PLACEMENT_CENTER_END
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_LINE_PLACEMENT_CENTER_END")]
            LINEPLACEMENTCENTEREND = 23,
            
            /// <summary>
            /// Enum POLYGONPLACEMENTALWAYSHORIZONTAL for ESRI_SERVER_POLYGON_PLACEMENT_ALWAYS_HORIZONTAL
            /// </summary>
            [EnumMember(Value = "ESRI_SERVER_POLYGON_PLACEMENT_ALWAYS_HORIZONTAL")]
            POLYGONPLACEMENTALWAYSHORIZONTAL = 24
        }

        /// <summary>
        /// Gets or Sets LabelPlacement
        /// </summary>
        [DataMember(Name = "labelPlacement", EmitDefaultValue = false)]
        public LabelPlacementEnum? LabelPlacement { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeLabellingInfo" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected TypeLabellingInfo() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeLabellingInfo" /> class.
        /// </summary>
        /// <param name="Symbol">.</param>
        /// <param name="LabelPlacement">.</param>
        /// <param name="LabelExpression">An arcade expression or simple field name..</param>
        /// <param name="UseCodedValues">True or False.</param>
        /// <param name="MinScale">MinScale.</param>
        /// <param name="MaxScale">MaxScale.</param>
        /// <param name="Where">Where.</param>
        /// <param name="SynType">SynType.</param>
        public TypeLabellingInfo(TypeSymbolTs Symbol = default, LabelPlacementEnum? LabelPlacement = default, string LabelExpression = default, bool? UseCodedValues = default, double? MinScale = default, double? MaxScale = default, string Where = default, string SynType = default)
        {
            // to ensure "Symbol" is required (not null)
            if (Symbol == null) {
                // The check runs before any assignment, so a failed call leaves no half-built
                // object; the protected parameterless constructor used by Json.NET skips it, so a
                // deserialized instance can still have a null Symbol.
                throw new InvalidDataException("Symbol is a required property for TypeLabellingInfo and cannot be null");
            }
            // Symbol is stored as given, not copied, so later changes to that TypeSymbolTs show
            // through this instance and through its equality and hash code.
            this.Symbol = Symbol;
            // A null LabelPlacement is left out of the JSON because EmitDefaultValue is false; a
            // set value is written as its EnumMember string, such as
            // ESRI_SERVER_POINT_LABEL_PLACEMENT_ABOVE_CENTER, not as its number.
            this.LabelPlacement = LabelPlacement;
            this.LabelExpression = LabelExpression;
            this.UseCodedValues = UseCodedValues;
            // MinScale and MaxScale are stored without any check that one is below the other or
            // that either is positive.
            this.MinScale = MinScale;
            this.MaxScale = MaxScale;
            this.Where = Where;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets Symbol
        /// </summary>
        [DataMember(Name = "symbol", EmitDefaultValue = false)]
        public TypeSymbolTs Symbol { get; set; }

        /// <summary>
        /// An arcade expression or simple field name.
        /// </summary>
        /// <value>An arcade expression or simple field name.</value>
        [DataMember(Name = "labelExpression", EmitDefaultValue = false)]
        public string LabelExpression { get; set; }

        /// <summary>
        /// True or False
        /// </summary>
        /// <value>True or False</value>
        [DataMember(Name = "useCodedValues", EmitDefaultValue = false)]
        public bool? UseCodedValues { get; set; }

        /// <summary>
        /// Gets or Sets MinScale
        /// </summary>
        [DataMember(Name = "minScale", EmitDefaultValue = false)]
        public double? MinScale { get; set; }

        /// <summary>
        /// Gets or Sets MaxScale
        /// </summary>
        [DataMember(Name = "maxScale", EmitDefaultValue = false)]
        public double? MaxScale { get; set; }

        /// <summary>
        /// Gets or Sets Where
        /// </summary>
        [DataMember(Name = "where", EmitDefaultValue = false)]
        public string Where { get; set; }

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
            // Null members print as nothing after their label, so a missing value and an empty
            // string look the same here.
            var sb = new StringBuilder();
            sb.Append("class TypeLabellingInfo {\n");
            // Symbol is printed through its own ToString, so its text nests inside this block.
            sb.Append("  Symbol: ").Append(Symbol).Append("\n");
            sb.Append("  LabelPlacement: ").Append(LabelPlacement).Append("\n");
            sb.Append("  LabelExpression: ").Append(LabelExpression).Append("\n");
            sb.Append("  UseCodedValues: ").Append(UseCodedValues).Append("\n");
            sb.Append("  MinScale: ").Append(MinScale).Append("\n");
            sb.Append("  MaxScale: ").Append(MaxScale).Append("\n");
            sb.Append("  Where: ").Append(Where).Append("\n");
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
            // Serialization goes through the JSON attributes, so null members are omitted and the
            // enum is written by its EnumMember name.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a TypeLabellingInfo becomes null here and so compares
            // unequal.
            return this.Equals(obj as TypeLabellingInfo);
        }

        /// <summary>
        /// Returns true if TypeLabellingInfo instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeLabellingInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeLabellingInfo other)
        {
            if (other == null)
                return false;

            // Each member counts as equal when both sides are null or when Equals on this side
            // matches; the left-hand == also covers two references to the same string or object.
            return 
                (
                    this.Symbol == other.Symbol ||
                    this.Symbol != null &&
                    this.Symbol.Equals(other.Symbol)
                ) && 
                (
                    this.LabelPlacement == other.LabelPlacement ||
                    this.LabelPlacement != null &&
                    this.LabelPlacement.Equals(other.LabelPlacement)
                ) && 
                (
                    this.LabelExpression == other.LabelExpression ||
                    this.LabelExpression != null &&
                    this.LabelExpression.Equals(other.LabelExpression)
                ) && 
                (
                    this.UseCodedValues == other.UseCodedValues ||
                    this.UseCodedValues != null &&
                    this.UseCodedValues.Equals(other.UseCodedValues)
                ) && 
                (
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
                    this.Where == other.Where ||
                    this.Where != null &&
                    this.Where.Equals(other.Where)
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
            // Multiplying by 59 for each member can overflow int; unchecked lets it wrap instead
            // of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // A null member adds nothing, so an object with only null members hashes to 41,
                // and two objects that differ only in which members are null can collide.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Symbol != null)
                    hash = hash * 59 + this.Symbol.GetHashCode();
                    // Equal members give equal hashes here because Equals compares the same
                    // members by value.
                    if (this.LabelPlacement != null)
                    hash = hash * 59 + this.LabelPlacement.GetHashCode();
                    if (this.LabelExpression != null)
                    hash = hash * 59 + this.LabelExpression.GetHashCode();
                    if (this.UseCodedValues != null)
                    hash = hash * 59 + this.UseCodedValues.GetHashCode();
                    if (this.MinScale != null)
                    hash = hash * 59 + this.MinScale.GetHashCode();
                    if (this.MaxScale != null)
                    hash = hash * 59 + this.MaxScale.GetHashCode();
                    if (this.Where != null)
                    hash = hash * 59 + this.Where.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
