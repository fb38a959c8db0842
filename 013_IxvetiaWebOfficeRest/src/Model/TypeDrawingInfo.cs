/*
 * Holds a drawing description made of three renderer slots, an observation ager, a list of
 * labelling infos, a symbol layer drawing, a transparency value, two flags and a type string. The
 * constructor stores each optional argument in its property without checks, so any mix of nulls is
 * valid. ToString and ToJson render the current property values. Equals compares all ten
 * properties with null-tolerant checks and an ordered comparison for the list. GetHashCode folds
 * the same properties in the same order and skips nulls, so instances that compare equal also hash
 * alike.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Represents a DrawingInfo entity object.
    /// </summary>
                    [DataContract]
        public class TypeDrawingInfo :  IEquatable<TypeDrawingInfo>
    { 

                        /// <summary>
        /// Initializes a new instance of the <see cref="TypeDrawingInfo" /> class.
        /// </summary>
        /// <param name="Renderer">Renderer.</param>
        /// <param name="LatestOnservationRenderer">LatestOnservationRenderer.</param>
        /// <param name="TrackLinesRenderer">TrackLinesRenderer.</param>
        /// <param name="ObservationAger">ObservationAger.</param>
        /// <param name="LabelingInfos">LabelingInfos.</param>
        /// <param name="SymbolLayerDrawing">SymbolLayerDrawing.</param>
        /// <param name="Transparency">Transparency.</param>
        /// <param name="ScaleSymbols">ScaleSymbols.</param>
        /// <param name="ShowLabels">ShowLabels.</param>
        /// <param name="SynType">SynType.</param>
        public TypeDrawingInfo(TypeRenderer Renderer = null, TypeRenderer LatestOnservationRenderer = null, TypeRenderer TrackLinesRenderer = null, TypeObservationAger ObservationAger = null, List<TypeLabellingInfo> LabelingInfos = null, TypeSymbolLayerDrawing SymbolLayerDrawing = null, double? Transparency = null, bool? ScaleSymbols = null, bool? ShowLabels = null, string SynType = null)
        {
            // Arguments are stored by reference, not copied, so the caller's LabelingInfos list
            // becomes this object's list and later changes through either reference show in both.
            this.Renderer = Renderer;
            this.LatestOnservationRenderer = LatestOnservationRenderer;
            this.TrackLinesRenderer = TrackLinesRenderer;
            this.ObservationAger = ObservationAger;
            this.LabelingInfos = LabelingInfos;
            this.SymbolLayerDrawing = SymbolLayerDrawing;
            // Transparency is accepted as given, with no range check, so any double, including NaN
            // or a negative value, is kept.
            this.Transparency = Transparency;
            this.ScaleSymbols = ScaleSymbols;
            this.ShowLabels = ShowLabels;
            this.SynType = SynType;
                }

                /// <summary>
        /// Gets or Sets Renderer
        /// </summary>
                [DataMember(Name="renderer", EmitDefaultValue=false)]
        public TypeRenderer Renderer { get; set; }
        /// <summary>
        /// Gets or Sets LatestOnservationRenderer
        /// </summary>
                [DataMember(Name="latestOnservationRenderer", EmitDefaultValue=false)]
        public TypeRenderer LatestOnservationRenderer { get; set; }
        /// <summary>
        /// Gets or Sets TrackLinesRenderer
        /// </summary>
                [DataMember(Name="trackLinesRenderer", EmitDefaultValue=false)]
        public TypeRenderer TrackLinesRenderer { get; set; }
        /// <summary>
        /// Gets or Sets ObservationAger
        /// </summary>
                [DataMember(Name="observationAger", EmitDefaultValue=false)]
        public TypeObservationAger ObservationAger { get; set; }
        /// <summary>
        /// Gets or Sets LabelingInfos
        /// </summary>
                [DataMember(Name="labelingInfos", EmitDefaultValue=false)]
        public List<TypeLabellingInfo> LabelingInfos { get; set; }
        /// <summary>
        /// Gets or Sets SymbolLayerDrawing
        /// </summary>
                [DataMember(Name="symbolLayerDrawing", EmitDefaultValue=false)]
        public TypeSymbolLayerDrawing SymbolLayerDrawing { get; set; }
        /// <summary>
        /// Gets or Sets Transparency
        /// </summary>
                [DataMember(Name="transparency", EmitDefaultValue=false)]
        public double? Transparency { get; set; }
        /// <summary>
        /// Gets or Sets ScaleSymbols
        /// </summary>
                [DataMember(Name="scaleSymbols", EmitDefaultValue=false)]
        public bool? ScaleSymbols { get; set; }
        /// <summary>
        /// Gets or Sets ShowLabels
        /// </summary>
                [DataMember(Name="showLabels", EmitDefaultValue=false)]
        public bool? ShowLabels { get; set; }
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
            // Each property produces one "  Name: value" line; a null property appends nothing
            // after the label, so it shows as an empty value.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeDrawingInfo {\n");
            sb.Append("  Renderer: ").Append(Renderer).Append("\n");
            sb.Append("  LatestOnservationRenderer: ").Append(LatestOnservationRenderer).Append("\n");
            sb.Append("  TrackLinesRenderer: ").Append(TrackLinesRenderer).Append("\n");
            sb.Append("  ObservationAger: ").Append(ObservationAger).Append("\n");
            // Appending a List uses List.ToString, which gives the generic type name rather than
            // the elements, so individual labelling infos do not appear in this text.
            sb.Append("  LabelingInfos: ").Append(LabelingInfos).Append("\n");
            sb.Append("  SymbolLayerDrawing: ").Append(SymbolLayerDrawing).Append("\n");
            sb.Append("  Transparency: ").Append(Transparency).Append("\n");
            sb.Append("  ScaleSymbols: ").Append(ScaleSymbols).Append("\n");
            sb.Append("  ShowLabels: ").Append(ShowLabels).Append("\n");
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
            // Newtonsoft honours the DataContract and DataMember attributes, so the JSON uses the
            // declared member names such as "syn_Type". Because EmitDefaultValue is false, null
            // properties are left out of the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // An argument that is not a TypeDrawingInfo becomes null through the as cast, and the
            // typed overload then returns false.
            return this.Equals(obj as TypeDrawingInfo);
        }

        /// <summary>
        /// Returns true if TypeDrawingInfo instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeDrawingInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeDrawingInfo other)
        {
            // No operator overload is declared, so this is a reference null check; a null argument
            // is never equal.
            if (other == null)
                return false;

            // A property matches if both sides hold the same reference, both are null, or this
            // side is non-null and its Equals accepts the other side; this side null against a
            // non-null other fails. For LabelingInfos both lists must be non-null and
            // SequenceEqual compares elements in order, so [a, b] differs from [b, a] and an empty
            // list differs from null. For Transparency, two NaN values fail the == test but pass
            // through double.Equals, so they count as equal.
            return 
                (
                    this.Renderer == other.Renderer ||
                    this.Renderer != null &&
                    this.Renderer.Equals(other.Renderer)
                ) && 
                (
                    this.LatestOnservationRenderer == other.LatestOnservationRenderer ||
                    this.LatestOnservationRenderer != null &&
                    this.LatestOnservationRenderer.Equals(other.LatestOnservationRenderer)
                ) && 
                (
                    this.TrackLinesRenderer == other.TrackLinesRenderer ||
                    this.TrackLinesRenderer != null &&
                    this.TrackLinesRenderer.Equals(other.TrackLinesRenderer)
                ) && 
                (
                    this.ObservationAger == other.ObservationAger ||
                    this.ObservationAger != null &&
                    this.ObservationAger.Equals(other.ObservationAger)
                ) && 
                (
                    this.LabelingInfos == other.LabelingInfos ||
                    this.LabelingInfos != null &&
                    other.LabelingInfos != null &&
                    this.LabelingInfos.SequenceEqual(other.LabelingInfos)
                ) && 
                (
                    this.SymbolLayerDrawing == other.SymbolLayerDrawing ||
                    this.SymbolLayerDrawing != null &&
                    this.SymbolLayerDrawing.Equals(other.SymbolLayerDrawing)
                ) && 
                (
                    this.Transparency == other.Transparency ||
                    this.Transparency != null &&
                    this.Transparency.Equals(other.Transparency)
                ) && 
                (
                    this.ScaleSymbols == other.ScaleSymbols ||
                    this.ScaleSymbols != null &&
                    this.ScaleSymbols.Equals(other.ScaleSymbols)
                ) && 
                (
                    this.ShowLabels == other.ShowLabels ||
                    this.ShowLabels != null &&
                    this.ShowLabels.Equals(other.ShowLabels)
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
            // The unchecked block stops the repeated multiply-add from throwing OverflowException,
            // even if the project is built with overflow checking on.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41, and each non-null property multiplies the running value by 59
                // and adds its own hash. For example, with only ScaleSymbols set to true the
                // result is 41 * 59 + 1 = 2420, because a true bool hashes to 1. A property set to
                // false still changes the hash (41 * 59 + 0 = 2419), while a null property leaves
                // it unchanged.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.Renderer != null)
                    hash = hash * 59 + this.Renderer.GetHashCode();
                    // The properties are folded in the same order that Equals checks them. Because
                    // the running value is multiplied at each step, the same hash appearing in a
                    // different property gives a different result.
                    if (this.LatestOnservationRenderer != null)
                    hash = hash * 59 + this.LatestOnservationRenderer.GetHashCode();
                    if (this.TrackLinesRenderer != null)
                    hash = hash * 59 + this.TrackLinesRenderer.GetHashCode();
                    if (this.ObservationAger != null)
                    hash = hash * 59 + this.ObservationAger.GetHashCode();
                    // The list hash starts at 17 and applies h * 31 + elementHash for each
                    // element, counting null elements as 0. This is order-sensitive like
                    // SequenceEqual, and an empty list still adds 17, so an empty list and a null
                    // list hash differently, just as Equals treats them as different.
                    if (this.LabelingInfos != null)
                    hash = hash * 59 + this.LabelingInfos.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                    // Nested objects contribute through their own GetHashCode, so this hash agrees
                    // with Equals only to the extent that each member type pairs its Equals with a
                    // matching GetHashCode.
                    if (this.SymbolLayerDrawing != null)
                    hash = hash * 59 + this.SymbolLayerDrawing.GetHashCode();
                    if (this.Transparency != null)
                    hash = hash * 59 + this.Transparency.GetHashCode();
                    if (this.ScaleSymbols != null)
                    hash = hash * 59 + this.ScaleSymbols.GetHashCode();
                    if (this.ShowLabels != null)
                    hash = hash * 59 + this.ShowLabels.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                // The result depends on the current property values, so changing any property
                // after the object is placed in a hash-based collection makes it unfindable there.
                return hash;
            }
        }

    }

}
