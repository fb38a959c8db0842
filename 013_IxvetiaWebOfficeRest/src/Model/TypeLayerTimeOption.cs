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
    /// TypeLayerTimeOption
    /// </summary>
    [DataContract]
    public class TypeLayerTimeOption : IEquatable<TypeLayerTimeOption>
    {
        /// <summary>
        /// Defines TimeOffsetUnits
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum TimeOffsetUnitsEnum
        {
            
            /// <summary>
            /// Enum CENTURIES for ESRI_TIME_UNITS_CENTURIES
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_CENTURIES")]
            CENTURIES = 0,
            
            /// <summary>
            /// Enum DAYS for ESRI_TIME_UNITS_DAYS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_DAYS")]
            DAYS = 1,
            
            /// <summary>
            /// Enum DECADES for ESRI_TIME_UNITS_DECADES
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_DECADES")]
            DECADES = 2,
            
            /// <summary>
            /// Enum HOURS for ESRI_TIME_UNITS_HOURS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_HOURS")]
            HOURS = 3,
            
            /// <summary>
            /// Enum MILLISECONDS for ESRI_TIME_UNITS_MILLISECONDS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MILLISECONDS")]
            MILLISECONDS = 4,
            
            /// <summary>
            /// Enum MINUTES for ESRI_TIME_UNITS_MINUTES
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MINUTES")]
            MINUTES = 5,
            
            /// <summary>
            /// Enum MONTHS for ESRI_TIME_UNITS_MONTHS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_MONTHS")]
            MONTHS = 6,
            
            /// <summary>
            /// Enum SECONDS for ESRI_TIME_UNITS_SECONDS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_SECONDS")]
            SECONDS = 7,
            
            /// <summary>
            /// Enum WEEKS for ESRI_TIME_UNITS_WEEKS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_WEEKS")]
            WEEKS = 8,
            
            /// <summary>
            /// Enum YEARS for ESRI_TIME_UNITS_YEARS
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_YEARS")]
            YEARS = 9,
            
            /// <summary>
            /// Enum UNKNOWN for ESRI_TIME_UNITS_UNKNOWN
            /// </summary>
            [EnumMember(Value = "ESRI_TIME_UNITS_UNKNOWN")]
            UNKNOWN = 10
        }

        /// <summary>
        /// Gets or Sets TimeOffsetUnits
        /// </summary>
        [DataMember(Name = "timeOffsetUnits", EmitDefaultValue = false)]
        public TimeOffsetUnitsEnum? TimeOffsetUnits { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeLayerTimeOption" /> class.
        /// </summary>
        /// <param name="UseTime">.</param>
        /// <param name="TimeDataCumulative">.</param>
        /// <param name="TimeOffset">.</param>
        /// <param name="TimeOffsetUnits">.</param>
        /// <param name="SynType">SynType.</param>
        public TypeLayerTimeOption(bool? UseTime = default, bool? TimeDataCumulative = default, long? TimeOffset = default, TimeOffsetUnitsEnum? TimeOffsetUnits = default, string SynType = default)
        {
            // All members are optional; every parameter defaults to null and each one left null is
            // omitted from the JSON.
            this.UseTime = UseTime;
            this.TimeDataCumulative = TimeDataCumulative;
            // TimeOffset is a plain count with no unit of its own; its meaning depends on
            // TimeOffsetUnits, and neither is checked against the other.
            this.TimeOffset = TimeOffset;
            // TimeOffsetUnits is written by its EnumMember string, such as ESRI_TIME_UNITS_DAYS.
            this.TimeOffsetUnits = TimeOffsetUnits;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets UseTime
        /// </summary>
        [DataMember(Name = "useTime", EmitDefaultValue = false)]
        public bool? UseTime { get; set; }

        /// <summary>
        /// Gets or Sets TimeDataCumulative
        /// </summary>
        [DataMember(Name = "timeDataCumulative", EmitDefaultValue = false)]
        public bool? TimeDataCumulative { get; set; }

        /// <summary>
        /// Gets or Sets TimeOffset
        /// </summary>
        [DataMember(Name = "timeOffset", EmitDefaultValue = false)]
        public long? TimeOffset { get; set; }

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
            // Null members print as an empty value after their label.
            var sb = new StringBuilder();
            sb.Append("class TypeLayerTimeOption {\n");
            sb.Append("  UseTime: ").Append(UseTime).Append("\n");
            sb.Append("  TimeDataCumulative: ").Append(TimeDataCumulative).Append("\n");
            sb.Append("  TimeOffset: ").Append(TimeOffset).Append("\n");
            sb.Append("  TimeOffsetUnits: ").Append(TimeOffsetUnits).Append("\n");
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
            // Null members are left out of the output because of EmitDefaultValue false.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument or another type gives false.
            return this.Equals(obj as TypeLayerTimeOption);
        }

        /// <summary>
        /// Returns true if TypeLayerTimeOption instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeLayerTimeOption to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeLayerTimeOption other)
        {
            if (other == null)
                return false;

            // Two nulls count as equal; a null against a set value does not.
            return 
                (
                    this.UseTime == other.UseTime ||
                    this.UseTime != null &&
                    this.UseTime.Equals(other.UseTime)
                ) && 
                (
                    this.TimeDataCumulative == other.TimeDataCumulative ||
                    this.TimeDataCumulative != null &&
                    this.TimeDataCumulative.Equals(other.TimeDataCumulative)
                ) && 
                (
                    this.TimeOffset == other.TimeOffset ||
                    this.TimeOffset != null &&
                    this.TimeOffset.Equals(other.TimeOffset)
                ) && 
                (
                    this.TimeOffsetUnits == other.TimeOffsetUnits ||
                    this.TimeOffsetUnits != null &&
                    this.TimeOffsetUnits.Equals(other.TimeOffsetUnits)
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
            // The running product can exceed int range; unchecked makes it wrap.
            unchecked // Overflow is fine, just wrap
            {
                // Null members are skipped, so a TypeLayerTimeOption with everything null hashes
                // to 41.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                    if (this.UseTime != null)
                    hash = hash * 59 + this.UseTime.GetHashCode();
                    if (this.TimeDataCumulative != null)
                    hash = hash * 59 + this.TimeDataCumulative.GetHashCode();
                    if (this.TimeOffset != null)
                    hash = hash * 59 + this.TimeOffset.GetHashCode();
                    if (this.TimeOffsetUnits != null)
                    hash = hash * 59 + this.TimeOffsetUnits.GetHashCode();
                    if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
