using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// This resource represents a typical feature service layer resource.
    /// It provides information about the layer such as name, geometry type, fields, drawing information, extent, etc.
    /// </summary>
    [DataContract]
    public class LayerFeatureserver :  IEquatable<LayerFeatureserver>
    {
        /// <summary>
        /// Defines Capabilities
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CapabilitiesEnum
        {
            
            /// <summary>
            /// Enum QUERYEnum for QUERY
            /// </summary>
            [EnumMember(Value = "QUERY")]
            QUERY,
            
            /// <summary>
            /// Enum DATAEnum for DATA
            /// </summary>
            [EnumMember(Value = "DATA")]
            DATA,
            
            /// <summary>
            /// Enum MAPEnum for MAP
            /// </summary>
            [EnumMember(Value = "MAP")]
            MAP,
            
            /// <summary>
            /// Enum CREATEEnum for CREATE
            /// </summary>
            [EnumMember(Value = "CREATE")]
            CREATE,
            
            /// <summary>
            /// Enum DELETEEnum for DELETE
            /// </summary>
            [EnumMember(Value = "DELETE")]
            DELETE,
            
            /// <summary>
            /// Enum UPDATEEnum for UPDATE
            /// </summary>
            [EnumMember(Value = "UPDATE")]
            UPDATE,
            
            /// <summary>
            /// Enum UPLOADSEnum for UPLOADS__
            /// </summary>
            [EnumMember(Value = "UPLOADS__")]
            UPLOADS,
            
            /// <summary>
            /// Enum EDITINGEnum for EDITING
            /// </summary>
            [EnumMember(Value = "EDITING")]
            EDITING,
            
            /// <summary>
            /// Enum IMAGEEnum for IMAGE
            /// </summary>
            [EnumMember(Value = "IMAGE")]
            IMAGE,
            
            /// <summary>
            /// Enum METADATAEnum for METADATA
            /// </summary>
            [EnumMember(Value = "METADATA")]
            METADATA,
            
            /// <summary>
            /// Enum PIXELSEnum for PIXELS
            /// </summary>
            [EnumMember(Value = "PIXELS")]
            PIXELS,
            
            /// <summary>
            /// Enum CATALOGEnum for CATALOG
            /// </summary>
            [EnumMember(Value = "CATALOG")]
            CATALOG,
            
            /// <summary>
            /// Enum DOWNLOADEnum for DOWNLOAD
            /// </summary>
            [EnumMember(Value = "DOWNLOAD")]
            DOWNLOAD,
            
            /// <summary>
            /// Enum MENSURATIONEnum for MENSURATION
            /// </summary>
            [EnumMember(Value = "MENSURATION")]
            MENSURATION,
            
            /// <summary>
            /// Enum EDITEnum for EDIT
            /// </summary>
            [EnumMember(Value = "EDIT")]
            EDIT,
            
            /// <summary>
            /// Enum TILESONLYEnum for TILES_ONLY
            /// </summary>
            [EnumMember(Value = "TILES_ONLY")]
            TILESONLY,
            
            /// <summary>
            /// Enum TILESONLYTILEMAPEnum for TILES_ONLY___TILEMAP
            /// </summary>
            [EnumMember(Value = "TILES_ONLY___TILEMAP")]
            TILESONLYTILEMAP        }

        /// <summary>
        /// Gets or Sets Capabilities
        /// </summary>
        [DataMember(Name="capabilities", EmitDefaultValue=false)]
        public List<CapabilitiesEnum> Capabilities { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerFeatureserver" /> class.
        /// </summary>
        /// <param name="Fields">Fields.</param>
        /// <param name="Relationships">Relationships.</param>
        /// <param name="Types">Types.</param>
        /// <param name="Subtypes">Subtypes.</param>
        /// <param name="Indexes">Indexes.</param>
        /// <param name="AdvancedQueryCapabilities">AdvancedQueryCapabilities.</param>
        /// <param name="TimeInfo">TimeInfo.</param>
        /// <param name="DateFieldsTimeReference">DateFieldsTimeReference.</param>
        /// <param name="Id">Id.</param>
        /// <param name="Name">Name.</param>
        /// <param name="Type">Type.</param>
        /// <param name="Description">Description.</param>
        /// <param name="HasAttachments">HasAttachments.</param>
        /// <param name="DisplayField">DisplayField.</param>
        /// <param name="MaxRecordCount">MaxRecordCount.</param>
        /// <param name="SupportsStatistics">SupportsStatistics.</param>
        /// <param name="SupportsAdvancedQueries">SupportsAdvancedQueries.</param>
        /// <param name="Capabilities">Capabilities.</param>
        /// <param name="SupportedQueryFormats">SupportedQueryFormats.</param>
        /// <param name="TimeInterval">TimeInterval.</param>
        /// <param name="TimeIntervalUnits">TimeIntervalUnits.</param>
        /// <param name="TypeIdField">TypeIdField.</param>
        /// <param name="Extent">Extent.</param>
        /// <param name="DrawingInfo">DrawingInfo.</param>
        /// <param name="CurrentVersion">CurrentVersion.</param>
        /// <param name="DefaultVisibility">DefaultVisibility.</param>
        /// <param name="GeometryType">GeometryType.</param>
        /// <param name="HasZ">HasZ.</param>
        /// <param name="HasM">HasM.</param>
        /// <param name="CopyrightText">CopyrightText.</param>
        /// <param name="MinScale">MinScale.</param>
        /// <param name="MaxScale">MaxScale.</param>
        /// <param name="EffectiveMinScale">EffectiveMinScale.</param>
        /// <param name="EffectiveMaxScale">EffectiveMaxScale.</param>
        /// <param name="HtmlPopupType">HtmlPopupType.</param>
        /// <param name="IsDataVersioned">IsDataVersioned.</param>
        /// <param name="UseStandardizedQueries">UseStandardizedQueries.</param>
        /// <param name="EditFieldsInfo">EditFieldsInfo.</param>
        /// <param name="OwnershipBasedAccessControlForFeatures">OwnershipBasedAccessControlForFeatures.</param>
        /// <param name="Templates">Templates.</param>
        /// <param name="ObjectIdField">ObjectIdField.</param>
        /// <param name="GlobalIdField">GlobalIdField.</param>
        /// <param name="SyncCanReturnChanges">SyncCanReturnChanges.</param>
        /// <param name="SupportsRollbackOnFailureParameter">SupportsRollbackOnFailureParameter.</param>
        /// <param name="EnableZDefaults">EnableZDefaults.</param>
        /// <param name="AllowGeometryUpdates">AllowGeometryUpdates.</param>
        /// <param name="HasStaticData">HasStaticData.</param>
        /// <param name="SubtypeFieldName">SubtypeFieldName.</param>
        /// <param name="SubtypeField">SubtypeField.</param>
        /// <param name="DefaultSubtypeCode">DefaultSubtypeCode.</param>
        /// <param name="Zdefault">Zdefault.</param>
        /// <param name="SynType">SynType.</param>
        public LayerFeatureserver(List<Field> Fields = default(List<Field>), List<TypeRelationship> Relationships = default(List<TypeRelationship>), List<TypeType> Types = default(List<TypeType>), List<TypeSubtype> Subtypes = default(List<TypeSubtype>), List<TypeIndex> Indexes = default(List<TypeIndex>), TypeAdvancedQueryCapabilities AdvancedQueryCapabilities = default(TypeAdvancedQueryCapabilities), TypeTimeInfo TimeInfo = default(TypeTimeInfo), TypeTimeReference DateFieldsTimeReference = default(TypeTimeReference), int? Id = default(int?), string Name = default(string), string Type = default(string), string Description = default(string), bool? HasAttachments = default(bool?), string DisplayField = default(string), int? MaxRecordCount = default(int?), bool? SupportsStatistics = default(bool?), bool? SupportsAdvancedQueries = default(bool?), List<CapabilitiesEnum> Capabilities = default(List<CapabilitiesEnum>), string SupportedQueryFormats = default(string), string TimeInterval = default(string), int? TimeIntervalUnits = default(int?), string TypeIdField = default(string), TypeEnvelope Extent = default(TypeEnvelope), TypeDrawingInfo DrawingInfo = default(TypeDrawingInfo), string CurrentVersion = default(string), bool? DefaultVisibility = default(bool?), string GeometryType = default(string), bool? HasZ = default(bool?), bool? HasM = default(bool?), string CopyrightText = default(string), double? MinScale = default(double?), double? MaxScale = default(double?), double? EffectiveMinScale = default(double?), double? EffectiveMaxScale = default(double?), string HtmlPopupType = default(string), bool? IsDataVersioned = default(bool?), bool? UseStandardizedQueries = default(bool?), EditFieldsInfo EditFieldsInfo = default(EditFieldsInfo), TypeOwnership OwnershipBasedAccessControlForFeatures = default(TypeOwnership), List<FeatureTemplate> Templates = default(List<FeatureTemplate>), string ObjectIdField = default(string), string GlobalIdField = default(string), bool? SyncCanReturnChanges = default(bool?), bool? SupportsRollbackOnFailureParameter = default(bool?), bool? EnableZDefaults = default(bool?), bool? AllowGeometryUpdates = default(bool?), bool? HasStaticData = default(bool?), string SubtypeFieldName = default(string), string SubtypeField = default(string), int? DefaultSubtypeCode = default(int?), double? Zdefault = default(double?), string SynType = default(string))
        {
            // Every argument is optional, so a bare new LayerFeatureserver() leaves every member
            // null. The lists and nested objects are stored as the same references the caller
            // passed. Later changes the caller makes to those lists show up in this instance, and
            // in its Equals and ToJson results.
            this.Fields = Fields;
            this.Relationships = Relationships;
            this.Types = Types;
            this.Subtypes = Subtypes;
            this.Indexes = Indexes;
            this.AdvancedQueryCapabilities = AdvancedQueryCapabilities;
            this.TimeInfo = TimeInfo;
            this.DateFieldsTimeReference = DateFieldsTimeReference;
            this.Id = Id;
            this.Name = Name;
            this.Type = Type;
            this.Description = Description;
            this.HasAttachments = HasAttachments;
            this.DisplayField = DisplayField;
            this.MaxRecordCount = MaxRecordCount;
            this.SupportsStatistics = SupportsStatistics;
            this.SupportsAdvancedQueries = SupportsAdvancedQueries;
            // Capabilities is written to JSON through the StringEnumConverter on CapabilitiesEnum,
            // which uses the EnumMember values. For example, UPLOADS is written as "UPLOADS__" and
            // TILESONLYTILEMAP as "TILES_ONLY___TILEMAP".
            this.Capabilities = Capabilities;
            this.SupportedQueryFormats = SupportedQueryFormats;
            this.TimeInterval = TimeInterval;
            this.TimeIntervalUnits = TimeIntervalUnits;
            this.TypeIdField = TypeIdField;
            this.Extent = Extent;
            this.DrawingInfo = DrawingInfo;
            this.CurrentVersion = CurrentVersion;
            this.DefaultVisibility = DefaultVisibility;
            this.GeometryType = GeometryType;
            this.HasZ = HasZ;
            this.HasM = HasM;
            this.CopyrightText = CopyrightText;
            this.MinScale = MinScale;
            this.MaxScale = MaxScale;
            this.EffectiveMinScale = EffectiveMinScale;
            this.EffectiveMaxScale = EffectiveMaxScale;
            this.HtmlPopupType = HtmlPopupType;
            this.IsDataVersioned = IsDataVersioned;
            this.UseStandardizedQueries = UseStandardizedQueries;
            this.EditFieldsInfo = EditFieldsInfo;
            this.OwnershipBasedAccessControlForFeatures = OwnershipBasedAccessControlForFeatures;
            this.Templates = Templates;
            this.ObjectIdField = ObjectIdField;
            this.GlobalIdField = GlobalIdField;
            this.SyncCanReturnChanges = SyncCanReturnChanges;
            this.SupportsRollbackOnFailureParameter = SupportsRollbackOnFailureParameter;
            this.EnableZDefaults = EnableZDefaults;
            this.AllowGeometryUpdates = AllowGeometryUpdates;
            this.HasStaticData = HasStaticData;
            this.SubtypeFieldName = SubtypeFieldName;
            this.SubtypeField = SubtypeField;
            this.DefaultSubtypeCode = DefaultSubtypeCode;
            this.Zdefault = Zdefault;
            // SynType maps to the JSON name "syn_Type" rather than a camel-cased name, so renaming
            // the DataMember would stop it matching incoming documents.
            this.SynType = SynType;
        }
        

        /// <summary>
        /// Dataset fields.
        /// </summary>
        /// <value>Dataset fields.</value>
        [DataMember(Name="fields", EmitDefaultValue=false)]
        public List<Field> Fields { get; set; }

        /// <summary>
        /// Valid relationships for the layer.
        /// </summary>
        /// <value>Valid relationships for the layer.</value>
        [DataMember(Name="relationships", EmitDefaultValue=false)]
        public List<TypeRelationship> Relationships { get; set; }

        /// <summary>
        /// Feature types define a set of attribute values and subtypes for specific feature classes. Each feature type has a unique domain and initial value set defined for a subset of attributes on a feature class.
        /// </summary>
        /// <value>Feature types define a set of attribute values and subtypes for specific feature classes. Each feature type has a unique domain and initial value set defined for a subset of attributes on a feature class.</value>
        [DataMember(Name="types", EmitDefaultValue=false)]
        public List<TypeType> Types { get; set; }


        /// <summary>
        /// Feature subtypes assign domains to specific attributes and assign initial values for new features for the attribute when the subtype is active.
        /// </summary>
        /// <value>Feature subtypes assign domains to specific attributes and assign initial values for new features for the attribute when the subtype is active.</value>
        [DataMember(Name="subtypes", EmitDefaultValue=false)]
        public List<TypeSubtype> Subtypes { get; set; }

        /// <summary>
        /// Attribute indexes defined on the layer.
        /// </summary>
        /// <value>Attribute indexes defined on the layer.</value>
        [DataMember(Name="indexes", EmitDefaultValue=false)]
        public List<TypeIndex> Indexes { get; set; }

        /// <summary>
        /// AdvancedQueryCapabilities
        /// </summary>
        /// <value>AdvancedQueryCapabilities</value>
        [DataMember(Name="advancedQueryCapabilities", EmitDefaultValue=false)]
        public TypeAdvancedQueryCapabilities AdvancedQueryCapabilities { get; set; }

        /// <summary>
        /// TimeInfo object with properties defining the layer's temporal characteristics.
        /// </summary>
        /// <value>TimeInfo object with properties defining the layer's temporal characteristics.</value>
        [DataMember(Name="timeInfo", EmitDefaultValue=false)]
        public TypeTimeInfo TimeInfo { get; set; }

        /// <summary>
        /// DateFieldsTimeReference
        /// </summary>
        /// <value>DateFieldsTimeReference</value>
        [DataMember(Name="dateFieldsTimeReference", EmitDefaultValue=false)]
        public TypeTimeReference DateFieldsTimeReference { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public int? Id { get; set; }

        /// <summary>
        /// Same as the layer name. In addition, returned as part of the drawingInfo.
        /// </summary>
        /// <value>Same as the layer name. In addition, returned as part of the drawingInfo.</value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Type of layer. For feature layers, the `type` will be `FeatureLayer`.
        /// </summary>
        /// <value>Type of layer. For feature layers, the `type` will be `FeatureLayer`.</value>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }

        /// <summary>
        /// Description of the layer.
        /// </summary>
        /// <value>Description of the layer.</value>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        /// <summary>
        /// Indicates if attachments are enabled for the dataset. <br /><br />When `false`, attachments can not be added to the dataset, and queries with `returnAttachments` set to `true` will return empty galleries.
        /// </summary>
        /// <value>Indicates if attachments are enabled for the dataset. <br /><br />When `false`, attachments can not be added to the dataset, and queries with `returnAttachments` set to `true` will return empty galleries.</value>
        [DataMember(Name="hasAttachments", EmitDefaultValue=false)]
        public bool? HasAttachments { get; set; }

        /// <summary>
        /// Specifies the feature attribute field used as there display field. It accepts a field name as its value.
        /// </summary>
        /// <value>Specifies the feature attribute field used as there display field. It accepts a field name as its value.</value>
        [DataMember(Name="displayField", EmitDefaultValue=false)]
        public string DisplayField { get; set; }

        /// <summary>
        /// Maxiumum number of records `(features)` that can be returned from a query.
        /// </summary>
        /// <value>Maxiumum number of records `(features)` that can be returned from a query.</value>
        [DataMember(Name="maxRecordCount", EmitDefaultValue=false)]
        public int? MaxRecordCount { get; set; }

        /// <summary>
        /// Indicates whether the layer supports returning summary statistics using the statistic and statisticType parameters on the query method.
        /// </summary>
        /// <value>Indicates whether the layer supports returning summary statistics using the statistic and statisticType parameters on the query method.</value>
        [DataMember(Name="supportsStatistics", EmitDefaultValue=false)]
        public bool? SupportsStatistics { get; set; }

        /// <summary>
        /// Indicates whether the layer supports executing queries on the server with resultType=standard.
        /// </summary>
        /// <value>Indicates whether the layer supports executing queries on the server with resultType=standard.</value>
        [DataMember(Name="supportsAdvancedQueries", EmitDefaultValue=false)]
        public bool? SupportsAdvancedQueries { get; set; }


        /// <summary>
        /// Gets or Sets SupportedQueryFormats
        /// </summary>
        [DataMember(Name="supportedQueryFormats", EmitDefaultValue=false)]
        public string SupportedQueryFormats { get; set; }

        /// <summary>
        /// TimeInterval
        /// </summary>
        /// <value>TimeInterval</value>
        [DataMember(Name="timeInterval", EmitDefaultValue=false)]
        public string TimeInterval { get; set; }

        /// <summary>
        /// TimeIntervalUnits
        /// </summary>
        /// <value>TimeIntervalUnits</value>
        [DataMember(Name="timeIntervalUnits", EmitDefaultValue=false)]
        public int? TimeIntervalUnits { get; set; }

        /// <summary>
        /// Gets or Sets TypeIdField
        /// </summary>
        [DataMember(Name="typeIdField", EmitDefaultValue=false)]
        public string TypeIdField { get; set; }

        /// <summary>
        /// Extent for the dataset.
        /// </summary>
        /// <value>Extent for the dataset.</value>
        [DataMember(Name="extent", EmitDefaultValue=false)]
        public TypeEnvelope Extent { get; set; }

        /// <summary>
        /// Renderer objects specify how the data will be drawn. Various classes of renderers exist, and each has it\&#39;s own set of properties.
        /// </summary>
        /// <value>Renderer objects specify how the data will be drawn. Various classes of renderers exist, and each has it\&#39;s own set of properties.</value>
        [DataMember(Name="drawingInfo", EmitDefaultValue=false)]
        public TypeDrawingInfo DrawingInfo { get; set; }

        /// <summary>
        /// CurrentVersion
        /// </summary>
        /// <value>CurrentVersion</value>
        [DataMember(Name="currentVersion", EmitDefaultValue=false)]
        public string CurrentVersion { get; set; }

        /// <summary>
        /// DefaultVisibility
        /// </summary>
        /// <value>DefaultVisibility</value>
        [DataMember(Name="defaultVisibility", EmitDefaultValue=false)]
        public bool? DefaultVisibility { get; set; }

        /// <summary>
        /// Polygon, Polyline, or Point
        /// </summary>
        /// <value>Polygon, Polyline, or Point</value>
        [DataMember(Name="geometryType", EmitDefaultValue=false)]
        public string GeometryType { get; set; }

        /// <summary>
        /// Gets or Sets HasZ
        /// </summary>
        [DataMember(Name="hasZ", EmitDefaultValue=false)]
        public bool? HasZ { get; set; }

        /// <summary>
        /// Gets or Sets HasM
        /// </summary>
        [DataMember(Name="hasM", EmitDefaultValue=false)]
        public bool? HasM { get; set; }

        /// <summary>
        /// CopyrightText
        /// </summary>
        /// <value>CopyrightText</value>
        [DataMember(Name="copyrightText", EmitDefaultValue=false)]
        public string CopyrightText { get; set; }

        /// <summary>
        /// Gets or Sets MinScale
        /// </summary>
        [DataMember(Name="minScale", EmitDefaultValue=false)]
        public double? MinScale { get; set; }

        /// <summary>
        /// Gets or Sets MaxScale
        /// </summary>
        [DataMember(Name="maxScale", EmitDefaultValue=false)]
        public double? MaxScale { get; set; }

        /// <summary>
        /// Gets or Sets EffectiveMinScale
        /// </summary>
        [DataMember(Name="effectiveMinScale", EmitDefaultValue=false)]
        public double? EffectiveMinScale { get; set; }

        /// <summary>
        /// Gets or Sets EffectiveMaxScale
        /// </summary>
        [DataMember(Name="effectiveMaxScale", EmitDefaultValue=false)]
        public double? EffectiveMaxScale { get; set; }

        /// <summary>
        /// HTML popup type
        /// </summary>
        /// <value>HTML popup type</value>
        [DataMember(Name="htmlPopupType", EmitDefaultValue=false)]
        public string HtmlPopupType { get; set; }

        /// <summary>
        /// IsDataVersioned
        /// </summary>
        /// <value>IsDataVersioned</value>
        [DataMember(Name="isDataVersioned", EmitDefaultValue=false)]
        public bool? IsDataVersioned { get; set; }

        /// <summary>
        /// UseStandardizedQueries
        /// </summary>
        /// <value>UseStandardizedQueries</value>
        [DataMember(Name="useStandardizedQueries", EmitDefaultValue=false)]
        public bool? UseStandardizedQueries { get; set; }

        /// <summary>
        /// Gets or Sets EditFieldsInfo
        /// </summary>
        [DataMember(Name="editFieldsInfo", EmitDefaultValue=false)]
        public EditFieldsInfo EditFieldsInfo { get; set; }

        /// <summary>
        /// Gets or Sets OwnershipBasedAccessControlForFeatures
        /// </summary>
        [DataMember(Name="ownershipBasedAccessControlForFeatures", EmitDefaultValue=false)]
        public TypeOwnership OwnershipBasedAccessControlForFeatures { get; set; }

        /// <summary>
        /// Field values for all feature templates defined on the layer.
        /// </summary>
        /// <value>Field values for all feature templates defined on the layer.</value>
        [DataMember(Name="templates", EmitDefaultValue=false)]
        public List<FeatureTemplate> Templates { get; set; }

        /// <summary>
        /// Object identifier field defined on the layer.
        /// </summary>
        /// <value>Object identifier field defined on the layer.</value>
        [DataMember(Name="objectIdField", EmitDefaultValue=false)]
        public string ObjectIdField { get; set; }

        /// <summary>
        /// Global identifier field defined on the layer.
        /// </summary>
        /// <value>Global identifier field defined on the layer.</value>
        [DataMember(Name="globalIdField", EmitDefaultValue=false)]
        public string GlobalIdField { get; set; }

        /// <summary>
        /// Gets or Sets SyncCanReturnChanges
        /// </summary>
        [DataMember(Name="syncCanReturnChanges", EmitDefaultValue=false)]
        public bool? SyncCanReturnChanges { get; set; }

        /// <summary>
        /// Indicates if the layer supports rollback on failure, a true/false parameter used in POST and PUT operations.
        /// </summary>
        /// <value>Indicates if the layer supports rollback on failure, a true/false parameter used in POST and PUT operations.</value>
        [DataMember(Name="supportsRollbackOnFailureParameter", EmitDefaultValue=false)]
        public bool? SupportsRollbackOnFailureParameter { get; set; }

        /// <summary>
        /// EnableZDefaults
        /// </summary>
        /// <value>EnableZDefaults</value>
        [DataMember(Name="enableZDefaults", EmitDefaultValue=false)]
        public bool? EnableZDefaults { get; set; }

        /// <summary>
        /// AllowGeometryUpdates
        /// </summary>
        /// <value>AllowGeometryUpdates</value>
        [DataMember(Name="allowGeometryUpdates", EmitDefaultValue=false)]
        public bool? AllowGeometryUpdates { get; set; }

        /// <summary>
        /// HasStaticData
        /// </summary>
        /// <value>HasStaticData</value>
        [DataMember(Name="hasStaticData", EmitDefaultValue=false)]
        public bool? HasStaticData { get; set; }

        /// <summary>
        /// Gets or Sets SubtypeFieldName
        /// </summary>
        [DataMember(Name="subtypeFieldName", EmitDefaultValue=false)]
        public string SubtypeFieldName { get; set; }

        /// <summary>
        /// Gets or Sets SubtypeField
        /// </summary>
        [DataMember(Name="subtypeField", EmitDefaultValue=false)]
        public string SubtypeField { get; set; }

        /// <summary>
        /// Gets or Sets DefaultSubtypeCode
        /// </summary>
        [DataMember(Name="defaultSubtypeCode", EmitDefaultValue=false)]
        public int? DefaultSubtypeCode { get; set; }

        /// <summary>
        /// Gets or Sets Zdefault
        /// </summary>
        [DataMember(Name="zdefault", EmitDefaultValue=false)]
        public double? Zdefault { get; set; }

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
            // The text uses one "Name: value" line per member, in declaration order. A null member
            // or an empty nullable prints as an empty value after the colon. A list member prints
            // its type name from List.ToString, not its elements.
            var sb = new StringBuilder();
            sb.Append("class LayerFeatureserver {\n");
            sb.Append("  Fields: ").Append(Fields).Append("\n");
            sb.Append("  Relationships: ").Append(Relationships).Append("\n");
            sb.Append("  Types: ").Append(Types).Append("\n");
            sb.Append("  Subtypes: ").Append(Subtypes).Append("\n");
            sb.Append("  Indexes: ").Append(Indexes).Append("\n");
            sb.Append("  AdvancedQueryCapabilities: ").Append(AdvancedQueryCapabilities).Append("\n");
            sb.Append("  TimeInfo: ").Append(TimeInfo).Append("\n");
            sb.Append("  DateFieldsTimeReference: ").Append(DateFieldsTimeReference).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  HasAttachments: ").Append(HasAttachments).Append("\n");
            sb.Append("  DisplayField: ").Append(DisplayField).Append("\n");
            sb.Append("  MaxRecordCount: ").Append(MaxRecordCount).Append("\n");
            sb.Append("  SupportsStatistics: ").Append(SupportsStatistics).Append("\n");
            sb.Append("  SupportsAdvancedQueries: ").Append(SupportsAdvancedQueries).Append("\n");
            // Capabilities prints as its list type name, so the individual capability values do
            // not appear in this text.
            sb.Append("  Capabilities: ").Append(Capabilities).Append("\n");
            sb.Append("  SupportedQueryFormats: ").Append(SupportedQueryFormats).Append("\n");
            sb.Append("  TimeInterval: ").Append(TimeInterval).Append("\n");
            sb.Append("  TimeIntervalUnits: ").Append(TimeIntervalUnits).Append("\n");
            sb.Append("  TypeIdField: ").Append(TypeIdField).Append("\n");
            sb.Append("  Extent: ").Append(Extent).Append("\n");
            sb.Append("  DrawingInfo: ").Append(DrawingInfo).Append("\n");
            sb.Append("  CurrentVersion: ").Append(CurrentVersion).Append("\n");
            sb.Append("  DefaultVisibility: ").Append(DefaultVisibility).Append("\n");
            sb.Append("  GeometryType: ").Append(GeometryType).Append("\n");
            sb.Append("  HasZ: ").Append(HasZ).Append("\n");
            sb.Append("  HasM: ").Append(HasM).Append("\n");
            sb.Append("  CopyrightText: ").Append(CopyrightText).Append("\n");
            sb.Append("  MinScale: ").Append(MinScale).Append("\n");
            sb.Append("  MaxScale: ").Append(MaxScale).Append("\n");
            sb.Append("  EffectiveMinScale: ").Append(EffectiveMinScale).Append("\n");
            sb.Append("  EffectiveMaxScale: ").Append(EffectiveMaxScale).Append("\n");
            sb.Append("  HtmlPopupType: ").Append(HtmlPopupType).Append("\n");
            sb.Append("  IsDataVersioned: ").Append(IsDataVersioned).Append("\n");
            sb.Append("  UseStandardizedQueries: ").Append(UseStandardizedQueries).Append("\n");
            sb.Append("  EditFieldsInfo: ").Append(EditFieldsInfo).Append("\n");
            sb.Append("  OwnershipBasedAccessControlForFeatures: ").Append(OwnershipBasedAccessControlForFeatures).Append("\n");
            sb.Append("  Templates: ").Append(Templates).Append("\n");
            sb.Append("  ObjectIdField: ").Append(ObjectIdField).Append("\n");
            sb.Append("  GlobalIdField: ").Append(GlobalIdField).Append("\n");
            sb.Append("  SyncCanReturnChanges: ").Append(SyncCanReturnChanges).Append("\n");
            sb.Append("  SupportsRollbackOnFailureParameter: ").Append(SupportsRollbackOnFailureParameter).Append("\n");
            sb.Append("  EnableZDefaults: ").Append(EnableZDefaults).Append("\n");
            sb.Append("  AllowGeometryUpdates: ").Append(AllowGeometryUpdates).Append("\n");
            sb.Append("  HasStaticData: ").Append(HasStaticData).Append("\n");
            sb.Append("  SubtypeFieldName: ").Append(SubtypeFieldName).Append("\n");
            sb.Append("  SubtypeField: ").Append(SubtypeField).Append("\n");
            sb.Append("  DefaultSubtypeCode: ").Append(DefaultSubtypeCode).Append("\n");
            sb.Append("  Zdefault: ").Append(Zdefault).Append("\n");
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
            // Newtonsoft.Json honours the DataContract and DataMember attributes here, so the JSON
            // keys are the DataMember names. Because EmitDefaultValue is false on every member,
            // null members are left out of the output instead of being written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a LayerFeatureserver, including null, becomes null through
            // the "as" cast and so compares unequal.
            return this.Equals(obj as LayerFeatureserver);
        }

        /// <summary>
        /// Returns true if LayerFeatureserver instances are equal
        /// </summary>
        /// <param name="other">Instance of LayerFeatureserver to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(LayerFeatureserver other)
        {
            // A null argument is never equal to an existing instance.
            if (other == null)
                return false;

            // Each member counts as matching when both sides hold the same reference, which covers
            // both being null, or when this side is non-null and its Equals or SequenceEqual
            // agrees. If this side is null and the other is not, the member does not match. The
            // chain stops at the first member that differs.
            return 
                (
                    this.Fields == other.Fields ||
                    this.Fields != null && other.Fields != null &&
                    this.Fields.SequenceEqual(other.Fields)
                ) && 
                (
                    this.Relationships == other.Relationships ||
                    this.Relationships != null && other.Relationships != null &&
                    this.Relationships.SequenceEqual(other.Relationships)
                ) && 
                (
                    this.Types == other.Types ||
                    this.Types != null && other.Types != null &&
                    this.Types.SequenceEqual(other.Types)
                ) && 
                (
                    this.Subtypes == other.Subtypes ||
                    this.Subtypes != null && other.Subtypes != null &&
                    this.Subtypes.SequenceEqual(other.Subtypes)
                ) && 
                (
                    this.Indexes == other.Indexes ||
                    this.Indexes != null && other.Indexes != null &&
                    this.Indexes.SequenceEqual(other.Indexes)
                ) && 
                (
                    this.AdvancedQueryCapabilities == other.AdvancedQueryCapabilities ||
                    this.AdvancedQueryCapabilities != null &&
                    this.AdvancedQueryCapabilities.Equals(other.AdvancedQueryCapabilities)
                ) && 
                (
                    this.TimeInfo == other.TimeInfo ||
                    this.TimeInfo != null &&
                    this.TimeInfo.Equals(other.TimeInfo)
                ) && 
                (
                    this.DateFieldsTimeReference == other.DateFieldsTimeReference ||
                    this.DateFieldsTimeReference != null &&
                    this.DateFieldsTimeReference.Equals(other.DateFieldsTimeReference)
                ) && 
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
                    this.Type == other.Type ||
                    this.Type != null &&
                    this.Type.Equals(other.Type)
                ) && 
                (
                    this.Description == other.Description ||
                    this.Description != null &&
                    this.Description.Equals(other.Description)
                ) && 
                (
                    this.HasAttachments == other.HasAttachments ||
                    this.HasAttachments != null &&
                    this.HasAttachments.Equals(other.HasAttachments)
                ) && 
                (
                    this.DisplayField == other.DisplayField ||
                    this.DisplayField != null &&
                    this.DisplayField.Equals(other.DisplayField)
                ) && 
                (
                    this.MaxRecordCount == other.MaxRecordCount ||
                    this.MaxRecordCount != null &&
                    this.MaxRecordCount.Equals(other.MaxRecordCount)
                ) && 
                (
                    this.SupportsStatistics == other.SupportsStatistics ||
                    this.SupportsStatistics != null &&
                    this.SupportsStatistics.Equals(other.SupportsStatistics)
                ) && 
                (
                    this.SupportsAdvancedQueries == other.SupportsAdvancedQueries ||
                    this.SupportsAdvancedQueries != null &&
                    this.SupportsAdvancedQueries.Equals(other.SupportsAdvancedQueries)
                ) && 
                (
                    this.Capabilities == other.Capabilities ||
                    this.Capabilities != null && other.Capabilities != null &&
                    this.Capabilities.SequenceEqual(other.Capabilities)
                ) && 
                (
                    this.SupportedQueryFormats == other.SupportedQueryFormats ||
                    this.SupportedQueryFormats != null &&
                    this.SupportedQueryFormats.Equals(other.SupportedQueryFormats)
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
                    this.TypeIdField == other.TypeIdField ||
                    this.TypeIdField != null &&
                    this.TypeIdField.Equals(other.TypeIdField)
                ) && 
                (
                    this.Extent == other.Extent ||
                    this.Extent != null &&
                    this.Extent.Equals(other.Extent)
                ) && 
                (
                    this.DrawingInfo == other.DrawingInfo ||
                    this.DrawingInfo != null &&
                    this.DrawingInfo.Equals(other.DrawingInfo)
                ) && 
                (
                    this.CurrentVersion == other.CurrentVersion ||
                    this.CurrentVersion != null &&
                    this.CurrentVersion.Equals(other.CurrentVersion)
                ) && 
                (
                    this.DefaultVisibility == other.DefaultVisibility ||
                    this.DefaultVisibility != null &&
                    this.DefaultVisibility.Equals(other.DefaultVisibility)
                ) && 
                (
                    this.GeometryType == other.GeometryType ||
                    this.GeometryType != null &&
                    this.GeometryType.Equals(other.GeometryType)
                ) && 
                (
                    this.HasZ == other.HasZ ||
                    this.HasZ != null &&
                    this.HasZ.Equals(other.HasZ)
                ) && 
                (
                    this.HasM == other.HasM ||
                    this.HasM != null &&
                    this.HasM.Equals(other.HasM)
                ) && 
                (
                    this.CopyrightText == other.CopyrightText ||
                    this.CopyrightText != null &&
                    this.CopyrightText.Equals(other.CopyrightText)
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
                    this.EffectiveMinScale == other.EffectiveMinScale ||
                    this.EffectiveMinScale != null &&
                    this.EffectiveMinScale.Equals(other.EffectiveMinScale)
                ) && 
                (
                    this.EffectiveMaxScale == other.EffectiveMaxScale ||
                    this.EffectiveMaxScale != null &&
                    this.EffectiveMaxScale.Equals(other.EffectiveMaxScale)
                ) && 
                (
                    this.HtmlPopupType == other.HtmlPopupType ||
                    this.HtmlPopupType != null &&
                    this.HtmlPopupType.Equals(other.HtmlPopupType)
                ) && 
                (
                    this.IsDataVersioned == other.IsDataVersioned ||
                    this.IsDataVersioned != null &&
                    this.IsDataVersioned.Equals(other.IsDataVersioned)
                ) && 
                (
                    this.UseStandardizedQueries == other.UseStandardizedQueries ||
                    this.UseStandardizedQueries != null &&
                    this.UseStandardizedQueries.Equals(other.UseStandardizedQueries)
                ) && 
                (
                    this.EditFieldsInfo == other.EditFieldsInfo ||
                    this.EditFieldsInfo != null &&
                    this.EditFieldsInfo.Equals(other.EditFieldsInfo)
                ) && 
                (
                    this.OwnershipBasedAccessControlForFeatures == other.OwnershipBasedAccessControlForFeatures ||
                    this.OwnershipBasedAccessControlForFeatures != null &&
                    this.OwnershipBasedAccessControlForFeatures.Equals(other.OwnershipBasedAccessControlForFeatures)
                ) && 
                (
                    this.Templates == other.Templates ||
                    this.Templates != null && other.Templates != null &&
                    this.Templates.SequenceEqual(other.Templates)
                ) && 
                (
                    this.ObjectIdField == other.ObjectIdField ||
                    this.ObjectIdField != null &&
                    this.ObjectIdField.Equals(other.ObjectIdField)
                ) && 
                (
                    this.GlobalIdField == other.GlobalIdField ||
                    this.GlobalIdField != null &&
                    this.GlobalIdField.Equals(other.GlobalIdField)
                ) && 
                (
                    this.SyncCanReturnChanges == other.SyncCanReturnChanges ||
                    this.SyncCanReturnChanges != null &&
                    this.SyncCanReturnChanges.Equals(other.SyncCanReturnChanges)
                ) && 
                (
                    this.SupportsRollbackOnFailureParameter == other.SupportsRollbackOnFailureParameter ||
                    this.SupportsRollbackOnFailureParameter != null &&
                    this.SupportsRollbackOnFailureParameter.Equals(other.SupportsRollbackOnFailureParameter)
                ) && 
                (
                    this.EnableZDefaults == other.EnableZDefaults ||
                    this.EnableZDefaults != null &&
                    this.EnableZDefaults.Equals(other.EnableZDefaults)
                ) && 
                (
                    this.AllowGeometryUpdates == other.AllowGeometryUpdates ||
                    this.AllowGeometryUpdates != null &&
                    this.AllowGeometryUpdates.Equals(other.AllowGeometryUpdates)
                ) && 
                (
                    this.HasStaticData == other.HasStaticData ||
                    this.HasStaticData != null &&
                    this.HasStaticData.Equals(other.HasStaticData)
                ) && 
                (
                    this.SubtypeFieldName == other.SubtypeFieldName ||
                    this.SubtypeFieldName != null &&
                    this.SubtypeFieldName.Equals(other.SubtypeFieldName)
                ) && 
                (
                    this.SubtypeField == other.SubtypeField ||
                    this.SubtypeField != null &&
                    this.SubtypeField.Equals(other.SubtypeField)
                ) && 
                (
                    this.DefaultSubtypeCode == other.DefaultSubtypeCode ||
                    this.DefaultSubtypeCode != null &&
                    this.DefaultSubtypeCode.Equals(other.DefaultSubtypeCode)
                ) && 
                (
                    this.Zdefault == other.Zdefault ||
                    this.Zdefault != null &&
                    this.Zdefault.Equals(other.Zdefault)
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
            // The running hash is multiplied and added for each of roughly fifty members. The
            // unchecked block lets the int wrap around on overflow instead of throwing an
            // OverflowException when the project checks arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and each non-null member folds in as hash = hash * 59 +
                // memberHash. For example, an instance whose only set member is Id = 5 hashes to
                // 41 * 59 + 5 = 2424.
                int hash = 41;
                
                // Null members are skipped rather than folded in as zero. So an instance with
                // every member null hashes to the starting value 41.
                if (this.Fields != null)
                    hash = hash * 59 + this.Fields.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.Relationships != null)
                    hash = hash * 59 + this.Relationships.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.Types != null)
                    hash = hash * 59 + this.Types.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.Subtypes != null)
                    hash = hash * 59 + this.Subtypes.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.Indexes != null)
                    hash = hash * 59 + this.Indexes.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.AdvancedQueryCapabilities != null)
                    hash = hash * 59 + this.AdvancedQueryCapabilities.GetHashCode();
                if (this.TimeInfo != null)
                    hash = hash * 59 + this.TimeInfo.GetHashCode();
                if (this.DateFieldsTimeReference != null)
                    hash = hash * 59 + this.DateFieldsTimeReference.GetHashCode();
                if (this.Id != null)
                    hash = hash * 59 + this.Id.GetHashCode();
                if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                if (this.HasAttachments != null)
                    hash = hash * 59 + this.HasAttachments.GetHashCode();
                if (this.DisplayField != null)
                    hash = hash * 59 + this.DisplayField.GetHashCode();
                if (this.MaxRecordCount != null)
                    hash = hash * 59 + this.MaxRecordCount.GetHashCode();
                if (this.SupportsStatistics != null)
                    hash = hash * 59 + this.SupportsStatistics.GetHashCode();
                if (this.SupportsAdvancedQueries != null)
                    hash = hash * 59 + this.SupportsAdvancedQueries.GetHashCode();
                // The list members contribute List.GetHashCode, which comes from the list instance
                // rather than from its elements.
                if (this.Capabilities != null)
                    hash = hash * 59 + this.Capabilities.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.SupportedQueryFormats != null)
                    hash = hash * 59 + this.SupportedQueryFormats.GetHashCode();
                if (this.TimeInterval != null)
                    hash = hash * 59 + this.TimeInterval.GetHashCode();
                if (this.TimeIntervalUnits != null)
                    hash = hash * 59 + this.TimeIntervalUnits.GetHashCode();
                if (this.TypeIdField != null)
                    hash = hash * 59 + this.TypeIdField.GetHashCode();
                if (this.Extent != null)
                    hash = hash * 59 + this.Extent.GetHashCode();
                if (this.DrawingInfo != null)
                    hash = hash * 59 + this.DrawingInfo.GetHashCode();
                if (this.CurrentVersion != null)
                    hash = hash * 59 + this.CurrentVersion.GetHashCode();
                if (this.DefaultVisibility != null)
                    hash = hash * 59 + this.DefaultVisibility.GetHashCode();
                if (this.GeometryType != null)
                    hash = hash * 59 + this.GeometryType.GetHashCode();
                if (this.HasZ != null)
                    hash = hash * 59 + this.HasZ.GetHashCode();
                if (this.HasM != null)
                    hash = hash * 59 + this.HasM.GetHashCode();
                if (this.CopyrightText != null)
                    hash = hash * 59 + this.CopyrightText.GetHashCode();
                if (this.MinScale != null)
                    hash = hash * 59 + this.MinScale.GetHashCode();
                if (this.MaxScale != null)
                    hash = hash * 59 + this.MaxScale.GetHashCode();
                if (this.EffectiveMinScale != null)
                    hash = hash * 59 + this.EffectiveMinScale.GetHashCode();
                if (this.EffectiveMaxScale != null)
                    hash = hash * 59 + this.EffectiveMaxScale.GetHashCode();
                if (this.HtmlPopupType != null)
                    hash = hash * 59 + this.HtmlPopupType.GetHashCode();
                if (this.IsDataVersioned != null)
                    hash = hash * 59 + this.IsDataVersioned.GetHashCode();
                if (this.UseStandardizedQueries != null)
                    hash = hash * 59 + this.UseStandardizedQueries.GetHashCode();
                if (this.EditFieldsInfo != null)
                    hash = hash * 59 + this.EditFieldsInfo.GetHashCode();
                if (this.OwnershipBasedAccessControlForFeatures != null)
                    hash = hash * 59 + this.OwnershipBasedAccessControlForFeatures.GetHashCode();
                if (this.Templates != null)
                    hash = hash * 59 + this.Templates.Aggregate(17, (h, x) => h * 31 + (x == null ? 0 : x.GetHashCode()));
                if (this.ObjectIdField != null)
                    hash = hash * 59 + this.ObjectIdField.GetHashCode();
                if (this.GlobalIdField != null)
                    hash = hash * 59 + this.GlobalIdField.GetHashCode();
                if (this.SyncCanReturnChanges != null)
                    hash = hash * 59 + this.SyncCanReturnChanges.GetHashCode();
                if (this.SupportsRollbackOnFailureParameter != null)
                    hash = hash * 59 + this.SupportsRollbackOnFailureParameter.GetHashCode();
                if (this.EnableZDefaults != null)
                    hash = hash * 59 + this.EnableZDefaults.GetHashCode();
                if (this.AllowGeometryUpdates != null)
                    hash = hash * 59 + this.AllowGeometryUpdates.GetHashCode();
                if (this.HasStaticData != null)
                    hash = hash * 59 + this.HasStaticData.GetHashCode();
                if (this.SubtypeFieldName != null)
                    hash = hash * 59 + this.SubtypeFieldName.GetHashCode();
                if (this.SubtypeField != null)
                    hash = hash * 59 + this.SubtypeField.GetHashCode();
                if (this.DefaultSubtypeCode != null)
                    hash = hash * 59 + this.DefaultSubtypeCode.GetHashCode();
                if (this.Zdefault != null)
                    hash = hash * 59 + this.Zdefault.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                // Member order in this sequence affects the result, because each step multiplies
                // the hash built so far. Reordering these lines changes every stored hash value.
                return hash;
            }
        }

    }
}
