using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// Defines TypeTimeInfo
    /// </summary>
    [DataContract]
    public class TypeTimeInfo :  IEquatable<TypeTimeInfo>
    {

        /// <summary>
        /// Gets or Sets TimeRelation
        /// </summary>
        [DataMember(Name="timeRelation", EmitDefaultValue=false)]
        public TimeRelationEnum? TimeRelation { get; set; }

        /// <summary>
        /// Gets or Sets DefaultTimeIntervalUnits
        /// </summary>
        [DataMember(Name="defaultTimeIntervalUnits", EmitDefaultValue=false)]
        public DefaultTimeIntervalUnitsEnum? DefaultTimeIntervalUnits { get; set; }

        /// <summary>
        /// Gets or Sets TimeIntervalUnits
        /// </summary>
        [DataMember(Name="timeIntervalUnits", EmitDefaultValue=false)]
        public TimeIntervalUnitsEnum? TimeIntervalUnits { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeTimeInfo" /> class.
        /// </summary>
        /// <param name="TimeExtents">TimeExtents.</param>
        /// <param name="TimeReference">TimeReference.</param>
        /// <param name="ExportOptions">ExportOptions.</param>
        /// <param name="TimeRelation">TimeRelation.</param>
        /// <param name="DefaultTimeInterval">Defines for clients that do not have knowledge of the time range and also do not have specification of defaultTimeInterval. It is the same as timeExtents[0] + defaultTimeInterval.</param>
        /// <param name="DefaultTimeIntervalUnits">DefaultTimeIntervalUnits.</param>
        /// <param name="TimeInterval">Defines the continuous time slider interval. Specifies the value of the time to skip to.</param>
        /// <param name="TimeIntervalUnits">TimeIntervalUnits.</param>
        /// <param name="DefaultTimeWindow">May be used by clients to set the time in the View instance for streaming layers.</param>
        /// <param name="HasLiveData">HasLiveData.</param>
        /// <param name="StartTimeField">StartTimeField.</param>
        /// <param name="EndTimeField">EndTimeField.</param>
        /// <param name="TrackIdField">TrackIdField.</param>
        /// <param name="SynType">SynType.</param>
        public TypeTimeInfo(List<long?> TimeExtents = default(List<long?>), TypeTimeReference TimeReference = default(TypeTimeReference), TypeLayerTimeOption ExportOptions = default(TypeLayerTimeOption), TimeRelationEnum? TimeRelation = default(TimeRelationEnum?), double? DefaultTimeInterval = default(double?), DefaultTimeIntervalUnitsEnum? DefaultTimeIntervalUnits = default(DefaultTimeIntervalUnitsEnum?), double? TimeInterval = default(double?), TimeIntervalUnitsEnum? TimeIntervalUnits = default(TimeIntervalUnitsEnum?), long? DefaultTimeWindow = default(long?), bool? HasLiveData = default(bool?), string StartTimeField = default(string), string EndTimeField = default(string), string TrackIdField = default(string), string SynType = default(string))
        {
            // No value is required here. Every member may be null, and nulls are left out of the
            // JSON.
            this.TimeExtents = TimeExtents;
            // The TimeReference instance is stored as passed and shared with the caller.
            this.TimeReference = TimeReference;
            this.ExportOptions = ExportOptions;
            // Enum values are written as their EnumMember strings, e.g. OVERLAPS becomes
            // "ESRI_TIME_RELATION_OVERLAPS".
            this.TimeRelation = TimeRelation;
            // DefaultTimeInterval is only a number. Its unit is given separately in
            // DefaultTimeIntervalUnits, and the two are not checked against each other.
            this.DefaultTimeInterval = DefaultTimeInterval;
            this.DefaultTimeIntervalUnits = DefaultTimeIntervalUnits;
            // TimeInterval pairs with TimeIntervalUnits in the same way. A value with no unit, or
            // a unit with no value, is accepted.
            this.TimeInterval = TimeInterval;
            this.TimeIntervalUnits = TimeIntervalUnits;
            // DefaultTimeWindow is a long, unlike the double intervals. Fractional values cannot
            // be stored here.
            this.DefaultTimeWindow = DefaultTimeWindow;
            this.HasLiveData = HasLiveData;
            this.StartTimeField = StartTimeField;
            this.EndTimeField = EndTimeField;
            this.TrackIdField = TrackIdField;
            // SynType is kept as an opaque string and compared ordinally in Equals.
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets TimeExtents
        /// </summary>
        [DataMember(Name="timeExtents", EmitDefaultValue=false)]
        public List<long?> TimeExtents { get; set; }

        /// <summary>
        /// Gets or Sets TimeReference
        /// </summary>
        [DataMember(Name="timeReference", EmitDefaultValue=false)]
        public TypeTimeReference TimeReference { get; set; }

        /// <summary>
        /// Gets or Sets ExportOptions
        /// </summary>
        [DataMember(Name="exportOptions", EmitDefaultValue=false)]
        public TypeLayerTimeOption ExportOptions { get; set; }


        /// <summary>
        /// Defines for clients that do not have knowledge of the time range and also do not have specification of defaultTimeInterval. It is the same as timeExtents[0] + defaultTimeInterval.
        /// </summary>
        /// <value>Defines for clients that do not have knowledge of the time range and also do not have specification of defaultTimeInterval. It is the same as timeExtents[0] + defaultTimeInterval.</value>
        [DataMember(Name="defaultTimeInterval", EmitDefaultValue=false)]
        public double? DefaultTimeInterval { get; set; }

        /// <summary>
        /// Defines the continuous time slider interval. Specifies the value of the time to skip to.
        /// </summary>
        /// <value>Defines the continuous time slider interval. Specifies the value of the time to skip to.</value>
        [DataMember(Name="timeInterval", EmitDefaultValue=false)]
        public double? TimeInterval { get; set; }

        /// <summary>
        /// May be used by clients to set the time in the View instance for streaming layers.
        /// </summary>
        /// <value>May be used by clients to set the time in the View instance for streaming layers.</value>
        [DataMember(Name="defaultTimeWindow", EmitDefaultValue=false)]
        public long? DefaultTimeWindow { get; set; }

        /// <summary>
        /// Gets or Sets HasLiveData
        /// </summary>
        [DataMember(Name="hasLiveData", EmitDefaultValue=false)]
        public bool? HasLiveData { get; set; }

        /// <summary>
        /// Gets or Sets StartTimeField
        /// </summary>
        [DataMember(Name="startTimeField", EmitDefaultValue=false)]
        public string StartTimeField { get; set; }

        /// <summary>
        /// Gets or Sets EndTimeField
        /// </summary>
        [DataMember(Name="endTimeField", EmitDefaultValue=false)]
        public string EndTimeField { get; set; }

        /// <summary>
        /// Gets or Sets TrackIdField
        /// </summary>
        [DataMember(Name="trackIdField", EmitDefaultValue=false)]
        public string TrackIdField { get; set; }

        /// <summary>
        /// A discriminator for inheritance.
        /// </summary>
        /// <value>A discriminator for inheritance.</value>
        [DataMember(Name="syn_Type", EmitDefaultValue=false)]
        public string SynType { get; set; }

        /// <summary>
        /// Defines DefaultTimeIntervalUnits
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum DefaultTimeIntervalUnitsEnum
        {
            
            /// <summary>
            /// Enum CENTURIES for "ESRI_TIME_UNITS_CENTURIES"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_CENTURIES")]
            CENTURIES,
            
            /// <summary>
            /// Enum DAYS for "ESRI_TIME_UNITS_DAYS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_DAYS")]
            DAYS,
            
            /// <summary>
            /// Enum DECADES for "ESRI_TIME_UNITS_DECADES"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_DECADES")]
            DECADES,
            
            /// <summary>
            /// Enum HOURS for "ESRI_TIME_UNITS_HOURS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_HOURS")]
            HOURS,
            
            /// <summary>
            /// Enum MILLISECONDS for "ESRI_TIME_UNITS_MILLISECONDS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MILLISECONDS")]
            MILLISECONDS,
            
            /// <summary>
            /// Enum MINUTES for "ESRI_TIME_UNITS_MINUTES"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MINUTES")]
            MINUTES,
            
            /// <summary>
            /// Enum MONTHS for "ESRI_TIME_UNITS_MONTHS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MONTHS")]
            MONTHS,
            
            /// <summary>
            /// Enum SECONDS for "ESRI_TIME_UNITS_SECONDS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_SECONDS")]
            SECONDS,
            
            /// <summary>
            /// Enum WEEKS for "ESRI_TIME_UNITS_WEEKS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_WEEKS")]
            WEEKS,
            
            /// <summary>
            /// Enum YEARS for "ESRI_TIME_UNITS_YEARS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_YEARS")]
            YEARS,
            
            /// <summary>
            /// Enum UNKNOWN for "ESRI_TIME_UNITS_UNKNOWN"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_UNKNOWN")]
            UNKNOWN        }

        /// <summary>
        /// Defines TimeIntervalUnits
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum TimeIntervalUnitsEnum
        {
            
            /// <summary>
            /// Enum CENTURIES for "ESRI_TIME_UNITS_CENTURIES"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_CENTURIES")]
            CENTURIES,
            
            /// <summary>
            /// Enum DAYS for "ESRI_TIME_UNITS_DAYS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_DAYS")]
            DAYS,
            
            /// <summary>
            /// Enum DECADES for "ESRI_TIME_UNITS_DECADES"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_DECADES")]
            DECADES,
            
            /// <summary>
            /// Enum HOURS for "ESRI_TIME_UNITS_HOURS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_HOURS")]
            HOURS,
            
            /// <summary>
            /// Enum MILLISECONDS for "ESRI_TIME_UNITS_MILLISECONDS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MILLISECONDS")]
            MILLISECONDS,
            
            /// <summary>
            /// Enum MINUTES for "ESRI_TIME_UNITS_MINUTES"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MINUTES")]
            MINUTES,
            
            /// <summary>
            /// Enum MONTHS for "ESRI_TIME_UNITS_MONTHS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MONTHS")]
            MONTHS,
            
            /// <summary>
            /// Enum SECONDS for "ESRI_TIME_UNITS_SECONDS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_SECONDS")]
            SECONDS,
            
            /// <summary>
            /// Enum WEEKS for "ESRI_TIME_UNITS_WEEKS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_WEEKS")]
            WEEKS,
            
            /// <summary>
            /// Enum YEARS for "ESRI_TIME_UNITS_YEARS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_YEARS")]
            YEARS,
            
            /// <summary>
            /// Enum UNKNOWN for "ESRI_TIME_UNITS_UNKNOWN"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_UNKNOWN")]
            UNKNOWN        }

        /// <summary>
        /// Defines TimeRelation
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum TimeRelationEnum
        {
            
            /// <summary>
            /// Enum OVERLAPS for "ESRI_TIME_RELATION_OVERLAPS"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_RELATION_OVERLAPS")]
            OVERLAPS,
            
            /// <summary>
            /// Enum OVERLAPSSTARTWITHINEND for "ESRI_TIME_RELATION_OVERLAPS_START_WITHIN_END"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_RELATION_OVERLAPS_START_WITHIN_END")]
            OVERLAPSSTARTWITHINEND,
            
            /// <summary>
            /// Enum AFTERSTARTOVERLAPSEND for "ESRI_TIME_RELATION_AFTER_START_OVERLAPS_END"
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_RELATION_AFTER_START_OVERLAPS_END")]
            AFTERSTARTOVERLAPSEND        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Produces a readable multi-line dump for debugging. Null members print as an empty
            // value after the label.
            var sb = new StringBuilder();
            sb.Append("class TypeTimeInfo {\n");
            // Appending the list calls List.ToString(), which prints the type name rather than the
            // extent values.
            sb.Append("  TimeExtents: ").Append(TimeExtents).Append("\n");
            // Nested records print via their own ToString. This inserts a multi-line block with
            // its own braces here.
            sb.Append("  TimeReference: ").Append(TimeReference).Append("\n");
            sb.Append("  ExportOptions: ").Append(ExportOptions).Append("\n");
            sb.Append("  TimeRelation: ").Append(TimeRelation).Append("\n");
            sb.Append("  DefaultTimeInterval: ").Append(DefaultTimeInterval).Append("\n");
            sb.Append("  DefaultTimeIntervalUnits: ").Append(DefaultTimeIntervalUnits).Append("\n");
            sb.Append("  TimeInterval: ").Append(TimeInterval).Append("\n");
            sb.Append("  TimeIntervalUnits: ").Append(TimeIntervalUnits).Append("\n");
            // A long? value prints in the current culture's format through StringBuilder.Append.
            sb.Append("  DefaultTimeWindow: ").Append(DefaultTimeWindow).Append("\n");
            sb.Append("  HasLiveData: ").Append(HasLiveData).Append("\n");
            sb.Append("  StartTimeField: ").Append(StartTimeField).Append("\n");
            sb.Append("  EndTimeField: ").Append(EndTimeField).Append("\n");
            sb.Append("  TrackIdField: ").Append(TrackIdField).Append("\n");
            sb.Append("  SynType: ").Append(SynType).Append("\n");
            sb.Append("}\n");
            // Lines end in "\n" on every platform.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Output keys follow the DataMember names, e.g. "timeExtents". Null members are
            // omitted because EmitDefaultValue=false, and enums are written as strings through
            // StringEnumConverter.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a TypeTimeInfo becomes null here and so compares unequal.
            return this.Equals(obj as TypeTimeInfo);
        }

        /// <summary>
        /// Returns true if TypeTimeInfo instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeTimeInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeTimeInfo other)
        {
            // A null argument is always unequal.
            if (other == null)
                return false;

            // Every member must match. In each group two nulls count as equal, and a null on one
            // side only counts as unequal.
            return 
                (
                    this.TimeExtents == other.TimeExtents ||
                    this.TimeExtents != null &&
                    other.TimeExtents != null &&
                    this.TimeExtents.SequenceEqual(other.TimeExtents)
                ) && 
                (
                    this.TimeReference == other.TimeReference ||
                    this.TimeReference != null &&
                    this.TimeReference.Equals(other.TimeReference)
                ) && 
                (
                    this.ExportOptions == other.ExportOptions ||
                    this.ExportOptions != null &&
                    this.ExportOptions.Equals(other.ExportOptions)
                ) && 
                (
                    this.TimeRelation == other.TimeRelation ||
                    this.TimeRelation != null &&
                    this.TimeRelation.Equals(other.TimeRelation)
                ) && 
                (
                    this.DefaultTimeInterval == other.DefaultTimeInterval ||
                    this.DefaultTimeInterval != null &&
                    this.DefaultTimeInterval.Equals(other.DefaultTimeInterval)
                ) && 
                (
                    this.DefaultTimeIntervalUnits == other.DefaultTimeIntervalUnits ||
                    this.DefaultTimeIntervalUnits != null &&
                    this.DefaultTimeIntervalUnits.Equals(other.DefaultTimeIntervalUnits)
                ) && 
                (
                    this.TimeInterval == other.TimeInterval ||
                    this.TimeInterval != null &&
                    this.TimeInterval.Equals(other.TimeInterval)
                ) && 
                (
                    this.TimeIntervalUnits == other.TimeIntervalUnits ||
                    this.TimeIntervalUnits != null &&
                    this.TimeIntervalUnits.Equals(other.TimeIntervalUnits)
                ) && 
                (
                    this.DefaultTimeWindow == other.DefaultTimeWindow ||
                    this.DefaultTimeWindow != null &&
                    this.DefaultTimeWindow.Equals(other.DefaultTimeWindow)
                ) && 
                (
                    this.HasLiveData == other.HasLiveData ||
                    this.HasLiveData != null &&
                    this.HasLiveData.Equals(other.HasLiveData)
                ) && 
                (
                    this.StartTimeField == other.StartTimeField ||
                    this.StartTimeField != null &&
                    this.StartTimeField.Equals(other.StartTimeField)
                ) && 
                (
                    this.EndTimeField == other.EndTimeField ||
                    this.EndTimeField != null &&
                    this.EndTimeField.Equals(other.EndTimeField)
                ) && 
                (
                    this.TrackIdField == other.TrackIdField ||
                    this.TrackIdField != null &&
                    this.TrackIdField.Equals(other.TrackIdField)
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
            // unchecked lets the multiply-and-add wrap on overflow instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41, and each present member contributes hash * 59 + memberHash, in
                // the order listed. With only HasLiveData = true set (bool hash 1), the result is
                // 41 * 59 + 1 = 2420.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.TimeExtents != null)
                    hash = hash * 59 + this.TimeExtents.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                // Nested records contribute through their own GetHashCode.
                if (this.TimeReference != null)
                    hash = hash * 59 + this.TimeReference.GetHashCode();
                if (this.ExportOptions != null)
                    hash = hash * 59 + this.ExportOptions.GetHashCode();
                // A nullable enum hashes by its underlying value, so OVERLAPS (0) adds 0 after the
                // multiply.
                if (this.TimeRelation != null)
                    hash = hash * 59 + this.TimeRelation.GetHashCode();
                if (this.DefaultTimeInterval != null)
                    hash = hash * 59 + this.DefaultTimeInterval.GetHashCode();
                if (this.DefaultTimeIntervalUnits != null)
                    hash = hash * 59 + this.DefaultTimeIntervalUnits.GetHashCode();
                if (this.TimeInterval != null)
                    hash = hash * 59 + this.TimeInterval.GetHashCode();
                if (this.TimeIntervalUnits != null)
                    hash = hash * 59 + this.TimeIntervalUnits.GetHashCode();
                if (this.DefaultTimeWindow != null)
                    hash = hash * 59 + this.DefaultTimeWindow.GetHashCode();
                if (this.HasLiveData != null)
                    hash = hash * 59 + this.HasLiveData.GetHashCode();
                if (this.StartTimeField != null)
                    hash = hash * 59 + this.StartTimeField.GetHashCode();
                if (this.EndTimeField != null)
                    hash = hash * 59 + this.EndTimeField.GetHashCode();
                if (this.TrackIdField != null)
                    hash = hash * 59 + this.TrackIdField.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                // Null members are skipped entirely rather than counted as zero, so different null
                // patterns can give equal hashes.
                return hash;
            }
        }

    }
}
