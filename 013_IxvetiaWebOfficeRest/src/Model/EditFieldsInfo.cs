using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// EditFieldsInfo
    /// </summary>
    [DataContract]
    public class EditFieldsInfo :  IEquatable<EditFieldsInfo>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFieldsInfo" /> class.
        /// </summary>
        /// <param name="CreationDateField">CreationDateField.</param>
        /// <param name="CreatorField">CreatorField.</param>
        /// <param name="EditDateField">EditDateField.</param>
        /// <param name="EditorField">EditorField.</param>
        /// <param name="SynType">SynType.</param>
        public EditFieldsInfo(string CreationDateField = default(string), string CreatorField = default(string), string EditDateField = default(string), string EditorField = default(string), string SynType = default(string))
        {
            this.CreationDateField = CreationDateField;
            this.CreatorField = CreatorField;
            this.EditDateField = EditDateField;
            this.EditorField = EditorField;
            this.SynType = SynType;
        }

        /// <summary>
        /// Gets or Sets CreationDateField
        /// </summary>
        [DataMember(Name="creationDateField", EmitDefaultValue=false)]
        public string CreationDateField { get; set; }
        /// <summary>
        /// Gets or Sets CreatorField
        /// </summary>
        [DataMember(Name="creatorField", EmitDefaultValue=false)]
        public string CreatorField { get; set; }
        /// <summary>
        /// Gets or Sets EditDateField
        /// </summary>
        [DataMember(Name="editDateField", EmitDefaultValue=false)]
        public string EditDateField { get; set; }
        /// <summary>
        /// Gets or Sets EditorField
        /// </summary>
        [DataMember(Name="editorField", EmitDefaultValue=false)]
        public string EditorField { get; set; }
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
            var sb = new StringBuilder();
            sb.Append("class EditFieldsInfo {\n");
            sb.Append("  CreationDateField: ").Append(CreationDateField).Append("\n");
            sb.Append("  CreatorField: ").Append(CreatorField).Append("\n");
            sb.Append("  EditDateField: ").Append(EditDateField).Append("\n");
            sb.Append("  EditorField: ").Append(EditorField).Append("\n");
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as EditFieldsInfo);
        }

        /// <summary>
        /// Returns true if EditFieldsInfo instances are equal
        /// </summary>
        /// <param name="other">Instance of EditFieldsInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFieldsInfo other)
        {
            if (other == null)
                return false;

            return (
                    this.CreationDateField == other.CreationDateField ||
                    this.CreationDateField != null &&
                    this.CreationDateField.Equals(other.CreationDateField)
                ) && 
                (
                    this.CreatorField == other.CreatorField ||
                    this.CreatorField != null &&
                    this.CreatorField.Equals(other.CreatorField)
                ) && 
                (
                    this.EditDateField == other.EditDateField ||
                    this.EditDateField != null &&
                    this.EditDateField.Equals(other.EditDateField)
                ) && 
                (
                    this.EditorField == other.EditorField ||
                    this.EditorField != null &&
                    this.EditorField.Equals(other.EditorField)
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
                int hash = 41;
                if (this.CreationDateField != null)
                    hash = hash * 59 + this.CreationDateField.GetHashCode();
                if (this.CreatorField != null)
                    hash = hash * 59 + this.CreatorField.GetHashCode();
                if (this.EditDateField != null)
                    hash = hash * 59 + this.EditDateField.GetHashCode();
                if (this.EditorField != null)
                    hash = hash * 59 + this.EditorField.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                return hash;
            }
        }
    }

}
