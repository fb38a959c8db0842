using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Renderer object for a layer.
    /// </summary>
    [DataContract]
    public class TypeRenderer :  IEquatable<TypeRenderer>
    {
        /// <summary>
        /// Renderer type.
        /// </summary>
        /// <value>Renderer type.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum {
            /// <summary>
            /// Enum SIMPLE for value: SIMPLE
            /// </summary>
            [EnumMember(Value = "SIMPLE")]
            SIMPLE = 0,

            /// <summary>
            /// Enum CLASSBREAKS for value: CLASS_BREAKS
            /// </summary>
            [EnumMember(Value = "CLASS_BREAKS")]
            CLASSBREAKS = 1,

            /// <summary>
            /// Enum UNIQUEVALUE for value: UNIQUE_VALUE
            /// </summary>
            [EnumMember(Value = "UNIQUE_VALUE")]
            UNIQUEVALUE = 2
        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public TypeEnum? Type { get; set; }
        /// <summary>
        /// Rotation type. Only applies to point layers.
        /// </summary>
        /// <value>Rotation type. Only applies to point layers.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum RotationTypeEnum {
            /// <summary>
            /// Enum ARITHMETIC for value: ARITHMETIC
            /// </summary>
            [EnumMember(Value = "ARITHMETIC")]
            ARITHMETIC = 0,

            /// <summary>
            /// Enum GEOGRAPHIC for value: GEOGRAPHIC
            /// </summary>
            [EnumMember(Value = "GEOGRAPHIC")]
            GEOGRAPHIC = 1
        }

        /// <summary>
        /// Gets or Sets RotationType
        /// </summary>
        [DataMember(Name="rotationType", EmitDefaultValue=false)]
        public RotationTypeEnum? RotationType { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeRenderer" /> class.
        /// </summary>
        /// <param name="Type">Renderer type..</param>
        /// <param name="RotationType">Rotation type. Only applies to point layers..</param>
        /// <param name="RotationExpression">RotationExpression.</param>
        /// <param name="SynType">SynType.</param>
        public TypeRenderer(TypeEnum? Type = default(TypeEnum?), RotationTypeEnum? RotationType = default(RotationTypeEnum?), string RotationExpression = default(string), string SynType = default(string))
        {
            // All values are optional and are copied without checks. RotationType and
            // RotationExpression are stored even when Type is null.
            this.Type = Type;
            this.RotationType = RotationType;
            this.RotationExpression = RotationExpression;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets RotationExpression
        /// </summary>
        [DataMember(Name="rotationExpression", EmitDefaultValue=false)]
        public string RotationExpression { get; set; }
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
            // Enums print by their C# name, such as CLASSBREAKS, rather than by the JSON string
            // CLASS_BREAKS.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeRenderer {\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  RotationType: ").Append(RotationType).Append("\n");
            sb.Append("  RotationExpression: ").Append(RotationExpression).Append("\n");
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
            // StringEnumConverter writes Type and RotationType using their EnumMember strings, for
            // example "CLASS_BREAKS". Null values are omitted, but SIMPLE and ARITHMETIC (both 0)
            // are still written because the members are nullable.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a TypeRenderer, including null, is unequal.
            return this.Equals(obj as TypeRenderer);
        }

        /// <summary>
        /// Returns true if TypeRenderer instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeRenderer to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeRenderer other)
        {
            if (other == null)
                return false;

            // RotationExpression is compared as an ordinal, case-sensitive string. Expressions
            // that differ only in case or spacing compare unequal.
            return 
                (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                ) && 
                (
                    this.RotationType == other.RotationType ||
                    this.RotationType != null &&
                    this.RotationType.Equals(other.RotationType)
                ) && 
                (
                    this.RotationExpression == other.RotationExpression ||
                    this.RotationExpression != null &&
                    this.RotationExpression.Equals(other.RotationExpression)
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
                // The seed is 41 and the multiplier is 59. For example, with only Type =
                // UNIQUEVALUE set, the hash is 41 * 59 + 2 = 2421, since an enum hashes to its
                // underlying int.
                int hash = 41;
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                if (this.RotationType != null)
                    hash = hash * 59 + this.RotationType.GetHashCode();
                if (this.RotationExpression != null)
                    hash = hash * 59 + this.RotationExpression.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
