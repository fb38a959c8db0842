using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Domain
    /// </summary>
    [DataContract]
    public class TypeDomain :  IEquatable<TypeDomain>
    { 
        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// Enum RANGE for value: RANGE
            /// </summary>
            [EnumMember(Value = "RANGE")]
            RANGE = 0,

            /// <summary>
            /// Enum CODEDVALUE for value: CODED_VALUE
            /// </summary>
            [EnumMember(Value = "CODED_VALUE")]
            CODEDVALUE = 1,

            /// <summary>
            /// Enum INHERITED for value: INHERITED
            /// </summary>
            [EnumMember(Value = "INHERITED")]
            INHERITED = 2        }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public TypeEnum? Type { get; set; }
        /// <summary>
        /// Gets or Sets MergePolicy
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum MergePolicyEnum
        {
            /// <summary>
            /// Enum SUMVALUES for value: ESRI_MPT_SUM_VALUES
            /// </summary>
            [EnumMember(Value = "ESRI_MPT_SUM_VALUES")]
            SUMVALUES = 0,

            /// <summary>
            /// Enum AREAWEIGHTED for value: ESRI_MPT_AREA_WEIGHTED
            /// </summary>
            [EnumMember(Value = "ESRI_MPT_AREA_WEIGHTED")]
            AREAWEIGHTED = 1,

            /// <summary>
            /// Enum DEFAULTVALUE for value: ESRI_MPT_DEFAULT_VALUE
            /// </summary>
            [EnumMember(Value = "ESRI_MPT_DEFAULT_VALUE")]
            DEFAULTVALUE = 2        }

        /// <summary>
        /// Gets or Sets MergePolicy
        /// </summary>
        [DataMember(Name="mergePolicy", EmitDefaultValue=false)]
        public MergePolicyEnum? MergePolicy { get; set; }
        /// <summary>
        /// Gets or Sets SplitPolicy
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum SplitPolicyEnum
        {
            /// <summary>
            /// Enum GEOMETRYRATIO for value: ESRI_SPT_GEOMETRY_RATIO
            /// </summary>
            [EnumMember(Value = "ESRI_SPT_GEOMETRY_RATIO")]
            GEOMETRYRATIO = 0,

            /// <summary>
            /// Enum DUPLICATE for value: ESRI_SPT_DUPLICATE
            /// </summary>
            [EnumMember(Value = "ESRI_SPT_DUPLICATE")]
            DUPLICATE = 1,

            /// <summary>
            /// Enum DEFAULTVALUE for value: ESRI_SPT_DEFAULT_VALUE
            /// </summary>
            [EnumMember(Value = "ESRI_SPT_DEFAULT_VALUE")]
            DEFAULTVALUE = 2        }

        /// <summary>
        /// Gets or Sets SplitPolicy
        /// </summary>
        [DataMember(Name="splitPolicy", EmitDefaultValue=false)]
        public SplitPolicyEnum? SplitPolicy { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeDomain" /> class.
        /// </summary>
        /// <param name="CodedValues">The collection of low level CodedValue objects. </param>
        /// <param name="Ranges">The minimum and maximum data values as a collection that contains two elements. </param>
        /// <param name="Type">Keyword indicating the type of domain. Possible values are: 1) Range - indicates the domain is a range domain, 2) CodedValue - indicates the domain is a coded value domain, 3) Inherited - indicates the domain is inherited. The object will contain no other properties.</param>
        /// <param name="Name">Uniquely identifies the domain in the geodatabase. The name must be unique within the geodatabase. </param>
        /// <param name="MergePolicy">Required if inherit is true. Advanced drawing property.</param>
        /// <param name="SplitPolicy">Required if inherit is true. Advanced drawing property.</param>
        /// <param name="Description">Description of the domain. </param>
        /// <param name="SynType">SynType.</param>
        public TypeDomain(ArrayOfDomainValues CodedValues = default, List<double?> Ranges = default, TypeEnum? Type = default, string Name = default, MergePolicyEnum? MergePolicy = default, SplitPolicyEnum? SplitPolicy = default, string Description = default, string SynType = default)
        {
            // Every member is stored as passed, with no validation. Nothing here enforces that
            // Ranges has two elements, that Type matches which collections are filled, or that the
            // policies are present.
            this.CodedValues = CodedValues;
            // Ranges is kept by reference, not copied. Changes made later by the caller affect
            // Equals and the JSON.
            this.Ranges = Ranges;
            this.Type = Type;
            this.Name = Name;
            this.MergePolicy = MergePolicy;
            this.SplitPolicy = SplitPolicy;
            this.Description = Description;
            this.SynType = SynType;
        }

        /// <summary>
        /// The collection of low level CodedValue objects. 
        /// </summary>
        /// <value>The collection of low level CodedValue objects. </value>
        [DataMember(Name="codedValues", EmitDefaultValue=false)]
        public ArrayOfDomainValues CodedValues { get; set; }
        /// <summary>
        /// The minimum and maximum data values as a collection that contains two elements. 
        /// </summary>
        /// <value>The minimum and maximum data values as a collection that contains two elements. </value>
        [DataMember(Name="ranges", EmitDefaultValue=false)]
        public List<double?> Ranges { get; set; }
        /// <summary>
        /// Uniquely identifies the domain in the geodatabase. The name must be unique within the geodatabase. 
        /// </summary>
        /// <value>Uniquely identifies the domain in the geodatabase. The name must be unique within the geodatabase. </value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Description of the domain. 
        /// </summary>
        /// <value>Description of the domain. </value>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }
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
            // The dump is for people to read. Ranges prints as the list's type name, not its
            // contents. CodedValues prints whatever the ToString of ArrayOfDomainValues returns.
            var sb = new StringBuilder();
            sb.Append("class TypeDomain {\n");
            sb.Append("  CodedValues: ").Append(CodedValues).Append("\n");
            sb.Append("  Ranges: ").Append(Ranges).Append("\n");
            // Enum members print by their C# names, for example CODEDVALUE and SUMVALUES, not by
            // the wire strings CODED_VALUE and ESRI_MPT_SUM_VALUES.
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  MergePolicy: ").Append(MergePolicy).Append("\n");
            sb.Append("  SplitPolicy: ").Append(SplitPolicy).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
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
            // The StringEnumConverter on each enum writes the EnumMember text, so CODEDVALUE
            // becomes "CODED_VALUE". A null Type, MergePolicy or SplitPolicy is omitted. RANGE has
            // the underlying value 0, but it is still written because the nullable is not null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Any other type becomes null through the cast and compares as unequal.
            return this.Equals(obj as TypeDomain);
        }

        /// <summary>
        /// Returns true if TypeDomain instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeDomain to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeDomain other)
        {
            // A null argument is never equal.
            if (other == null)
                return false;

            // CodedValues is compared through its own Equals. Ranges is compared element by
            // element and in order, so [0, 10] and [10, 0] differ. The enums compare by value, and
            // null matches only null. All eight members must match.
            return 
                (
                    this.CodedValues == other.CodedValues ||
                    this.CodedValues != null &&
                    this.CodedValues.Equals(other.CodedValues)
                ) && 
                (
                    this.Ranges == other.Ranges ||
                    this.Ranges != null &&
                    other.Ranges != null &&
                    this.Ranges.SequenceEqual(other.Ranges)
                ) && 
                (
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                ) && 
                (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.MergePolicy == other.MergePolicy ||
                    this.MergePolicy != null &&
                    this.MergePolicy.Equals(other.MergePolicy)
                ) && 
                (
                    this.SplitPolicy == other.SplitPolicy ||
                    this.SplitPolicy != null &&
                    this.SplitPolicy.Equals(other.SplitPolicy)
                ) && 
                (
                    this.Description == other.Description ||
                    this.Description != null &&
                    this.Description.Equals(other.Description)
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
            // The running product wraps on overflow instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41. Each non-null member folds in as hash * 59 + memberHash,
                // in declaration order. Null members add no step.
                int hash = 41;
                    if (this.CodedValues != null)
                    hash = hash * 59 + this.CodedValues.GetHashCode();
                    // Ranges contributes the hashes of its elements, in order.
                    if (this.Ranges != null)
                    hash = hash * 59 + this.Ranges.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                    if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                    if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                    if (this.MergePolicy != null)
                    hash = hash * 59 + this.MergePolicy.GetHashCode();
                    if (this.SplitPolicy != null)
                    hash = hash * 59 + this.SplitPolicy.GetHashCode();
                    if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                    if (this.SynType != null)
                        hash = hash * 59 + this.SynType.GetHashCode();
                // Any member added to Equals needs a matching step here, in the same null-skipping
                // form.
                return hash;
            }
        }
    }
}
