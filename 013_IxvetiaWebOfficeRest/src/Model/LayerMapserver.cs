using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// Модель \&quot;Layer\&quot; MapServer`а
    /// </summary>
    [DataContract]
    public partial class LayerMapserver :  IEquatable<LayerMapserver>
    {
        /// <summary>
        /// Gets or Sets Capabilities
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CapabilitiesEnum
        {
            /// <summary>
            /// Enum QUERYEnum for QUERY
            /// </summary>
            [EnumMember(Value = "QUERY")]
            QUERY = 0,

            /// <summary>
            /// Enum DATAEnum for DATA
            /// </summary>
            [EnumMember(Value = "DATA")]
            DATA = 1,

            /// <summary>
            /// Enum MAPEnum for MAP
            /// </summary>
            [EnumMember(Value = "MAP")]
            MAP = 2,

            /// <summary>
            /// Enum CREATEEnum for CREATE
            /// </summary>
            [EnumMember(Value = "CREATE")]
            CREATE = 3,

            /// <summary>
            /// Enum DELETEEnum for DELETE
            /// </summary>
            [EnumMember(Value = "DELETE")]
            DELETE = 4,

            /// <summary>
            /// Enum UPDATEEnum for UPDATE
            /// </summary>
            [EnumMember(Value = "UPDATE")]
            UPDATE = 5,

            /// <summary>
            /// Enum UPLOADS__Enum for UPLOADS__
            /// </summary>
            [EnumMember(Value = "UPLOADS__")]
            UPLOADS = 6,

            /// <summary>
            /// Enum EDITINGEnum for EDITING
            /// </summary>
            [EnumMember(Value = "EDITING")]
            EDITING = 7,

            /// <summary>
            /// Enum IMAGEEnum for IMAGE
            /// </summary>
            [EnumMember(Value = "IMAGE")]
            IMAGE = 8,

            /// <summary>
            /// Enum METADATAEnum for METADATA
            /// </summary>
            [EnumMember(Value = "METADATA")]
            METADATA = 9,

            /// <summary>
            /// Enum PIXELSEnum for PIXELS
            /// </summary>
            [EnumMember(Value = "PIXELS")]
            PIXELS = 10,

            /// <summary>
            /// Enum CATALOGEnum for CATALOG
            /// </summary>
            [EnumMember(Value = "CATALOG")]
            CATALOG = 11,

            /// <summary>
            /// Enum DOWNLOADEnum for DOWNLOAD
            /// </summary>
            [EnumMember(Value = "DOWNLOAD")]
            DOWNLOAD = 12,

            /// <summary>
            /// Enum MENSURATIONEnum for MENSURATION
            /// </summary>
            [EnumMember(Value = "MENSURATION")]
            MENSURATION = 13,

            /// <summary>
            /// Enum EDITEnum for EDIT
            /// </summary>
            [EnumMember(Value = "EDIT")]
            EDIT = 14,

            /// <summary>
            /// Enum TILESONLYEnum for TILES_ONLY
            /// </summary>
            [EnumMember(Value = "TILES_ONLY")]
            TILESONLY = 15,

            /// <summary>
            /// Enum TILESONLYTILEMAPEnum for TILES_ONLY___TILEMAP
            /// </summary>
            [EnumMember(Value = "TILES_ONLY___TILEMAP")]
            TILESONLYTILEMAP = 16
        }

        /// <summary>
        /// Gets or Sets Capabilities
        /// </summary>
        [DataMember(Name="capabilities", EmitDefaultValue=false)]
        public List<CapabilitiesEnum> Capabilities { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerMapserver" /> class.
        /// </summary>
        /// <param name="Fields">Набор полей соответствующего объекта\&quot;Layer\&quot; MapServer`а (required).</param>
        /// <param name="Relationships">Набор отношений объекта с другими объектами, в соответствии с которым устанавливаются соответствия между атрибутами объекта и других объектов, создается доступ к соответствующим объектам из записей атрибутивной таблицы Арр и их пространственных представлений и т.д.. Структура будет описана позднее. (required).</param>
        /// <param name="Types">Типы объекта, доступные для приложения, так как каждый тип может иметь различные свойства. Структура будет описана позднее. (required).</param>
        /// <param name="Subtypes">Subtypes.</param>
        /// <param name="Indexes">Indexes.</param>
        /// <param name="AdvancedQueryCapabilities">Advanced Query Capabilities.</param>
        /// <param name="TimeInfo">Time Info.</param>
        /// <param name="DateFieldsTimeReference">Date Fields Time Reference.</param>
        /// <param name="Id">Проиндексированный целочисленный идентификатор Layer`а MapServer`а, используемый самим MapServer`ом для идентификации данного объекта (required).</param>
        /// <param name="Name">Внутреннее имя объекта в котором какие символы запрещено использовать? (required).</param>
        /// <param name="Type">Этот параметр всегда будет иметь значение \&quot;Feature Layer\&quot; (required) (default to &quot;Feature Layer&quot;).</param>
        /// <param name="Description">Описание объекта..</param>
        /// <param name="HasAttachments">Определяет наличие вложений об объекте..</param>
        /// <param name="DisplayField">DisplayField.</param>
        /// <param name="MaxRecordCount">Максимально возможное число фич/записей, которые могут быть возвращены одним запросом к Layer`у.</param>
        /// <param name="SupportsStatistics">Определяет, поддерживает ли Layer операции статистического анализа данных его атрибутов (например, запрос типа \&quot;Минимум, Максимум, Сумма\&quot;, Count_Distinct, Сгруппировать по и т.д.).</param>
        /// <param name="SupportsAdvancedQueries">Определяет, поддерживает ли Layer расширенные запросы к значениям атрибутов (счетчик выборки, фразы ORDER BY, и т.д.).</param>
        /// <param name="Capabilities">Указывает, какие типы запросов поддерживает данный Layer (required).</param>
        /// <param name="SupportedQueryFormats">Список форматов возврата результата запроса, которые поддерживает Layer  (required).</param>
        /// <param name="TimeInterval">Продолжительность временного периода, определяющего размер блоков времени, используемых в запросах к данным Layer`а..</param>
        /// <param name="TimeIntervalUnits">TimeIntervalUnits.</param>
        /// <param name="TypeIdField">Имя атрибутивного поля, содержащего какие-либо значения  Type ID.</param>
        /// <param name="Extent">Extent.</param>
        /// <param name="DrawingInfo">Drawing Info.</param>
        /// <param name="CurrentVersion">Текущая версия MapServer`а (required).</param>
        /// <param name="DefaultVisibility">Определяет, должен ли объект по умолчанию выводится в WebOffice при включении его чек-бокса в ТОС (required).</param>
        /// <param name="GeometryType">GeometryType.</param>
        /// <param name="HasZ">Указывает есть ли Z-координата (по умолчанию нет).</param>
        /// <param name="HasM">Указывает есть ли M-координата (по умолчанию нет).</param>
        /// <param name="CopyrightText">CopyrightText.</param>
        /// <param name="MinScale">Минимальный масштаб (по умолчанию - неограничен)..</param>
        /// <param name="MaxScale">Максимальный масштаб (по умолчанию - неограничен)..</param>
        /// <param name="EffectiveMinScale">EffectiveMinScale.</param>
        /// <param name="EffectiveMaxScale">EffectiveMaxScale.</param>
        /// <param name="HtmlPopupType">HtmlPopupType.</param>
        /// <param name="IsDataVersioned">Определяет, содержит ли Layer (отдельные пространственные записи или как-то иначе связанные с ним данные) пользовательские версии (данных).</param>
        /// <param name="UseStandardizedQueries">Определяет, необходимо ли использовать Standardized Queries при запросах к данному Layer`у..</param>
        /// <param name="ParentLayer">Parent Layer.</param>
        /// <param name="SubLayers">Sub Layers.</param>
        /// <param name="OwnershipBasedAccessControlForFeatures">Ownership Based Access Control For Features.</param>
        /// <param name="SourceSpatialReference">Source Spatial Reference.</param>
        /// <param name="GeometryField">Geometry Field.</param>
        /// <param name="DefinitionExpression">Описывает указанный пользователем RDBMS query expression, применяемый для минимизации запрашиваемого Layer`ом набора данных..</param>
        /// <param name="CanModifyLayer">Определяет, можно ли вносить какие-либо изменения в Layer..</param>
        /// <param name="HasLabels">Определяет наличие у Layer`а каких-либо надписей..</param>
        /// <param name="CanScaleSymbols">Определяет, можно ли маштабировать символы Layer`а в зависимости от текущего маштаба WebOffice (например, символ автомобиля будет уменьшаться при уменьшении маштаба карты и увеличиваться при увеличении маштаба карты).</param>
        /// <param name="HasLiveData">Определяет, считаются ли данные в Layer`е \&quot;живыми\&quot;.</param>
        /// <param name="SupportsDatumTransformation">Определяет, принимает ли Layer  datumTransformations, которые определяют какой трансформации использовать при проекциях между текущим и запрошенным отображающим выводом..</param>
        /// <param name="SubtypeFieldName">Имя пространственного атрибута (поля), содержащего определение Subtype-значения  любой записи Layer`а.</param>
        /// <param name="SubtypeField">SubtypeField.</param>
        /// <param name="DefaultSubtypeCode">DefaultSubtypeCode.</param>
        /// <param name="SupportsCoordinatesQuantization">SupportsCoordinatesQuantization.</param>
        /// <param name="SynType">SynType.</param>
        public LayerMapserver(List<Field> Fields = null, List<TypeRelationship> Relationships = null, List<TypeType> Types = null, List<TypeSubtype> Subtypes = null, List<TypeIndex> Indexes = null, TypeAdvancedQueryCapabilities AdvancedQueryCapabilities = null, TypeTimeInfo TimeInfo = null, TypeTimeReference DateFieldsTimeReference = null, int? Id = null, string Name = null, string Type = null, string Description = null, bool? HasAttachments = null, string DisplayField = null, int? MaxRecordCount = null, bool? SupportsStatistics = null, bool? SupportsAdvancedQueries = null, List<CapabilitiesEnum> Capabilities = null, string SupportedQueryFormats = null, string TimeInterval = null, int? TimeIntervalUnits = null, string TypeIdField = null, TypeEnvelope Extent = null, TypeDrawingInfo DrawingInfo = null, string CurrentVersion = null, bool? DefaultVisibility = null, string GeometryType = null, bool? HasZ = null, bool? HasM = null, string CopyrightText = null, double? MinScale = null, double? MaxScale = null, double? EffectiveMinScale = null, double? EffectiveMaxScale = null, string HtmlPopupType = null, bool? IsDataVersioned = null, bool? UseStandardizedQueries = null, TypeTableInfo ParentLayer = null, List<TypeTableInfo> SubLayers = null, TypeOwnership OwnershipBasedAccessControlForFeatures = null, TypeSpatialReference SourceSpatialReference = null, Field GeometryField = null, string DefinitionExpression = null, bool? CanModifyLayer = null, bool? HasLabels = null, bool? CanScaleSymbols = null, bool? HasLiveData = null, bool? SupportsDatumTransformation = null, string SubtypeFieldName = null, string SubtypeField = null, int? DefaultSubtypeCode = null, bool? SupportsCoordinatesQuantization = null, string SynType = null)
        {
            // Every argument is stored exactly as given, with no validation and no defaults.
            // Parameters marked required in the docs may still be null here, and the list
            // arguments are kept as passed rather than copied.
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
            // Capabilities is a list of the nested enum. On JSON output each item is written as
            // its EnumMember text, not its number, so UPLOADS becomes "UPLOADS__" and
            // TILESONLYTILEMAP becomes "TILES_ONLY___TILEMAP".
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
            this.ParentLayer = ParentLayer;
            this.SubLayers = SubLayers;
            this.OwnershipBasedAccessControlForFeatures = OwnershipBasedAccessControlForFeatures;
            this.SourceSpatialReference = SourceSpatialReference;
            this.GeometryField = GeometryField;
            this.DefinitionExpression = DefinitionExpression;
            this.CanModifyLayer = CanModifyLayer;
            this.HasLabels = HasLabels;
            this.CanScaleSymbols = CanScaleSymbols;
            this.HasLiveData = HasLiveData;
            this.SupportsDatumTransformation = SupportsDatumTransformation;
            this.SubtypeFieldName = SubtypeFieldName;
            this.SubtypeField = SubtypeField;
            this.DefaultSubtypeCode = DefaultSubtypeCode;
            this.SupportsCoordinatesQuantization = SupportsCoordinatesQuantization;
            this.SynType = SynType;
        }
        
        /// <summary>
        /// Набор полей соответствующего объекта\&quot;Layer\&quot; MapServer`а
        /// </summary>
        /// <value>Набор полей соответствующего объекта\&quot;Layer\&quot; MapServer`а</value>
        [DataMember(Name="fields", EmitDefaultValue=false)]
        public List<Field> Fields { get; set; }
        /// <summary>
        /// Набор отношений объекта с другими объектами, в соответствии с которым устанавливаются соответствия между атрибутами объекта и других объектов, создается доступ к соответствующим объектам из записей атрибутивной таблицы Арр и их пространственных представлений и т.д.. Структура будет описана позднее.
        /// </summary>
        /// <value>Набор отношений объекта с другими объектами, в соответствии с которым устанавливаются соответствия между атрибутами объекта и других объектов, создается доступ к соответствующим объектам из записей атрибутивной таблицы Арр и их пространственных представлений и т.д.. Структура будет описана позднее.</value>
        [DataMember(Name="relationships", EmitDefaultValue=false)]
        public List<TypeRelationship> Relationships { get; set; }
        /// <summary>
        /// Типы объекта, доступные для приложения, так как каждый тип может иметь различные свойства. Структура будет описана позднее.
        /// </summary>
        /// <value>Типы объекта, доступные для приложения, так как каждый тип может иметь различные свойства. Структура будет описана позднее.</value>
        [DataMember(Name="types", EmitDefaultValue=false)]
        public List<TypeType> Types { get; set; }
        /// <summary>
        /// Gets or Sets Subtypes
        /// </summary>
        [DataMember(Name="subtypes", EmitDefaultValue=false)]
        public List<TypeSubtype> Subtypes { get; set; }
        /// <summary>
        /// Gets or Sets Indexes
        /// </summary>
        [DataMember(Name="indexes", EmitDefaultValue=false)]
        public List<TypeIndex> Indexes { get; set; }
        /// <summary>
        /// Gets or Sets AdvancedQueryCapabilities
        /// </summary>
        [DataMember(Name="advancedQueryCapabilities", EmitDefaultValue=false)]
        public TypeAdvancedQueryCapabilities AdvancedQueryCapabilities { get; set; }
        /// <summary>
        /// Gets or Sets TimeInfo
        /// </summary>
        [DataMember(Name="timeInfo", EmitDefaultValue=false)]
        public TypeTimeInfo TimeInfo { get; set; }
        /// <summary>
        /// Gets or Sets DateFieldsTimeReference
        /// </summary>
        [DataMember(Name="dateFieldsTimeReference", EmitDefaultValue=false)]
        public TypeTimeReference DateFieldsTimeReference { get; set; }
        /// <summary>
        /// Проиндексированный целочисленный идентификатор Layer`а MapServer`а, используемый самим MapServer`ом для идентификации данного объекта
        /// </summary>
        /// <value>Проиндексированный целочисленный идентификатор Layer`а MapServer`а, используемый самим MapServer`ом для идентификации данного объекта</value>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public int? Id { get; set; }
        /// <summary>
        /// Внутреннее имя объекта в котором какие символы запрещено использовать?
        /// </summary>
        /// <value>Внутреннее имя объекта в котором какие символы запрещено использовать?</value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
        /// <summary>
        /// Этот параметр всегда будет иметь значение \&quot;Feature Layer\&quot; (required) (default to &quot;Feature Layer&quot;)
        /// </summary>
        /// <value>Этот параметр всегда будет иметь значение \&quot;Feature Layer\&quot; (required) (default to &quot;Feature Layer&quot;)</value>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }
        /// <summary>
        /// Описание объекта.
        /// </summary>
        /// <value>Описание объекта.</value>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }
        /// <summary>
        /// Определяет наличие вложений об объекте.
        /// </summary>
        /// <value>Определяет наличие вложений об объекте.</value>
        [DataMember(Name="hasAttachments", EmitDefaultValue=false)]
        public bool? HasAttachments { get; set; }
        /// <summary>
        /// Gets or Sets DisplayField
        /// </summary>
        [DataMember(Name="displayField", EmitDefaultValue=false)]
        public string DisplayField { get; set; }
        /// <summary>
        /// Максимально возможное число фич/записей, которые могут быть возвращены одним запросом к Layer`у
        /// </summary>
        /// <value>Максимально возможное число фич/записей, которые могут быть возвращены одним запросом к Layer`у</value>
        [DataMember(Name="maxRecordCount", EmitDefaultValue=false)]
        public int? MaxRecordCount { get; set; }
        /// <summary>
        /// Определяет, поддерживает ли Layer операции статистического анализа данных его атрибутов (например, запрос типа \&quot;Минимум, Максимум, Сумма\&quot;, Count_Distinct, Сгруппировать по и т.д.)
        /// </summary>
        /// <value>Определяет, поддерживает ли Layer операции статистического анализа данных его атрибутов (например, запрос типа \&quot;Минимум, Максимум, Сумма\&quot;, Count_Distinct, Сгруппировать по и т.д.)</value>
        [DataMember(Name="supportsStatistics", EmitDefaultValue=false)]
        public bool? SupportsStatistics { get; set; }
        /// <summary>
        /// Определяет, поддерживает ли Layer расширенные запросы к значениям атрибутов (счетчик выборки, фразы ORDER BY, и т.д.)
        /// </summary>
        /// <value>Определяет, поддерживает ли Layer расширенные запросы к значениям атрибутов (счетчик выборки, фразы ORDER BY, и т.д.)</value>
        [DataMember(Name="supportsAdvancedQueries", EmitDefaultValue=false)]
        public bool? SupportsAdvancedQueries { get; set; }
        /// <summary>
        /// Список форматов возврата результата запроса, которые поддерживает Layer  (required)
        /// </summary>
        /// <value>Список форматов возврата результата запроса, которые поддерживает Layer  (required)</value>
        [DataMember(Name="supportedQueryFormats", EmitDefaultValue=false)]
        public string SupportedQueryFormats { get; set; }
        /// <summary>
        /// Продолжительность временного периода, определяющего размер блоков времени, используемых в запросах к данным Layer`а.
        /// </summary>
        /// <value>Продолжительность временного периода, определяющего размер блоков времени, используемых в запросах к данным Layer`а.</value>
        [DataMember(Name="timeInterval", EmitDefaultValue=false)]
        public string TimeInterval { get; set; }
        /// <summary>
        /// Gets or Sets TimeIntervalUnits
        /// </summary>
        [DataMember(Name="timeIntervalUnits", EmitDefaultValue=false)]
        public int? TimeIntervalUnits { get; set; }
        /// <summary>
        /// Имя атрибутивного поля, содержащего какие-либо значения  Type ID
        /// </summary>
        /// <value>Имя атрибутивного поля, содержащего какие-либо значения  Type ID</value>
        [DataMember(Name="typeIdField", EmitDefaultValue=false)]
        public string TypeIdField { get; set; }
        /// <summary>
        /// Gets or Sets Extent
        /// </summary>
        [DataMember(Name="extent", EmitDefaultValue=false)]
        public TypeEnvelope Extent { get; set; }
        /// <summary>
        /// Gets or Sets DrawingInfo
        /// </summary>
        [DataMember(Name="drawingInfo", EmitDefaultValue=false)]
        public TypeDrawingInfo DrawingInfo { get; set; }
        /// <summary>
        /// Текущая версия MapServer`а (required)
        /// </summary>
        /// <value>Текущая версия MapServer`а (required)</value>
        [DataMember(Name="currentVersion", EmitDefaultValue=false)]
        public string CurrentVersion { get; set; }
        /// <summary>
        /// Определяет, должен ли объект по умолчанию выводится в WebOffice при включении его чек-бокса в ТОС (required)
        /// </summary>
        /// <value>Определяет, должен ли объект по умолчанию выводится в WebOffice при включении его чек-бокса в ТОС (required)</value>
        [DataMember(Name="defaultVisibility", EmitDefaultValue=false)]
        public bool? DefaultVisibility { get; set; }
        /// <summary>
        /// Gets or Sets GeometryType
        /// </summary>
        [DataMember(Name="geometryType", EmitDefaultValue=false)]
        public string GeometryType { get; set; }
        /// <summary>
        /// Указывает есть ли Z-координата (по умолчанию нет)
        /// </summary>
        /// <value>Указывает есть ли Z-координата (по умолчанию нет)</value>
        [DataMember(Name="hasZ", EmitDefaultValue=false)]
        public bool? HasZ { get; set; }
        /// <summary>
        /// Указывает есть ли M-координата (по умолчанию нет)
        /// </summary>
        /// <value>Указывает есть ли M-координата (по умолчанию нет)</value>
        [DataMember(Name="hasM", EmitDefaultValue=false)]
        public bool? HasM { get; set; }
        /// <summary>
        /// Gets or Sets CopyrightText
        /// </summary>
        [DataMember(Name="copyrightText", EmitDefaultValue=false)]
        public string CopyrightText { get; set; }
        /// <summary>
        /// Минимальный масштаб (по умолчанию - неограничен).
        /// </summary>
        /// <value>Минимальный масштаб (по умолчанию - неограничен).</value>
        [DataMember(Name="minScale", EmitDefaultValue=false)]
        public double? MinScale { get; set; }
        /// <summary>
        /// Максимальный масштаб (по умолчанию - неограничен).
        /// </summary>
        /// <value>Максимальный масштаб (по умолчанию - неограничен).</value>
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
        /// Gets or Sets HtmlPopupType
        /// </summary>
        [DataMember(Name="htmlPopupType", EmitDefaultValue=false)]
        public string HtmlPopupType { get; set; }
        /// <summary>
        /// Определяет, содержит ли Layer (отдельные пространственные записи или как-то иначе связанные с ним данные) пользовательские версии (данных).
        /// </summary>
        /// <value>Определяет, содержит ли Layer (отдельные пространственные записи или как-то иначе связанные с ним данные) пользовательские версии (данных).</value>
        [DataMember(Name="isDataVersioned", EmitDefaultValue=false)]
        public bool? IsDataVersioned { get; set; }
        /// <summary>
        /// Определяет, необходимо ли использовать Standardized Queries при запросах к данному Layer`у.
        /// </summary>
        /// <value>Определяет, необходимо ли использовать Standardized Queries при запросах к данному Layer`у.</value>
        [DataMember(Name="useStandardizedQueries", EmitDefaultValue=false)]
        public bool? UseStandardizedQueries { get; set; }
        /// <summary>
        /// Gets or Sets ParentLayer
        /// </summary>
        [DataMember(Name="parentLayer", EmitDefaultValue=false)]
        public TypeTableInfo ParentLayer { get; set; }
        /// <summary>
        /// Gets or Sets SubLayers
        /// </summary>
        [DataMember(Name="subLayers", EmitDefaultValue=false)]
        public List<TypeTableInfo> SubLayers { get; set; }
        /// <summary>
        /// Gets or Sets OwnershipBasedAccessControlForFeatures
        /// </summary>
        [DataMember(Name="ownershipBasedAccessControlForFeatures", EmitDefaultValue=false)]
        public TypeOwnership OwnershipBasedAccessControlForFeatures { get; set; }
        /// <summary>
        /// Gets or Sets SourceSpatialReference
        /// </summary>
        [DataMember(Name="sourceSpatialReference", EmitDefaultValue=false)]
        public TypeSpatialReference SourceSpatialReference { get; set; }
        /// <summary>
        /// Gets or Sets GeometryField
        /// </summary>
        [DataMember(Name="geometryField", EmitDefaultValue=false)]
        public Field GeometryField { get; set; }
        /// <summary>
        /// Описывает указанный пользователем RDBMS query expression, применяемый для минимизации запрашиваемого Layer`ом набора данных.
        /// </summary>
        /// <value>Описывает указанный пользователем RDBMS query expression, применяемый для минимизации запрашиваемого Layer`ом набора данных.</value>
        [DataMember(Name="definitionExpression", EmitDefaultValue=false)]
        public string DefinitionExpression { get; set; }
        /// <summary>
        /// Определяет, можно ли вносить какие-либо изменения в Layer.
        /// </summary>
        /// <value>Определяет, можно ли вносить какие-либо изменения в Layer.</value>
        [DataMember(Name="canModifyLayer", EmitDefaultValue=false)]
        public bool? CanModifyLayer { get; set; }
        /// <summary>
        /// Определяет наличие у Layer`а каких-либо надписей.
        /// </summary>
        /// <value>Определяет наличие у Layer`а каких-либо надписей.</value>
        [DataMember(Name="hasLabels", EmitDefaultValue=false)]
        public bool? HasLabels { get; set; }
        /// <summary>
        /// Определяет, можно ли маштабировать символы Layer`а в зависимости от текущего маштаба WebOffice (например, символ автомобиля будет уменьшаться при уменьшении маштаба карты и увеличиваться при увеличении маштаба карты)
        /// </summary>
        /// <value>Определяет, можно ли маштабировать символы Layer`а в зависимости от текущего маштаба WebOffice (например, символ автомобиля будет уменьшаться при уменьшении маштаба карты и увеличиваться при увеличении маштаба карты)</value>
        [DataMember(Name="canScaleSymbols", EmitDefaultValue=false)]
        public bool? CanScaleSymbols { get; set; }
        /// <summary>
        /// Определяет, считаются ли данные в Layer`е \&quot;живыми\&quot;.
        /// </summary>
        /// <value>Определяет, считаются ли данные в Layer`е \&quot;живыми\&quot;.</value>
        [DataMember(Name="hasLiveData", EmitDefaultValue=false)]
        public bool? HasLiveData { get; set; }
        /// <summary>
        /// Определяет, принимает ли Layer  datumTransformations, которые определяют какой трансформации использовать при проекциях между текущим и запрошенным отображающим выводом.
        /// </summary>
        /// <value>Определяет, принимает ли Layer  datumTransformations, которые определяют какой трансформации использовать при проекциях между текущим и запрошенным отображающим выводом.</value>
        [DataMember(Name="supportsDatumTransformation", EmitDefaultValue=false)]
        public bool? SupportsDatumTransformation { get; set; }
        /// <summary>
        /// Имя пространственного атрибута (поля), содержащего определение Subtype-значения  любой записи Layer`а
        /// </summary>
        /// <value>Имя пространственного атрибута (поля), содержащего определение Subtype-значения  любой записи Layer`а</value>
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
        /// Gets or Sets SupportsCoordinatesQuantization
        /// </summary>
        [DataMember(Name="supportsCoordinatesQuantization", EmitDefaultValue=false)]
        public bool? SupportsCoordinatesQuantization { get; set; }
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
            // This builds a multi-line debug text with one "Name: value" line per property, in
            // declaration order, closed by "}".
            var sb = new StringBuilder();
            sb.Append("class LayerMapserver {\n");
            // Appending a null member writes nothing after the label. A list member writes its
            // type name, not its elements.
            sb.Append("  Fields: ").Append(Fields).Append("\n");
            sb.Append("  Relationships: ").Append(Relationships).Append("\n");
            sb.Append("  Types: ").Append(Types).Append("\n");
            sb.Append("  Subtypes: ").Append(Subtypes).Append("\n");
            sb.Append("  Indexes: ").Append(Indexes).Append("\n");
            sb.Append("  AdvancedQueryCapabilities: ").Append(AdvancedQueryCapabilities).Append("\n");
            sb.Append("  TimeInfo: ").Append(TimeInfo).Append("\n");
            sb.Append("  DateFieldsTimeReference: ").Append(DateFieldsTimeReference).Append("\n");
            // Nullable values are appended through their boxed ToString, so a bool shows as "True"
            // or "False" and an unset value shows as empty.
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  HasAttachments: ").Append(HasAttachments).Append("\n");
            sb.Append("  DisplayField: ").Append(DisplayField).Append("\n");
            sb.Append("  MaxRecordCount: ").Append(MaxRecordCount).Append("\n");
            sb.Append("  SupportsStatistics: ").Append(SupportsStatistics).Append("\n");
            sb.Append("  SupportsAdvancedQueries: ").Append(SupportsAdvancedQueries).Append("\n");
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
            // Scale doubles are formatted with the current culture, so the decimal separator in
            // this text can differ between machines.
            sb.Append("  MinScale: ").Append(MinScale).Append("\n");
            sb.Append("  MaxScale: ").Append(MaxScale).Append("\n");
            sb.Append("  EffectiveMinScale: ").Append(EffectiveMinScale).Append("\n");
            sb.Append("  EffectiveMaxScale: ").Append(EffectiveMaxScale).Append("\n");
            sb.Append("  HtmlPopupType: ").Append(HtmlPopupType).Append("\n");
            sb.Append("  IsDataVersioned: ").Append(IsDataVersioned).Append("\n");
            sb.Append("  UseStandardizedQueries: ").Append(UseStandardizedQueries).Append("\n");
            sb.Append("  ParentLayer: ").Append(ParentLayer).Append("\n");
            sb.Append("  SubLayers: ").Append(SubLayers).Append("\n");
            sb.Append("  OwnershipBasedAccessControlForFeatures: ").Append(OwnershipBasedAccessControlForFeatures).Append("\n");
            sb.Append("  SourceSpatialReference: ").Append(SourceSpatialReference).Append("\n");
            sb.Append("  GeometryField: ").Append(GeometryField).Append("\n");
            sb.Append("  DefinitionExpression: ").Append(DefinitionExpression).Append("\n");
            sb.Append("  CanModifyLayer: ").Append(CanModifyLayer).Append("\n");
            sb.Append("  HasLabels: ").Append(HasLabels).Append("\n");
            sb.Append("  CanScaleSymbols: ").Append(CanScaleSymbols).Append("\n");
            sb.Append("  HasLiveData: ").Append(HasLiveData).Append("\n");
            sb.Append("  SupportsDatumTransformation: ").Append(SupportsDatumTransformation).Append("\n");
            sb.Append("  SubtypeFieldName: ").Append(SubtypeFieldName).Append("\n");
            sb.Append("  SubtypeField: ").Append(SubtypeField).Append("\n");
            sb.Append("  DefaultSubtypeCode: ").Append(DefaultSubtypeCode).Append("\n");
            sb.Append("  SupportsCoordinatesQuantization: ").Append(SupportsCoordinatesQuantization).Append("\n");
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
            // Newtonsoft reads the DataContract and DataMember attributes, so JSON names come from
            // DataMember.Name (for example SynType is written as "syn_Type"). Because
            // EmitDefaultValue is false, every null member is left out of the output instead of
            // being written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not a LayerMapserver, including null, becomes null through the
            // "as" cast and then compares unequal in the typed overload.
            return this.Equals(obj as LayerMapserver);
        }

        /// <summary>
        /// Returns true if LayerMapserver instances are equal
        /// </summary>
        /// <param name="other">Instance of LayerMapserver to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(LayerMapserver other)
        {
            // A null argument is never equal to an existing instance.
            if (other == null)
                return false;

            // Each member passes when both values are the same reference or both are null, or when
            // this side is non-null and equal to the other. Lists are compared item by item with
            // SequenceEqual, so order and duplicates matter: [QUERY, MAP] does not equal [MAP,
            // QUERY]. Strings compare ordinally and case-sensitively. Nested model objects use
            // their own Equals. Nullable doubles go through Equals as well as ==, so two NaN
            // scales count as equal even though == is false for them.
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
                    this.ParentLayer == other.ParentLayer ||
                    this.ParentLayer != null &&
                    this.ParentLayer.Equals(other.ParentLayer)
                ) && 
                (
                    this.SubLayers == other.SubLayers ||
                    this.SubLayers != null && other.SubLayers != null &&
                    this.SubLayers.SequenceEqual(other.SubLayers)
                ) && 
                (
                    this.OwnershipBasedAccessControlForFeatures == other.OwnershipBasedAccessControlForFeatures ||
                    this.OwnershipBasedAccessControlForFeatures != null &&
                    this.OwnershipBasedAccessControlForFeatures.Equals(other.OwnershipBasedAccessControlForFeatures)
                ) && 
                (
                    this.SourceSpatialReference == other.SourceSpatialReference ||
                    this.SourceSpatialReference != null &&
                    this.SourceSpatialReference.Equals(other.SourceSpatialReference)
                ) && 
                (
                    this.GeometryField == other.GeometryField ||
                    this.GeometryField != null &&
                    this.GeometryField.Equals(other.GeometryField)
                ) && 
                (
                    this.DefinitionExpression == other.DefinitionExpression ||
                    this.DefinitionExpression != null &&
                    this.DefinitionExpression.Equals(other.DefinitionExpression)
                ) && 
                (
                    this.CanModifyLayer == other.CanModifyLayer ||
                    this.CanModifyLayer != null &&
                    this.CanModifyLayer.Equals(other.CanModifyLayer)
                ) && 
                (
                    this.HasLabels == other.HasLabels ||
                    this.HasLabels != null &&
                    this.HasLabels.Equals(other.HasLabels)
                ) && 
                (
                    this.CanScaleSymbols == other.CanScaleSymbols ||
                    this.CanScaleSymbols != null &&
                    this.CanScaleSymbols.Equals(other.CanScaleSymbols)
                ) && 
                (
                    this.HasLiveData == other.HasLiveData ||
                    this.HasLiveData != null &&
                    this.HasLiveData.Equals(other.HasLiveData)
                ) && 
                (
                    this.SupportsDatumTransformation == other.SupportsDatumTransformation ||
                    this.SupportsDatumTransformation != null &&
                    this.SupportsDatumTransformation.Equals(other.SupportsDatumTransformation)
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
                    this.SupportsCoordinatesQuantization == other.SupportsCoordinatesQuantization ||
                    this.SupportsCoordinatesQuantization != null &&
                    this.SupportsCoordinatesQuantization.Equals(other.SupportsCoordinatesQuantization)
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
            // The multiply-and-add is expected to overflow on many members. The unchecked block
            // makes it wrap around silently instead of throwing.
            unchecked // Overflow is fine, just wrap
            {
                // The hash starts at 41, and each non-null member folds in as hash * 59 +
                // memberHash, in declaration order. If only Id = 7 is set, the result is 41 * 59 +
                // 7 = 2426.
                int hash = 41;
                // Null members are skipped rather than contributing a zero. As a result, two
                // instances that differ only in which members are null can still produce the same
                // hash.
                if (this.Fields != null)
                    hash = hash * 59 + ListHash(this.Fields);
                if (this.Relationships != null)
                    hash = hash * 59 + ListHash(this.Relationships);
                if (this.Types != null)
                    hash = hash * 59 + ListHash(this.Types);
                if (this.Subtypes != null)
                    hash = hash * 59 + ListHash(this.Subtypes);
                if (this.Indexes != null)
                    hash = hash * 59 + ListHash(this.Indexes);
                if (this.AdvancedQueryCapabilities != null)
                    hash = hash * 59 + this.AdvancedQueryCapabilities.GetHashCode();
                if (this.TimeInfo != null)
                    hash = hash * 59 + this.TimeInfo.GetHashCode();
                if (this.DateFieldsTimeReference != null)
                    hash = hash * 59 + this.DateFieldsTimeReference.GetHashCode();
                // A nullable int hashes to its underlying value, so Id contributes the number
                // itself.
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
                // List members contribute a hash built from their elements in order, so two lists
                // with equal contents give the same hash.
                if (this.Capabilities != null)
                    hash = hash * 59 + ListHash(this.Capabilities);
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
                if (this.ParentLayer != null)
                    hash = hash * 59 + this.ParentLayer.GetHashCode();
                if (this.SubLayers != null)
                    hash = hash * 59 + ListHash(this.SubLayers);
                if (this.OwnershipBasedAccessControlForFeatures != null)
                    hash = hash * 59 + this.OwnershipBasedAccessControlForFeatures.GetHashCode();
                if (this.SourceSpatialReference != null)
                    hash = hash * 59 + this.SourceSpatialReference.GetHashCode();
                if (this.GeometryField != null)
                    hash = hash * 59 + this.GeometryField.GetHashCode();
                if (this.DefinitionExpression != null)
                    hash = hash * 59 + this.DefinitionExpression.GetHashCode();
                if (this.CanModifyLayer != null)
                    hash = hash * 59 + this.CanModifyLayer.GetHashCode();
                if (this.HasLabels != null)
                    hash = hash * 59 + this.HasLabels.GetHashCode();
                if (this.CanScaleSymbols != null)
                    hash = hash * 59 + this.CanScaleSymbols.GetHashCode();
                if (this.HasLiveData != null)
                    hash = hash * 59 + this.HasLiveData.GetHashCode();
                if (this.SupportsDatumTransformation != null)
                    hash = hash * 59 + this.SupportsDatumTransformation.GetHashCode();
                if (this.SubtypeFieldName != null)
                    hash = hash * 59 + this.SubtypeFieldName.GetHashCode();
                if (this.SubtypeField != null)
                    hash = hash * 59 + this.SubtypeField.GetHashCode();
                if (this.DefaultSubtypeCode != null)
                    hash = hash * 59 + this.DefaultSubtypeCode.GetHashCode();
                if (this.SupportsCoordinatesQuantization != null)
                    hash = hash * 59 + this.SupportsCoordinatesQuantization.GetHashCode();
                if (this.SynType != null)
                    hash = hash * 59 + this.SynType.GetHashCode();
                // Adding, removing or reordering members changes every hash value. Any hash kept
                // from an earlier build will no longer match.
                return hash;
            }
        }

        private static int ListHash<T>(List<T> list)
        {
            unchecked
            {
                int h = 41;
                foreach (var item in list)
                    h = h * 59 + (item == null ? 0 : item.GetHashCode());
                return h;
            }
        }
    }

}
