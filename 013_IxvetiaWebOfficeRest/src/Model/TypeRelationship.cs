using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// Defines a relationship in a given feature service.  Relationship are similar to a &lt;keyValuePair&gt;&lt;TKey, TValue&gt;&lt;see keyValuePair&gt;&lt;see cref&#x3D;\&quot;TKey\&quot;&gt;&lt;see cref&#x3D;\&quot;TValue\&quot;&gt;&lt;see cref&#x3D;\&quot;System.Collections.Generic.KeyValuePair&#x60;2\&quot;&gt;&lt;/see&gt;&lt;see cref&#x3D;\&quot;TValue\&quot;&gt;&lt;/see&gt;&lt;see cref&#x3D;\&quot;TKey\&quot;&gt;&lt;/see&gt;&lt;see cref&#x3D;\&quot;System.Collections.Generic.KeyValuePair&#x60;2\&quot;&gt;&lt;/see&gt;, except they are logically grouped together in the list of relationships. 
    /// </summary>
    [DataContract]
    public class TypeRelationship :  IEquatable<TypeRelationship>
    {
        /// <summary>
        /// Defines the role of feature service layer with primary key, Defined as &lt;b&gt;ESRI_REL_ROLE_ORIGIN&lt;/b&gt; in REST API.
        /// </summary>
        /// <value>Defines the role of feature service layer with primary key, Defined as &lt;b&gt;ESRI_REL_ROLE_ORIGIN&lt;/b&gt; in REST API.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum RoleEnum {
            /// <summary>
            /// Enum ORIGIN for value: ESRI_REL_ROLE_ORIGIN
            /// </summary>
            [EnumMember(Value = "ESRI_REL_ROLE_ORIGIN")]
            ORIGIN = 0,

            /// <summary>
            /// Enum DESTINATION for value: ESRI_REL_ROLE_DESTINATION
            /// </summary>
            [EnumMember(Value = "ESRI_REL_ROLE_DESTINATION")]
            DESTINATION = 1
        }

        /// <summary>
        /// Gets or Sets Role
        /// </summary>
        [DataMember(Name="role", EmitDefaultValue=false)]
        public RoleEnum? Role { get; set; }
        /// <summary>
        /// Defines the cardinality of the relationship, Defined as &lt;b&gt;ESRI_REL_CARDINALITY_ONE_TO_MANY&lt;/b&gt; in REST API.
        /// </summary>
        /// <value>Defines the cardinality of the relationship, Defined as &lt;b&gt;ESRI_REL_CARDINALITY_ONE_TO_MANY&lt;/b&gt; in REST API.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CardinalityEnum {
            /// <summary>
            /// Enum ONETOONE for value: ESRI_REL_CARDINALITY_ONE_TO_ONE
            /// </summary>
            [EnumMember(Value = "ESRI_REL_CARDINALITY_ONE_TO_ONE")]
            ONETOONE = 0,

            /// <summary>
            /// Enum ONETOMANY for value: ESRI_REL_CARDINALITY_ONE_TO_MANY
            /// </summary>
            [EnumMember(Value = "ESRI_REL_CARDINALITY_ONE_TO_MANY")]
            ONETOMANY = 1,

            /// <summary>
            /// Enum MANYTOMANY for value: ESRI_REL_CARDINALITY_MANY_TO_MANY
            /// </summary>
            [EnumMember(Value = "ESRI_REL_CARDINALITY_MANY_TO_MANY")]
            MANYTOMANY = 2
        }

        /// <summary>
        /// Gets or Sets Cardinality
        /// </summary>
        [DataMember(Name="cardinality", EmitDefaultValue=false)]
        public CardinalityEnum? Cardinality { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeRelationship" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Name">Name.</param>
        /// <param name="RelatedTableId">RelatedTableId.</param>
        /// <param name="Role">Defines the role of feature service layer with primary key, Defined as &lt;b&gt;ESRI_REL_ROLE_ORIGIN&lt;/b&gt; in REST API..</param>
        /// <param name="Cardinality">Defines the cardinality of the relationship, Defined as &lt;b&gt;ESRI_REL_CARDINALITY_ONE_TO_MANY&lt;/b&gt; in REST API..</param>
        /// <param name="KeyField">KeyField.</param>
        /// <param name="Composite">Composite.</param>
        /// <param name="RelationshipTableId">RelationshipTableId.</param>
        /// <param name="KeyFieldInRelationshipTable">KeyFieldInRelationshipTable.</param>
        /// <param name="SynType">SynType.</param>
        public TypeRelationship(int? Id = default(int?), string Name = default(string), int? RelatedTableId = default(int?), RoleEnum? Role = default(RoleEnum?), CardinalityEnum? Cardinality = default(CardinalityEnum?), string KeyField = default(string), bool? Composite = default(bool?), int? RelationshipTableId = default(int?), string KeyFieldInRelationshipTable = default(string), string SynType = default(string))
        {
            // Every argument is optional and is copied without checks, so a relationship may have
            // any mix of set and missing members.
            this.Id = Id;
            this.Name = Name;
            this.RelatedTableId = RelatedTableId;
            // Role and Cardinality are nullable. Null means the value is not given, which is
            // different from ORIGIN or ONETOONE, whose numeric value is 0.
            this.Role = Role;
            this.Cardinality = Cardinality;
            this.KeyField = KeyField;
            this.Composite = Composite;
            this.RelationshipTableId = RelationshipTableId;
            this.KeyFieldInRelationshipTable = KeyFieldInRelationshipTable;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public int? Id { get; set; }
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Gets or Sets RelatedTableId
        /// </summary>
        [DataMember(Name="relatedTableId", EmitDefaultValue=false)]
        public int? RelatedTableId { get; set; }
        /// <summary>
        /// Gets or Sets KeyField
        /// </summary>
        [DataMember(Name="keyField", EmitDefaultValue=false)]
        public string KeyField { get; set; }
        /// <summary>
        /// Gets or Sets Composite
        /// </summary>
        [DataMember(Name="composite", EmitDefaultValue=false)]
        public bool? Composite { get; set; }
        /// <summary>
        /// Gets or Sets RelationshipTableId
        /// </summary>
        [DataMember(Name="relationshipTableId", EmitDefaultValue=false)]
        public int? RelationshipTableId { get; set; }
        /// <summary>
        /// Gets or Sets KeyFieldInRelationshipTable
        /// </summary>
        [DataMember(Name="keyFieldInRelationshipTable", EmitDefaultValue=false)]
        public string KeyFieldInRelationshipTable { get; set; }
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
            // Enums print by their C# name, such as ORIGIN or ONETOMANY, not by the EnumMember
            // strings used in JSON.
            StringBuilder sb = new StringBuilder();
            sb.Append("class TypeRelationship {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  RelatedTableId: ").Append(RelatedTableId).Append("\n");
            sb.Append("  Role: ").Append(Role).Append("\n");
            sb.Append("  Cardinality: ").Append(Cardinality).Append("\n");
            sb.Append("  KeyField: ").Append(KeyField).Append("\n");
            sb.Append("  Composite: ").Append(Composite).Append("\n");
            sb.Append("  RelationshipTableId: ").Append(RelationshipTableId).Append("\n");
            sb.Append("  KeyFieldInRelationshipTable: ").Append(KeyFieldInRelationshipTable).Append("\n");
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
            // Through StringEnumConverter, Role and Cardinality are written as their EnumMember
            // strings, not as numbers. EmitDefaultValue=false on a nullable enum omits only null,
            // so ORIGIN (0) and ONETOONE (0) are still written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null, or an object of another type, gives false through the typed overload.
            return this.Equals(obj as TypeRelationship);
        }

        /// <summary>
        /// Returns true if TypeRelationship instances are equal
        /// </summary>
        /// <param name="other">Instance of TypeRelationship to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TypeRelationship other)
        {
            if (other == null)
                return false;

            // Strings such as Name and KeyField are compared with string.Equals, which is ordinal
            // and case-sensitive, so "Key" and "key" differ. Nullable members are equal when both
            // are null or both hold the same value. A member that is null on one side only makes
            // the objects unequal.
            return 
                (
                    this.Id == other.Id ||
                    this.Id != null &&
                    this.Id.Equals(other.Id)
                ) && 
                (
                    this.Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this.RelatedTableId == other.RelatedTableId ||
                    this.RelatedTableId != null &&
                    this.RelatedTableId.Equals(other.RelatedTableId)
                ) && 
                (
                    this.Role == other.Role ||
                    this.Role != null &&
                    this.Role.Equals(other.Role)
                ) && 
                (
                    this.Cardinality == other.Cardinality ||
                    this.Cardinality != null &&
                    this.Cardinality.Equals(other.Cardinality)
                ) && 
                (
                    this.KeyField == other.KeyField ||
                    this.KeyField != null &&
                    this.KeyField.Equals(other.KeyField)
                ) && 
                (
                    this.Composite == other.Composite ||
                    this.Composite != null &&
                    this.Composite.Equals(other.Composite)
                ) && 
                (
                    this.RelationshipTableId == other.RelationshipTableId ||
                    this.RelationshipTableId != null &&
                    this.RelationshipTableId.Equals(other.RelationshipTableId)
                ) && 
                (
                    this.KeyFieldInRelationshipTable == other.KeyFieldInRelationshipTable ||
                    this.KeyFieldInRelationshipTable != null &&
                    this.KeyFieldInRelationshipTable.Equals(other.KeyFieldInRelationshipTable)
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
                // Each non-null member is folded as hash * 59 + memberHash, starting at 41, in
                // declaration order. For example, with only Id = 1 set, the hash is 41 * 59 + 1 =
                // 2420, since int hashes to itself.
                int hash = 41;
                // Skipping null members keeps the hash consistent with Equals, which treats two
                // nulls as equal.
                if (this.Id != null)
                    hash = hash * 59 + this.Id.GetHashCode();
                if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                if (this.RelatedTableId != null)
                    hash = hash * 59 + this.RelatedTableId.GetHashCode();
                if (this.Role != null)
                    hash = hash * 59 + this.Role.GetHashCode();
                if (this.Cardinality != null)
                    hash = hash * 59 + this.Cardinality.GetHashCode();
                if (this.KeyField != null)
                    hash = hash * 59 + this.KeyField.GetHashCode();
                if (this.Composite != null)
                    hash = hash * 59 + this.Composite.GetHashCode();
                if (this.RelationshipTableId != null)
                    hash = hash * 59 + this.RelationshipTableId.GetHashCode();
                if (this.KeyFieldInRelationshipTable != null)
                    hash = hash * 59 + this.KeyFieldInRelationshipTable.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }

    }
}
