/*
 * Describes one map: its layers, extents, scales, units, spatial reference, capabilities and
 * bookmarks, plus an error code and message. The constructor starts with an empty layer list, so
 * the lookup helpers and UpdateLayerDepthFirstNr can iterate at once. Each extent is stored as
 * four nullable coordinates and read back as an array ordered XMin, XMax, YMin, YMax.
 * UpdateLayerDepthFirstNr numbers the layers, may drop some and then replaces the Layers list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(EsriUnits))]
    [KnownType(typeof(GeometryType))]
    [KnownType(typeof(MapErrorType))]

    [KnownType(typeof(BaseLayer))]
    [KnownType(typeof(GroupLayer))]
    [KnownType(typeof(TiledServiceLayer))]
    [KnownType(typeof(FeatureLayer))]
    [KnownType(typeof(AnnotationLayer))]
    [KnownType(typeof(AnnotationSubLayer))]
    [KnownType(typeof(SpatialBookmark))]
    [DataContract]
    [Serializable]
    public class Map
    {
        /// <summary>
        /// Only Layers and HttpCapabilities get non-null defaults; the other assignments repeat the
        /// default values. A DataContractSerializer creates objects without running constructors,
        /// so a deserialized Map can have a null Layers when that member is absent.
        /// </summary>
        public Map()
        {
            Layers = new List<BaseLayer>();
            this.ReferenceScale = null;
            this.ArcMapDistanceUnits = null;
            this.Units = null;
            this.ProMapUnitsUnitType = null;
            this.ProMapUnitsFactoryCode = null;
            this.ProMapUnitsConversionFactor = null;
            this.Scales = null;
            this.ArcMapDataFrameName = null;
            this.SpatialReference = null;
            this.HttpCapabilities = new string[0];
            this.ErrorMessage = null;
            this.Error = null;
            this.Bookmarks = null;
            this.YMax = this.XMax = this.YMin = this.XMin = null;
        }

        [DataMember]
        public List<BaseLayer> Layers { get; set; }

        /// <summary>
        /// Returns the first layer whose Uri equals the argument, or null when no layer matches or
        /// the list is empty.
        /// </summary>
        public BaseLayer GetLayerByUri(string uri)
        {
            return this.Layers.Where(l => l.Uri.Equals(uri)).FirstOrDefault();
        }

        /// <summary>
        /// A null id returns null at once and is never compared with layer ids; otherwise the first
        /// matching layer, or null, is returned.
        /// </summary>
        public BaseLayer GetLayerById(Guid? id)
        {
            if (id == null) { return null; }
            return this.Layers.Where(l => l.Id.Equals(id)).FirstOrDefault();
        }

        [DataMember]
        public MapErrorType? Error { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public long UpdateTimeUtcUnixTimestampMs { get; set; }

        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string[] Namespaces { get; set; }

        [DataMember]
        public string NormalisedUrl { get; set; }

        [DataMember]
        public string HttpToken { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string HttpKey { get; set; }

        [DataMember]
        public bool HttpIsFeatureService { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public double? ReferenceScale { get; set; }

        [DataMember]
        public double? XMin { get; set; }

        [DataMember]
        public double? XMax { get; set; }

        [DataMember]
        public double? YMin { get; set; }

        [DataMember]
        public double? YMax { get; set; }

        [DataMember]
        public double? InitialXMin { get; set; }

        [DataMember]
        public double? InitialXMax { get; set; }

        [DataMember]
        public double? InitialYMin { get; set; }

        [DataMember]
        public double? InitialYMax { get; set; }

        [DataMember]
        public double? CurrentXMin { get; set; }

        [DataMember]
        public double? CurrentXMax { get; set; }

        [DataMember]
        public double? CurrentYMin { get; set; }

        [DataMember]
        public double? CurrentYMax { get; set; }
        /// <summary>
        /// For ProMap this can be null, use the combination of ProMapUnitsFactoryCode and ProMapUnitsConversionFactor instead
        /// </summary>
        [DataMember]
        public EsriUnits? ArcMapDistanceUnits { get; set; }

        /// <summary>
        /// For ProMap this can be null, use the combination of ProMapUnitsFactoryCode and ProMapUnitsConversionFactor instead
        /// </summary>
        [DataMember]
        public EsriUnits? Units { get; set; }
        /// <summary>
        /// For ProMap, use this field instad of the ArcMapDistanceUnits / Units
        /// Convert a distance between any two points in linear map units, to meters on the ground
        /// </summary>
        [DataMember]
        public double? ProMapUnitsConversionFactor { get; set; }
        /// <summary>
        /// For ProMap, use this field instad of the ArcMapDistanceUnits / Units
        /// </summary>
        [DataMember]
        public UnitType? ProMapUnitsUnitType { get; set; }
        /// <summary>
        /// For ProMap, use this field instad of the ArcMapDistanceUnits / Units
        /// </summary>
        [DataMember]
        public int? ProMapUnitsFactoryCode { get; set; }

        [DataMember]
        public double[] Scales { get; set; }

        [DataMember]
        public string[] HttpCapabilities { get; set; }

        [DataMember]
        public string[] GPTasks { get; set; }

        [DataMember]
        public string HttpDescription { get; set; }

        [DataMember]
        public SpatialReference SpatialReference { get; set; }

        [DataMember]
        public string ArcMapDataFrameName { get; set; }

        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// For ArcMap only ... false for WMS
        /// </summary>
        [DataMember]
        public bool HasHttpTileInfo { get; set; }

        /// <summary>
        /// Only the single character right after a leading "10." is read: "10.3" or "10.8.1" gives
        /// true, while "10.2", "10.", "9.3" or a non-digit there gives false. A null Version counts
        /// as newer and returns true.
        /// </summary>
        public bool IsArcMapVersionGreater102()
        {
            if (this.Version == null)
            {
                return true;
            }
            else if (this.Version.StartsWith("10.") && this.Version.Length > 3)
            {
                int n = -1;
                if (Int32.TryParse(Version[3].ToString(), out n) && n > 2)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        [DataMember]
        public SpatialBookmark[] Bookmarks { get; set; }

        [DataMember]
        public MapType MapType { get; set; }

        /// <summary>
        /// A new array is built on every read, so writing into it leaves the map unchanged.
        /// </summary>
        public Double?[] FullExtent
        {
            get
            {
                return new Double?[] { XMin, XMax, YMin, YMax };
            }
        }

        public bool HasFullExtent
        {
            get
            {
                // True only when all four bounds are present and none is NaN; infinities still
                // pass. Example: XMin=0, XMax=10, YMin=null gives false.
                return this.FullExtent != null
                    && this.FullExtent[0].HasValue
                    && this.FullExtent[1].HasValue
                    && this.FullExtent[2].HasValue
                    && this.FullExtent[3].HasValue
                    && !Double.IsNaN(this.FullExtent[0].Value)
                    && !Double.IsNaN(this.FullExtent[1].Value)
                    && !Double.IsNaN(this.FullExtent[2].Value)
                    && !Double.IsNaN(this.FullExtent[3].Value);
            }
        }

        public Double?[] InitialExtent
        {
            get
            {
                // Uses the same order as FullExtent but has no completeness check, so entries may
                // be null.
                return new Double?[] { InitialXMin, InitialXMax, InitialYMin, InitialYMax }
;
            }
        }

        public Double?[] CurrentExtent
        {
            get
            {
                return new Double?[] { CurrentXMin, CurrentXMax, CurrentYMin, CurrentYMax }
;
            }
        }

        /// <summary>
        /// For ProMap, null for AMX/MXD.
        /// </summary>
        [DataMember]
        public bool? ProIsUseServiceLayerIDs { get; set; }

        public bool HasError
        {
            get
            {
                return !string.IsNullOrEmpty(this.ErrorMessage) || (this.Error.HasValue && this.Error != MapErrorType.OK);
            }
        }

        public bool IsWebMercator
        {
            get
            {
                // Compares the WKID with three Web Mercator codes; a null SpatialReference makes
                // each comparison false, so the result is false.
                return this.SpatialReference?.Wkid == 102113 || this.SpatialReference?.Wkid == 102100 || this.SpatialReference?.Wkid == 3857;
            }
        }

        [DataMember]
        public string[] WfsOperations { get; set; }

        /// <summary>
        /// Layers must be non-null; numbers are set first, filtering second and the flag last.
        /// </summary>
        public void UpdateLayerDepthFirstNr(bool isFeatureServiceLayerAnd107OrHigher = false)
        {
            // Feature services copy each layer's ServiceLayerId; otherwise the zero-based list
            // position is used, so the order of Layers at call time decides the numbers.
            for (int i = 0; i < this.Layers.Count; i++)
                if (this.HttpIsFeatureService)
                {
                    this.Layers[i].LayerDepthFirstNr = this.Layers[i].ServiceLayerId;
                }
                else
                {
                    this.Layers[i].LayerDepthFirstNr = i;
                }
            // Numbers are kept through filtering: for [group, A, B] in a non-feature service, A
            // keeps 1 and B keeps 2 after the group is dropped. Group layers survive only when
            // they are also annotation layers. A new list replaces Layers, so holders of the old
            // list see no removal.
            if (isFeatureServiceLayerAnd107OrHigher == true)
            {
                this.Layers = this.Layers.Where(l => l.IsGroupLayer == false || l.IsAnnotationLayer == true).ToList();
            }
            // Every remaining layer gets the argument's value, false included, overwriting any
            // earlier flag.
            for (int i = 0; i < this.Layers.Count; i++)
            {
                this.Layers[i].IsFeatureServiceLayer = isFeatureServiceLayerAnd107OrHigher;
            }
        }
    }
}
