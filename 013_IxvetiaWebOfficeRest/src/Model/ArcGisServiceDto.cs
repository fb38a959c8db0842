using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixvetia.WebOffice.Rest.Model
{
    /// <summary>
    /// Describes one published map or feature service. [DataContract] makes serialization opt-in:
    /// only members marked [DataMember] are written or read, under the Name given there. The nested
    /// enums carry StringEnumConverter, so on the wire each value is its EnumMember string, such as
    /// "ESRI_METERS" for METERS, not the member name or its number. Those strings must match the
    /// server letter for letter, including underscores that the member names drop. Reading a string
    /// that no EnumMember lists fails in the converter instead of falling back to a default. Every
    /// member is optional and may be null. When a member is added, the constructor, ToString,
    /// Equals and GetHashCode each need a matching entry.
    /// </summary>
    [DataContract]
    public class ArcGisServiceDto : IEquatable<ArcGisServiceDto>
    { 
         

        /// <summary>
        /// Gets or Sets LengthUnit
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LengthUnitEnum
        {
            /// <summary>
            /// Enum UNKNOWNUNITS for ESRI_UNKNOWN_UNITS
            /// </summary>
            [EnumMember(Value = "ESRI_UNKNOWN_UNITS")]
            EsriUnknownUnits = 0,
            /// <summary>
            /// Enum INCHES for ESRI_INCHES
            /// </summary>
            [EnumMember(Value = "ESRI_INCHES")]
            EsriInches = 1,
            /// <summary>
            /// Enum POINTS for ESRI_POINTS
            /// </summary>
            [EnumMember(Value = "ESRI_POINTS")]
            EsriPoints = 2,
            /// <summary>
            /// Enum FEET for ESRI_FEET
            /// </summary>
            [EnumMember(Value = "ESRI_FEET")]
            EsriFeet = 3,
            /// <summary>
            /// Enum YARDS for ESRI_YARDS
            /// </summary>
            [EnumMember(Value = "ESRI_YARDS")]
            EsriYards = 4,
            /// <summary>
            /// Enum MILES for ESRI_MILES
            /// </summary>
            [EnumMember(Value = "ESRI_MILES")]
            EsriMiles = 5,
            /// <summary>
            /// Enum NAUTICALMILES for ESRI_NAUTICAL_MILES
            /// </summary>
            [EnumMember(Value = "ESRI_NAUTICAL_MILES")]
            EsriNauticalMiles = 6,
            /// <summary>
            /// Enum MILLIMETERS for ESRI_MILLIMETERS
            /// </summary>
            [EnumMember(Value = "ESRI_MILLIMETERS")]
            EsriMillimeters = 7,
            /// <summary>
            /// Enum CENTIMETERS for ESRI_CENTIMETERS
            /// </summary>
            [EnumMember(Value = "ESRI_CENTIMETERS")]
            EsriCentimeters = 8,
            /// <summary>
            /// Enum METERS for ESRI_METERS
            /// </summary>
            [EnumMember(Value = "ESRI_METERS")]
            EsriMeters = 9,
            /// <summary>
            /// Enum KILOMETERS for ESRI_KILOMETERS
            /// </summary>
            [EnumMember(Value = "ESRI_KILOMETERS")]
            EsriKilometers = 10,
            /// <summary>
            /// Enum DECIMALDEGREES for ESRI_DECIMAL_DEGREES
            /// </summary>
            [EnumMember(Value = "ESRI_DECIMAL_DEGREES")]
            EsriDecimalDegrees = 11,
            /// <summary>
            /// Enum DECIMETERS for ESRI_DECIMETERS
            /// </summary>
            [EnumMember(Value = "ESRI_DECIMETERS")]
            EsriDecimeters = 12,
            /// <summary>
            /// Enum UNITSLAST for ESRI_UNITS_LAST
            /// </summary>
            [EnumMember(Value = "ESRI_UNITS_LAST")]
            EsriUnitsLast = 13        
        }
        /// <summary>
        /// Gets or Sets LengthUnit
        /// </summary>
        [DataMember(Name="lengthUnit", EmitDefaultValue=false)]
        public LengthUnitEnum? LengthUnit { get; set; }
        /// <summary>
        /// Gets or Sets SupportedExportFormats
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum SupportedExportFormatsEnum
        {
            /// <summary>
            /// Enum PNG for PNG
            /// </summary>
            [EnumMember(Value = "PNG")]
            PNG = 0,
            /// <summary>
            /// Enum PNG32 for PNG32
            /// </summary>
            [EnumMember(Value = "PNG32")]
            PNG32 = 1,
            /// <summary>
            /// Enum PNG24 for PNG24
            /// </summary>
            [EnumMember(Value = "PNG24")]
            PNG24 = 2,
            /// <summary>
            /// Enum PNG8 for PNG8
            /// </summary>
            [EnumMember(Value = "PNG8")]
            PNG8 = 3,
            /// <summary>
            /// Enum JPG for JPG
            /// </summary>
            [EnumMember(Value = "JPG")]
            JPG = 4,
            /// <summary>
            /// Enum JPEG for JPEG
            /// </summary>
            [EnumMember(Value = "JPEG")]
            JPEG = 5,
            /// <summary>
            /// Enum GIF for GIF
            /// </summary>
            [EnumMember(Value = "GIF")]
            GIF = 6,
            /// <summary>
            /// Enum TIF for TIF
            /// </summary>
            [EnumMember(Value = "TIF")]
            TIF = 7,
            /// <summary>
            /// Enum TIFF for TIFF
            /// </summary>
            [EnumMember(Value = "TIFF")]
            TIFF = 8,
            /// <summary>
            /// Enum BMP for BMP
            /// </summary>
            [EnumMember(Value = "BMP")]
            BMP = 9,
            /// <summary>
            /// Enum JPGPNG for JPGPNG
            /// </summary>
            [EnumMember(Value = "JPGPNG")]
            JPGPNG = 10,
            /// <summary>
            /// Enum DATAONLY for DATA_ONLY
            /// </summary>
            [EnumMember(Value = "DATA_ONLY")]
            DATAONLY = 11,
            /// <summary>
            /// Enum PBF for PBF
            /// </summary>
            [EnumMember(Value = "PBF")]
            PBF = 12        
        }
        /// <summary>
        /// Gets or Sets SupportedExportFormats
        /// </summary>
        [DataMember(Name="supportedExportFormats", EmitDefaultValue=false)]
        public List<SupportedExportFormatsEnum> SupportedExportFormats { get; set; }
        /// <summary>
        /// Gets or Sets SupportedCapabilities
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum SupportedCapabilitiesEnum
        {
            /// <summary>
            /// Enum QUERY for QUERY
            /// </summary>
            [EnumMember(Value = "QUERY")]
            QUERY = 0,
            /// <summary>
            /// Enum DATA for DATA
            /// </summary>
            [EnumMember(Value = "DATA")]
            DATA = 1,
            /// <summary>
            /// Enum MAP for MAP
            /// </summary>
            [EnumMember(Value = "MAP")]
            MAP = 2,
            /// <summary>
            /// Enum CREATE for CREATE
            /// </summary>
            [EnumMember(Value = "CREATE")]
            CREATE = 3,
            /// <summary>
            /// Enum DELETE for DELETE
            /// </summary>
            [EnumMember(Value = "DELETE")]
            DELETE = 4,
            /// <summary>
            /// Enum UPDATE for UPDATE
            /// </summary>
            [EnumMember(Value = "UPDATE")]
            UPDATE = 5,
            /// <summary>
            /// Enum UPLOADS for UPLOADS__
            /// </summary>
            [EnumMember(Value = "UPLOADS__")]
            UPLOADS = 6,
            /// <summary>
            /// Enum EDITING for EDITING
            /// </summary>
            [EnumMember(Value = "EDITING")]
            EDITING = 7,
            /// <summary>
            /// Enum IMAGE for IMAGE
            /// </summary>
            [EnumMember(Value = "IMAGE")]
            IMAGE = 8,
            /// <summary>
            /// Enum METADATA for METADATA
            /// </summary>
            [EnumMember(Value = "METADATA")]
            METADATA = 9,
            /// <summary>
            /// Enum PIXELS for PIXELS
            /// </summary>
            [EnumMember(Value = "PIXELS")]
            PIXELS = 10,
            /// <summary>
            /// Enum CATALOG for CATALOG
            /// </summary>
            [EnumMember(Value = "CATALOG")]
            CATALOG = 11,
            /// <summary>
            /// Enum DOWNLOAD for DOWNLOAD
            /// </summary>
            [EnumMember(Value = "DOWNLOAD")]
            DOWNLOAD = 12,
            /// <summary>
            /// Enum MENSURATION for MENSURATION
            /// </summary>
            [EnumMember(Value = "MENSURATION")]
            MENSURATION = 13,
            /// <summary>
            /// Enum EDIT for EDIT
            /// </summary>
            [EnumMember(Value = "EDIT")]
            EDIT = 14,
            /// <summary>
            /// Enum TILESONLY for TILES_ONLY
            /// </summary>
            [EnumMember(Value = "TILES_ONLY")]
            TILESONLY = 15,
            /// <summary>
            /// Enum TILESONLYTILEMAP for TILES_ONLY___TILEMAP
            /// </summary>
            [EnumMember(Value = "TILES_ONLY___TILEMAP")]
            TILESONLYTILEMAP = 16        
        }
        /// <summary>
        /// Gets or Sets SupportedCapabilities
        /// </summary>
        [DataMember(Name="supportedCapabilities", EmitDefaultValue=false)]
        public List<SupportedCapabilitiesEnum> SupportedCapabilities { get; set; }
        /// <summary>
        /// Gets or Sets PublicationType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PublicationTypeEnum
        {
            /// <summary>
            /// Enum UNKNOWN for UNKNOWN
            /// </summary>
            [EnumMember(Value = "UNKNOWN")]
            UNKNOWN = 0,
            /// <summary>
            /// Enum MXD for MXD
            /// </summary>
            [EnumMember(Value = "MXD")]
            MXD = 1,
            /// <summary>
            /// Enum CIM for CIM
            /// </summary>
            [EnumMember(Value = "CIM")]
            CIM = 2        
        }
        /// <summary>
        /// Gets or Sets PublicationType
        /// </summary>
        [DataMember(Name="publicationType", EmitDefaultValue=false)]
        public PublicationTypeEnum? PublicationType { get; set; }



        /// <summary>
        /// Initializes a new instance of the <see cref="ArcGisServiceDto" /> class.
        /// </summary>
        /// <param name="Error">Error.</param>
        /// <param name="Warnings">Warnings.</param>
        /// <param name="Type">Type.</param>
        /// <param name="Name">Name.</param>
        /// <param name="InitialExtent">InitialExtent.</param>
        /// <param name="FullExtent">FullExtent.</param>
        /// <param name="LengthUnit">LengthUnit.</param>
        /// <param name="HasSingleFusedMapCache">HasSingleFusedMapCache.</param>
        /// <param name="TileInfo">TileInfo.</param>
        /// <param name="JsonTileServers">JsonTileServers.</param>
        /// <param name="MaxImageWidth">MaxImageWidth.</param>
        /// <param name="MaxImageHeight">MaxImageHeight.</param>
        /// <param name="Version">Version.</param>
        /// <param name="SupportsDynamicLayers">SupportsDynamicLayers.</param>
        /// <param name="SupportedExportFormats">SupportedExportFormats.</param>
        /// <param name="SupportedCapabilities">SupportedCapabilities.</param>
        /// <param name="SupportedExtensions">SupportedExtensions.</param>
        /// <param name="MaxRecordCount">MaxRecordCount.</param>
        /// <param name="ScaleRange">ScaleRange.</param>
        /// <param name="SpatialReference">SpatialReference.</param>
        /// <param name="PublicationType">PublicationType.</param>
        /// <param name="Layers">Layers.</param>
        /// <param name="Tables">Tables.</param>
        /// <param name="ServiceDescription">ServiceDescription.</param>
        /// <param name="Description">Description.</param>
        /// <param name="Tasks">Tasks.</param>
        /// <param name="FeatureLayers">FeatureLayers.</param>
        public ArcGisServiceDto(ErrorDto Error = default(ErrorDto), List<WarningDto> Warnings = default(List<WarningDto>), string Type = default(string), string Name = default(string), TypeEnvelope InitialExtent = default(TypeEnvelope), TypeEnvelope FullExtent = default(TypeEnvelope), LengthUnitEnum? LengthUnit = default(LengthUnitEnum?), bool? HasSingleFusedMapCache = default(bool?), TypeTileInfo TileInfo = default(TypeTileInfo), List<string> JsonTileServers = default(List<string>), int? MaxImageWidth = default(int?), int? MaxImageHeight = default(int?), string Version = default(string), bool? SupportsDynamicLayers = default(bool?), List<SupportedExportFormatsEnum> SupportedExportFormats = default(List<SupportedExportFormatsEnum>), List<SupportedCapabilitiesEnum> SupportedCapabilities = default(List<SupportedCapabilitiesEnum>), List<string> SupportedExtensions = default(List<string>), int? MaxRecordCount = default(int?), ScaleRangeDouble ScaleRange = default(ScaleRangeDouble), TypeSpatialReference SpatialReference = default(TypeSpatialReference), PublicationTypeEnum? PublicationType = default(PublicationTypeEnum?), List<LayerMapserver> Layers = default(List<LayerMapserver>), List<Table> Tables = default(List<Table>), string ServiceDescription = default(string), string Description = default(string), List<string> Tasks = default(List<string>), List<LayerFeatureserver> FeatureLayers = default(List<LayerFeatureserver>))
        {
            // The parameters share the property names, so the this. prefix is what makes these
            // assignments reach the properties. Without it, each line would assign a parameter to
            // itself. An omitted argument leaves its property null. No value is checked, and lists
            // are stored as the given references, so a caller that later changes its list changes
            // this object too.
            this.Error = Error;
            this.Warnings = Warnings;
            this.Type = Type;
            this.Name = Name;
            this.InitialExtent = InitialExtent;
            this.FullExtent = FullExtent;
            // LengthUnit and PublicationType are nullable, so null means the value was not given.
            // This is distinct from UNKNOWNUNITS or UNKNOWN, which are explicit values with number
            // 0 and are still written to JSON.
            this.LengthUnit = LengthUnit;
            this.HasSingleFusedMapCache = HasSingleFusedMapCache;
            this.TileInfo = TileInfo;
            this.JsonTileServers = JsonTileServers;
            this.MaxImageWidth = MaxImageWidth;
            this.MaxImageHeight = MaxImageHeight;
            this.Version = Version;
            this.SupportsDynamicLayers = SupportsDynamicLayers;
            this.SupportedExportFormats = SupportedExportFormats;
            this.SupportedCapabilities = SupportedCapabilities;
            this.SupportedExtensions = SupportedExtensions;
            this.MaxRecordCount = MaxRecordCount;
            this.ScaleRange = ScaleRange;
            this.SpatialReference = SpatialReference;
            this.PublicationType = PublicationType;
            this.Layers = Layers;
            this.Tables = Tables;
            this.ServiceDescription = ServiceDescription;
            this.Description = Description;
            this.Tasks = Tasks;
            this.FeatureLayers = FeatureLayers;
        }
        
        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="error", EmitDefaultValue=false)]
        public ErrorDto Error { get; set; }

        /// <summary>
        /// Gets or Sets Warnings
        /// </summary>
        [DataMember(Name="warnings", EmitDefaultValue=false)]
        public List<WarningDto> Warnings { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets InitialExtent
        /// </summary>
        [DataMember(Name="initialExtent", EmitDefaultValue=false)]
        public TypeEnvelope InitialExtent { get; set; }

        /// <summary>
        /// Gets or Sets FullExtent
        /// </summary>
        [DataMember(Name="fullExtent", EmitDefaultValue=false)]
        public TypeEnvelope FullExtent { get; set; }

        /// <summary>
        /// Gets or Sets HasSingleFusedMapCache
        /// </summary>
        [DataMember(Name="hasSingleFusedMapCache", EmitDefaultValue=false)]
        public bool? HasSingleFusedMapCache { get; set; }

        /// <summary>
        /// Gets or Sets TileInfo
        /// </summary>
        [DataMember(Name="tileInfo", EmitDefaultValue=false)]
        public TypeTileInfo TileInfo { get; set; }

        /// <summary>
        /// Gets or Sets JsonTileServers
        /// </summary>
        [DataMember(Name="jsonTileServers", EmitDefaultValue=false)]
        public List<string> JsonTileServers { get; set; }

        /// <summary>
        /// Gets or Sets MaxImageWidth
        /// </summary>
        [DataMember(Name="maxImageWidth", EmitDefaultValue=false)]
        public int? MaxImageWidth { get; set; }

        /// <summary>
        /// Gets or Sets MaxImageHeight
        /// </summary>
        [DataMember(Name="maxImageHeight", EmitDefaultValue=false)]
        public int? MaxImageHeight { get; set; }

        /// <summary>
        /// Gets or Sets Version
        /// </summary>
        [DataMember(Name="version", EmitDefaultValue=false)]
        public string Version { get; set; }

        /// <summary>
        /// Gets or Sets SupportsDynamicLayers
        /// </summary>
        [DataMember(Name="supportsDynamicLayers", EmitDefaultValue=false)]
        public bool? SupportsDynamicLayers { get; set; }

        /// <summary>
        /// Gets or Sets SupportedExtensions
        /// </summary>
        [DataMember(Name="supportedExtensions", EmitDefaultValue=false)]
        public List<string> SupportedExtensions { get; set; }

        /// <summary>
        /// Gets or Sets MaxRecordCount
        /// </summary>
        [DataMember(Name="maxRecordCount", EmitDefaultValue=false)]
        public int? MaxRecordCount { get; set; }

        /// <summary>
        /// Gets or Sets ScaleRange
        /// </summary>
        [DataMember(Name="scaleRange", EmitDefaultValue=false)]
        public ScaleRangeDouble ScaleRange { get; set; }

        /// <summary>
        /// Gets or Sets SpatialReference
        /// </summary>
        [DataMember(Name="spatialReference", EmitDefaultValue=false)]
        public TypeSpatialReference SpatialReference { get; set; }

        /// <summary>
        /// Gets or Sets Layers
        /// </summary>
        [DataMember(Name="layers", EmitDefaultValue=false)]
        public List<LayerMapserver> Layers { get; set; }

        /// <summary>
        /// Gets or Sets Tables
        /// </summary>
        [DataMember(Name="tables", EmitDefaultValue=false)]
        public List<Table> Tables { get; set; }

        /// <summary>
        /// Gets or Sets ServiceDescription
        /// </summary>
        [DataMember(Name="serviceDescription", EmitDefaultValue=false)]
        public string ServiceDescription { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets Tasks
        /// </summary>
        [DataMember(Name="tasks", EmitDefaultValue=false)]
        public List<string> Tasks { get; set; }

        /// <summary>
        /// Gets or Sets FeatureLayers
        /// </summary>
        [DataMember(Name="featureLayers", EmitDefaultValue=false)]
        public List<LayerFeatureserver> FeatureLayers { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This is debug text, not the JSON form. Each member gets one line in constructor
            // order, and a null member prints as an empty value, e.g. "  Name: " followed by a
            // newline.
            var sb = new StringBuilder();
            sb.Append("class ArcGisServiceDto {\n");
            sb.Append("  Error: ").Append(Error).Append("\n");
            // Appending a List writes the list's type name, not its items, so list members show no
            // contents in this text.
            sb.Append("  Warnings: ").Append(Warnings).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  InitialExtent: ").Append(InitialExtent).Append("\n");
            sb.Append("  FullExtent: ").Append(FullExtent).Append("\n");
            // A nullable enum prints its member name, e.g. METERS, not the wire string
            // ESRI_METERS. bool? prints True or False.
            sb.Append("  LengthUnit: ").Append(LengthUnit).Append("\n");
            sb.Append("  HasSingleFusedMapCache: ").Append(HasSingleFusedMapCache).Append("\n");
            sb.Append("  TileInfo: ").Append(TileInfo).Append("\n");
            sb.Append("  JsonTileServers: ").Append(JsonTileServers).Append("\n");
            sb.Append("  MaxImageWidth: ").Append(MaxImageWidth).Append("\n");
            sb.Append("  MaxImageHeight: ").Append(MaxImageHeight).Append("\n");
            sb.Append("  Version: ").Append(Version).Append("\n");
            sb.Append("  SupportsDynamicLayers: ").Append(SupportsDynamicLayers).Append("\n");
            sb.Append("  SupportedExportFormats: ").Append(SupportedExportFormats).Append("\n");
            sb.Append("  SupportedCapabilities: ").Append(SupportedCapabilities).Append("\n");
            sb.Append("  SupportedExtensions: ").Append(SupportedExtensions).Append("\n");
            sb.Append("  MaxRecordCount: ").Append(MaxRecordCount).Append("\n");
            sb.Append("  ScaleRange: ").Append(ScaleRange).Append("\n");
            sb.Append("  SpatialReference: ").Append(SpatialReference).Append("\n");
            sb.Append("  PublicationType: ").Append(PublicationType).Append("\n");
            sb.Append("  Layers: ").Append(Layers).Append("\n");
            sb.Append("  Tables: ").Append(Tables).Append("\n");
            sb.Append("  ServiceDescription: ").Append(ServiceDescription).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Tasks: ").Append(Tasks).Append("\n");
            sb.Append("  FeatureLayers: ").Append(FeatureLayers).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft honours the DataContract attributes here: only [DataMember] properties
            // are written, under names such as "maxImageWidth". EmitDefaultValue=false leaves out
            // a member equal to its type's default. Every member is a reference or nullable type,
            // so that default is null, and false, 0 and UNKNOWNUNITS are still written. Enum
            // values appear as their EnumMember strings, also inside lists.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // An obj that is null or of another type becomes null through as, and so compares
            // unequal.
            return this.Equals(obj as ArcGisServiceDto);
        }

        /// <summary>
        /// Returns true if ArcGisServiceDto instances are equal
        /// </summary>
        /// <param name="other">Instance of ArcGisServiceDto to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ArcGisServiceDto other)
        {
            // No == operator is declared on this class, so this is a reference check for null. A
            // null argument is never equal.
            if (other == null)
                return false;

            // Each member counts as equal when both sides are the same reference or both null (the
            // == test), or when this side is non-null and Equals or SequenceEqual agrees. Nullable
            // value members compare by value through the lifted ==. Strings compare ordinally, so
            // case matters. Lists compare item by item, in order, with the default comparer: [PNG,
            // JPG] does not equal [JPG, PNG], and duplicates count. The chain stops at the first
            // member that differs.
            return 
                (
                    this.Error == other.Error ||
                    this.Error != null &&
                    this.Error.Equals(other.Error)
                ) && 
                (
                    this.Warnings == other.Warnings ||
                    this.Warnings != null &&
                    other.Warnings != null &&
                    this.Warnings.SequenceEqual(other.Warnings)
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
                    this.InitialExtent == other.InitialExtent ||
                    this.InitialExtent != null &&
                    this.InitialExtent.Equals(other.InitialExtent)
                ) && 
                (
                    this.FullExtent == other.FullExtent ||
                    this.FullExtent != null &&
                    this.FullExtent.Equals(other.FullExtent)
                ) && 
                (
                    this.LengthUnit == other.LengthUnit ||
                    this.LengthUnit != null &&
                    this.LengthUnit.Equals(other.LengthUnit)
                ) && 
                (
                    this.HasSingleFusedMapCache == other.HasSingleFusedMapCache ||
                    this.HasSingleFusedMapCache != null &&
                    this.HasSingleFusedMapCache.Equals(other.HasSingleFusedMapCache)
                ) && 
                (
                    this.TileInfo == other.TileInfo ||
                    this.TileInfo != null &&
                    this.TileInfo.Equals(other.TileInfo)
                ) && 
                (
                    this.JsonTileServers == other.JsonTileServers ||
                    this.JsonTileServers != null &&
                    other.JsonTileServers != null &&
                    this.JsonTileServers.SequenceEqual(other.JsonTileServers)
                ) && 
                (
                    this.MaxImageWidth == other.MaxImageWidth ||
                    this.MaxImageWidth != null &&
                    this.MaxImageWidth.Equals(other.MaxImageWidth)
                ) && 
                (
                    this.MaxImageHeight == other.MaxImageHeight ||
                    this.MaxImageHeight != null &&
                    this.MaxImageHeight.Equals(other.MaxImageHeight)
                ) && 
                (
                    this.Version == other.Version ||
                    this.Version != null &&
                    this.Version.Equals(other.Version)
                ) && 
                (
                    this.SupportsDynamicLayers == other.SupportsDynamicLayers ||
                    this.SupportsDynamicLayers != null &&
                    this.SupportsDynamicLayers.Equals(other.SupportsDynamicLayers)
                ) && 
                (
                    this.SupportedExportFormats == other.SupportedExportFormats ||
                    this.SupportedExportFormats != null &&
                    other.SupportedExportFormats != null &&
                    this.SupportedExportFormats.SequenceEqual(other.SupportedExportFormats)
                ) && 
                (
                    this.SupportedCapabilities == other.SupportedCapabilities ||
                    this.SupportedCapabilities != null &&
                    other.SupportedCapabilities != null &&
                    this.SupportedCapabilities.SequenceEqual(other.SupportedCapabilities)
                ) && 
                (
                    this.SupportedExtensions == other.SupportedExtensions ||
                    this.SupportedExtensions != null &&
                    other.SupportedExtensions != null &&
                    this.SupportedExtensions.SequenceEqual(other.SupportedExtensions)
                ) && 
                (
                    this.MaxRecordCount == other.MaxRecordCount ||
                    this.MaxRecordCount != null &&
                    this.MaxRecordCount.Equals(other.MaxRecordCount)
                ) && 
                (
                    this.ScaleRange == other.ScaleRange ||
                    this.ScaleRange != null &&
                    this.ScaleRange.Equals(other.ScaleRange)
                ) && 
                (
                    this.SpatialReference == other.SpatialReference ||
                    this.SpatialReference != null &&
                    this.SpatialReference.Equals(other.SpatialReference)
                ) && 
                (
                    this.PublicationType == other.PublicationType ||
                    this.PublicationType != null &&
                    this.PublicationType.Equals(other.PublicationType)
                ) && 
                (
                    this.Layers == other.Layers ||
                    this.Layers != null &&
                    other.Layers != null &&
                    this.Layers.SequenceEqual(other.Layers)
                ) && 
                (
                    this.Tables == other.Tables ||
                    this.Tables != null &&
                    other.Tables != null &&
                    this.Tables.SequenceEqual(other.Tables)
                ) && 
                (
                    this.ServiceDescription == other.ServiceDescription ||
                    this.ServiceDescription != null &&
                    this.ServiceDescription.Equals(other.ServiceDescription)
                ) && 
                (
                    this.Description == other.Description ||
                    this.Description != null &&
                    this.Description.Equals(other.Description)
                ) && 
                (
                    this.Tasks == other.Tasks ||
                    this.Tasks != null &&
                    other.Tasks != null &&
                    this.Tasks.SequenceEqual(other.Tasks)
                ) && 
                (
                    this.FeatureLayers == other.FeatureLayers ||
                    this.FeatureLayers != null &&
                    other.FeatureLayers != null &&
                    this.FeatureLayers.SequenceEqual(other.FeatureLayers)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked keeps the multiplications wrapping even when the project is built with
            // overflow checking. Without it, an overflow there would throw OverflowException
            // instead of returning a hash.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41; each non-null member then does hash*59 plus its own hash, in
                // this order. A null member is skipped entirely rather than folded in as zero,
                // e.g. with only Name set the result is 41*59 + Name hash = 2419 + Name hash.
                // Reordering these steps changes every hash value.
                int hash = 41;
                    // The setters are public and the hash follows the current member values. An
                    // instance changed while it is a Dictionary key or in a HashSet can therefore
                    // no longer be found there.
                    if (this.Error != null)
                    hash = hash * 59 + this.Error.GetHashCode();
                    if (this.Warnings != null)
                    hash = hash * 59 + SequenceHash(this.Warnings);
                    if (this.Type != null)
                    hash = hash * 59 + this.Type.GetHashCode();
                    // An object with only Type = "a" and one with only Name = "a" give the same
                    // hash, because skipped nulls leave no trace. Equals still tells them apart.
                    if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                    if (this.InitialExtent != null)
                    hash = hash * 59 + this.InitialExtent.GetHashCode();
                    if (this.FullExtent != null)
                    hash = hash * 59 + this.FullExtent.GetHashCode();
                    if (this.LengthUnit != null)
                    hash = hash * 59 + this.LengthUnit.GetHashCode();
                    // A bool contributes 1 for true and 0 for false. False is not null, so it
                    // still multiplies the running hash by 59. That keeps false and unset apart.
                    if (this.HasSingleFusedMapCache != null)
                    hash = hash * 59 + this.HasSingleFusedMapCache.GetHashCode();
                    if (this.TileInfo != null)
                    hash = hash * 59 + this.TileInfo.GetHashCode();
                    if (this.JsonTileServers != null)
                    hash = hash * 59 + SequenceHash(this.JsonTileServers);
                    // An int contributes its own value, e.g. a width of 800 gives previous*59 +
                    // 800.
                    if (this.MaxImageWidth != null)
                    hash = hash * 59 + this.MaxImageWidth.GetHashCode();
                    if (this.MaxImageHeight != null)
                    hash = hash * 59 + this.MaxImageHeight.GetHashCode();
                    if (this.Version != null)
                    hash = hash * 59 + this.Version.GetHashCode();
                    if (this.SupportsDynamicLayers != null)
                    hash = hash * 59 + this.SupportsDynamicLayers.GetHashCode();
                    if (this.SupportedExportFormats != null)
                    hash = hash * 59 + SequenceHash(this.SupportedExportFormats);
                    if (this.SupportedCapabilities != null)
                    hash = hash * 59 + SequenceHash(this.SupportedCapabilities);
                    if (this.SupportedExtensions != null)
                    hash = hash * 59 + SequenceHash(this.SupportedExtensions);
                    if (this.MaxRecordCount != null)
                    hash = hash * 59 + this.MaxRecordCount.GetHashCode();
                    if (this.ScaleRange != null)
                    hash = hash * 59 + this.ScaleRange.GetHashCode();
                    if (this.SpatialReference != null)
                    hash = hash * 59 + this.SpatialReference.GetHashCode();
                    if (this.PublicationType != null)
                    hash = hash * 59 + this.PublicationType.GetHashCode();
                    if (this.Layers != null)
                    hash = hash * 59 + SequenceHash(this.Layers);
                    if (this.Tables != null)
                    hash = hash * 59 + SequenceHash(this.Tables);
                    if (this.ServiceDescription != null)
                    hash = hash * 59 + this.ServiceDescription.GetHashCode();
                    if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                    if (this.Tasks != null)
                    hash = hash * 59 + SequenceHash(this.Tasks);
                    if (this.FeatureLayers != null)
                    hash = hash * 59 + SequenceHash(this.FeatureLayers);
                return hash;
            }
        }

        private static int SequenceHash<T>(IEnumerable<T> items)
        {
            unchecked
            {
                int hash = 17;
                foreach (var item in items)
                    hash = hash * 31 + (item == null ? 0 : item.GetHashCode());
                return hash;
            }
        }
    }

}
