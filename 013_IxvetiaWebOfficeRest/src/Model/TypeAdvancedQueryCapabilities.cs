/*
 * Holds a set of optional query-capability flags plus one string tag, read from and written to a
 * serialized form under the member names given in the DataMember attributes. Each flag is a
 * nullable bool, so it has three states: true, false, or absent (null). The constructor copies its
 * arguments straight into the properties, and every other method reads all fourteen properties.
 * ToString gives a readable dump and ToJson gives indented JSON. Equals and GetHashCode are kept
 * consistent with each other, so equal instances always hash alike and can be used as dictionary
 * keys or set members.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Defines the Advanced Query Capabilities of the dataset
    /// </summary>
    [DataContract]
    public class TypeAdvancedQueryCapabilities :  IEquatable<TypeAdvancedQueryCapabilities>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeAdvancedQueryCapabilities" /> class.
        /// </summary>
        /// <param name="UseStandardizedQueries">UseStandardizedQueries.</param>
        /// <param name="SupportsStatistics">SupportsStatistics.</param>
        /// <param name="SupportsOrderBy">SupportsOrderBy.</param>
        /// <param name="SupportsDistinct">SupportsDistinct.</param>
        /// <param name="SupportsPagination">SupportsPagination.</param>
        /// <param name="SupportsTrueCurve">SupportsTrueCurve.</param>
        /// <param name="SupportsReturningQueryExtent">SupportsReturningQueryExtent.</param>
        /// <param name="SupportsQueryWithDistance">SupportsQueryWithDistance.</param>
        /// <param name="SupportsSqlExpression">SupportsSqlExpression.</param>
        /// <param name="SupportsHavingClause">SupportsHavingClause.</param>
        /// <param name="SupportsCountDistinct">SupportsCountDistinct.</param>
        /// <param name="SupportsQueryWithResultType">SupportsQueryWithResultType.</param>
        /// <param name="SupportsReturningGeometryCentroid">SupportsReturningGeometryCentroid.</param>
        /// <param name="SynType">SynType.</param>
        public TypeAdvancedQueryCapabilities(bool? UseStandardizedQueries = default, bool? SupportsStatistics = default, bool? SupportsOrderBy = default, bool? SupportsDistinct = default, bool? SupportsPagination = default, bool? SupportsTrueCurve = default, bool? SupportsReturningQueryExtent = default, bool? SupportsQueryWithDistance = default, bool? SupportsSqlExpression = default, bool? SupportsHavingClause = default, bool? SupportsCountDistinct = default, bool? SupportsQueryWithResultType = default, bool? SupportsReturningGeometryCentroid = default, string SynType = default)
        {
            // Every parameter defaults to null, so a bare constructor call yields an instance with
            // all capabilities absent. The parameters have the same names as the properties, so
            // the "this." prefix is what makes each line set a property; without it each line
            // would assign a parameter to itself and leave the property null.
            this.UseStandardizedQueries = UseStandardizedQueries;
            this.SupportsStatistics = SupportsStatistics;
            this.SupportsOrderBy = SupportsOrderBy;
            this.SupportsDistinct = SupportsDistinct;
            this.SupportsPagination = SupportsPagination;
            this.SupportsTrueCurve = SupportsTrueCurve;
            this.SupportsReturningQueryExtent = SupportsReturningQueryExtent;
            this.SupportsQueryWithDistance = SupportsQueryWithDistance;
            this.SupportsSqlExpression = SupportsSqlExpression;
            this.SupportsHavingClause = SupportsHavingClause;
            this.SupportsCountDistinct = SupportsCountDistinct;
            this.SupportsQueryWithResultType = SupportsQueryWithResultType;
            this.SupportsReturningGeometryCentroid = SupportsReturningGeometryCentroid;
            // SynType is the only non-boolean member; like the flags, it stays null unless a value
            // is passed in.
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets UseStandardizedQueries
        /// </summary>
        [DataMember(Name="useStandardizedQueries", EmitDefaultValue=false)]
        public bool? UseStandardizedQueries { get; set; }
        /// <summary>
        /// Gets or Sets SupportsStatistics
        /// </summary>
        [DataMember(Name="supportsStatistics", EmitDefaultValue=false)]
        public bool? SupportsStatistics { get; set; }
        /// <summary>
        /// Gets or Sets SupportsOrderBy
        /// </summary>
        [DataMember(Name="supportsOrderBy", EmitDefaultValue=false)]
        public bool? SupportsOrderBy { get; set; }
        /// <summary>
        /// Gets or Sets SupportsDistinct
        /// </summary>
        [DataMember(Name="supportsDistinct", EmitDefaultValue=false)]
        public bool? SupportsDistinct { get; set; }
        /// <summary>
        /// Gets or Sets SupportsPagination
        /// </summary>
        [DataMember(Name="supportsPagination", EmitDefaultValue=false)]
        public bool? SupportsPagination { get; set; }
        /// <summary>
        /// Gets or Sets SupportsTrueCurve
        /// </summary>
        [DataMember(Name="supportsTrueCurve", EmitDefaultValue=false)]
        public bool? SupportsTrueCurve { get; set; }
        /// <summary>
        /// Gets or Sets SupportsReturningQueryExtent
        /// </summary>
        [DataMember(Name="supportsReturningQueryExtent", EmitDefaultValue=false)]
        public bool? SupportsReturningQueryExtent { get; set; }
        /// <summary>
        /// Gets or Sets SupportsQueryWithDistance
        /// </summary>
        [DataMember(Name="supportsQueryWithDistance", EmitDefaultValue=false)]
        public bool? SupportsQueryWithDistance { get; set; }
        /// <summary>
        /// Gets or Sets SupportsSqlExpression
        /// </summary>
        [DataMember(Name="supportsSqlExpression", EmitDefaultValue=false)]
        public bool? SupportsSqlExpression { get; set; }
        /// <summary>
        /// Gets or Sets SupportsHavingClause
        /// </summary>
        [DataMember(Name="supportsHavingClause", EmitDefaultValue=false)]
        public bool? SupportsHavingClause { get; set; }
        /// <summary>
        /// Gets or Sets SupportsCountDistinct
        /// </summary>
        [DataMember(Name="supportsCountDistinct", EmitDefaultValue=false)]
        public bool? SupportsCountDistinct { get; set; }
        /// <summary>
        /// Gets or Sets SupportsQueryWithResultType
        /// </summary>
        [DataMember(Name="supportsQueryWithResultType", EmitDefaultValue=false)]
        public bool? SupportsQueryWithResultType { get; set; }
        /// <summary>
        /// Gets or Sets SupportsReturningGeometryCentroid
        /// </summary>
        [DataMember(Name="supportsReturningGeometryCentroid", EmitDefaultValue=false)]
        public bool? SupportsReturningGeometryCentroid { get; set; }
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
            // A nullable bool is appended as a boxed object, and a null object appends nothing. An
            // absent flag therefore prints as an empty value after its colon, for example "
            // SupportsOrderBy: \n", while true prints as "  SupportsOrderBy: True\n".
            var sb = new StringBuilder();
            sb.Append("class TypeAdvancedQueryCapabilities {\n");
            sb.Append("  UseStandardizedQueries: ").Append(UseStandardizedQueries).Append("\n");
            sb.Append("  SupportsStatistics: ").Append(SupportsStatistics).Append("\n");
            sb.Append("  SupportsOrderBy: ").Append(SupportsOrderBy).Append("\n");
            sb.Append("  SupportsDistinct: ").Append(SupportsDistinct).Append("\n");
            sb.Append("  SupportsPagination: ").Append(SupportsPagination).Append("\n");
            sb.Append("  SupportsTrueCurve: ").Append(SupportsTrueCurve).Append("\n");
            sb.Append("  SupportsReturningQueryExtent: ").Append(SupportsReturningQueryExtent).Append("\n");
            sb.Append("  SupportsQueryWithDistance: ").Append(SupportsQueryWithDistance).Append("\n");
            sb.Append("  SupportsSqlExpression: ").Append(SupportsSqlExpression).Append("\n");
            sb.Append("  SupportsHavingClause: ").Append(SupportsHavingClause).Append("\n");
            sb.Append("  SupportsCountDistinct: ").Append(SupportsCountDistinct).Append("\n");
            sb.Append("  SupportsQueryWithResultType: ").Append(SupportsQueryWithResultType).Append("\n");
            sb.Append("  SupportsReturningGeometryCentroid: ").Append(SupportsReturningGeometryCentroid).Append("\n");
            // A null SynType prints as an empty value in the same way; the output ends with a
            // closing brace and a newline.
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
            // The class is marked DataContract, so Json.NET uses the DataMember names, such as
            // "supportsOrderBy" and "syn_Type", rather than the C# property names.
            // EmitDefaultValue=false makes it skip members holding their type's default. For a
            // nullable bool that default is null, not false, so a false flag is still written and
            // an absent one is left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // The "as" cast turns a null argument, or an object of an unrelated type, into null.
            // The typed overload then returns false for it instead of throwing.
            return this.Equals(obj as TypeAdvancedQueryCapabilities);
        }

        /// <summary>
        /// Returns true if TypeAdvancedQueryCapabilities instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeAdvancedQueryCapabilities to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeAdvancedQueryCapabilities other)
        {
            // This check has to come first, because every clause below reads a member of other.
            if (other == null)
                return false;

            // Each parenthesized clause treats a pair of values as equal when both are null or
            // both hold the same value. Null and false count as different, so absent is not the
            // same as unsupported. The && chain stops at the first pair that differs. For example,
            // with this.SupportsDistinct null and other.SupportsDistinct false, the == test fails
            // and the null guard fails, so the whole result is false. SynType is compared with
            // ordinal string equality, so the comparison is case-sensitive.
            return 
                (
                    this.UseStandardizedQueries == other.UseStandardizedQueries ||
                    this.UseStandardizedQueries != null &&
                    this.UseStandardizedQueries.Equals(other.UseStandardizedQueries)
                ) && 
                (
                    this.SupportsStatistics == other.SupportsStatistics ||
                    this.SupportsStatistics != null &&
                    this.SupportsStatistics.Equals(other.SupportsStatistics)
                ) && 
                (
                    this.SupportsOrderBy == other.SupportsOrderBy ||
                    this.SupportsOrderBy != null &&
                    this.SupportsOrderBy.Equals(other.SupportsOrderBy)
                ) && 
                (
                    this.SupportsDistinct == other.SupportsDistinct ||
                    this.SupportsDistinct != null &&
                    this.SupportsDistinct.Equals(other.SupportsDistinct)
                ) && 
                (
                    this.SupportsPagination == other.SupportsPagination ||
                    this.SupportsPagination != null &&
                    this.SupportsPagination.Equals(other.SupportsPagination)
                ) && 
                (
                    this.SupportsTrueCurve == other.SupportsTrueCurve ||
                    this.SupportsTrueCurve != null &&
                    this.SupportsTrueCurve.Equals(other.SupportsTrueCurve)
                ) && 
                (
                    this.SupportsReturningQueryExtent == other.SupportsReturningQueryExtent ||
                    this.SupportsReturningQueryExtent != null &&
                    this.SupportsReturningQueryExtent.Equals(other.SupportsReturningQueryExtent)
                ) && 
                (
                    this.SupportsQueryWithDistance == other.SupportsQueryWithDistance ||
                    this.SupportsQueryWithDistance != null &&
                    this.SupportsQueryWithDistance.Equals(other.SupportsQueryWithDistance)
                ) && 
                (
                    this.SupportsSqlExpression == other.SupportsSqlExpression ||
                    this.SupportsSqlExpression != null &&
                    this.SupportsSqlExpression.Equals(other.SupportsSqlExpression)
                ) && 
                (
                    this.SupportsHavingClause == other.SupportsHavingClause ||
                    this.SupportsHavingClause != null &&
                    this.SupportsHavingClause.Equals(other.SupportsHavingClause)
                ) && 
                (
                    this.SupportsCountDistinct == other.SupportsCountDistinct ||
                    this.SupportsCountDistinct != null &&
                    this.SupportsCountDistinct.Equals(other.SupportsCountDistinct)
                ) && 
                (
                    this.SupportsQueryWithResultType == other.SupportsQueryWithResultType ||
                    this.SupportsQueryWithResultType != null &&
                    this.SupportsQueryWithResultType.Equals(other.SupportsQueryWithResultType)
                ) && 
                (
                    this.SupportsReturningGeometryCentroid == other.SupportsReturningGeometryCentroid ||
                    this.SupportsReturningGeometryCentroid != null &&
                    this.SupportsReturningGeometryCentroid.Equals(other.SupportsReturningGeometryCentroid)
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
            // The unchecked block lets the repeated multiply-and-add wrap around on overflow
            // instead of throwing. This holds even when the project is compiled with checked
            // arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41 and is multiplied by 59 before each present member's hash
                // is added. A bool hashes to 1 for true and 0 for false. All absent gives 41; only
                // SupportsOrderBy set to true gives 41*59+1 = 2420; only SupportsOrderBy set to
                // false gives 2419. Null and false therefore hash differently, which matches
                // Equals.
                int hash = 41;
                    // Null members are skipped entirely, so they leave no trace in the hash. Only
                    // SupportsStatistics set to true and only SupportsOrderBy set to true both
                    // give 2420. That collision is allowed, because Equals still tells the two
                    // instances apart.
                    if (this.UseStandardizedQueries != null)
                    hash = hash * 59 + this.UseStandardizedQueries.GetHashCode();
                    if (this.SupportsStatistics != null)
                    hash = hash * 59 + this.SupportsStatistics.GetHashCode();
                    if (this.SupportsOrderBy != null)
                    hash = hash * 59 + this.SupportsOrderBy.GetHashCode();
                    if (this.SupportsDistinct != null)
                    hash = hash * 59 + this.SupportsDistinct.GetHashCode();
                    if (this.SupportsPagination != null)
                    hash = hash * 59 + this.SupportsPagination.GetHashCode();
                    if (this.SupportsTrueCurve != null)
                    hash = hash * 59 + this.SupportsTrueCurve.GetHashCode();
                    if (this.SupportsReturningQueryExtent != null)
                    hash = hash * 59 + this.SupportsReturningQueryExtent.GetHashCode();
                    if (this.SupportsQueryWithDistance != null)
                    hash = hash * 59 + this.SupportsQueryWithDistance.GetHashCode();
                    // The order of these checks matters: the multiplier gives each present member
                    // a weight that depends on how many present members follow it. Reordering them
                    // would change every hash value, but it would not break the agreement with
                    // Equals.
                    if (this.SupportsSqlExpression != null)
                    hash = hash * 59 + this.SupportsSqlExpression.GetHashCode();
                    if (this.SupportsHavingClause != null)
                    hash = hash * 59 + this.SupportsHavingClause.GetHashCode();
                    if (this.SupportsCountDistinct != null)
                    hash = hash * 59 + this.SupportsCountDistinct.GetHashCode();
                    if (this.SupportsQueryWithResultType != null)
                    hash = hash * 59 + this.SupportsQueryWithResultType.GetHashCode();
                    if (this.SupportsReturningGeometryCentroid != null)
                    hash = hash * 59 + this.SupportsReturningGeometryCentroid.GetHashCode();
                    // String hash codes can differ between process runs on .NET Core. The
                    // resulting hash should therefore only be used in memory and not stored or
                    // compared across runs.
                    if (this.SynType != null)
                        hash = hash * 59 + this.SynType.GetHashCode();
                // The wrapped value can be any int, including a negative one, once enough present
                // members have been folded in.
                return hash;
            }
        }
    }
}
