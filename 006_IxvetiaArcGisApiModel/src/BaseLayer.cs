using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(MosaicLayer))]
    [KnownType(typeof(AnnotationSubLayer))]
    [KnownType(typeof(GroupLayer))]
    [KnownType(typeof(DataSourceLayer))]
    [DataContract]
    [KnownType(typeof(FieldErrorType))]
    [KnownType(typeof(AnnotationLayer))]
    [KnownType(typeof(GeometryType))]
    [KnownType(typeof(IMSLayer))]
    [KnownType(typeof(StandaloneTableLayer))]
    [KnownType(typeof(UnknownLayer))]
    [KnownType(typeof(WfsLayer))]
    [KnownType(typeof(TiledServiceLayer))]
    [KnownType(typeof(FeatureLayer))]
    [KnownType(typeof(RasterLayer))]
    [KnownType(typeof(JdbcTable))]
    [System.Serializable()]
    public class BaseLayer
    {
        /// <summary>
        /// Type is set to the runtime class name, e.g. "FeatureLayer", so the serialized layer
        /// carries its concrete kind.
        /// </summary>
        public BaseLayer()
		{
			Type = this.GetType().Name;
			IsGroupLayer = false;
			ErrorMessage = null;
		}

        [DataMember]
        public List<string> TotalPath { get; set; }

        /// <summary>
        /// contains the layer path delimited by //
        /// </summary>
        public string TotalPathString
        {
            get
            {
                if (TotalPath != null)
                    return string.Join("//", TotalPath);
                return "";
            }
        }

        [DataMember]
        public bool IsGroupLayer { get; set; }

        [DataMember]
        public int ServiceLayerId { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public bool? Visibility { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// use individual error messages only on layer level if the appropriate error flag is set.
        /// In all other instances the error message can be set on Map level, similar to the Curl or Parse message of the complete document.
        /// </summary> 
        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Returns null when the map is null, the layer has no parent, or the parent is not a
        /// GroupLayer.
        /// </summary>
        public GroupLayer GetParentLayer(Map m)
		{
			if (m == null)
				return null;
			return m.GetLayerById(this.ParentLayerId) as GroupLayer;
		}

		/// <summary>
		/// Walks up to the root first and then appends this layer, so the list runs root to this
		/// layer; a shared list can be passed in to collect into.
		/// </summary>
		public List<BaseLayer> GetTotalLayerPath(Map m, List<BaseLayer> totalPath = null)
		{
			if (totalPath == null)
				totalPath = new List<BaseLayer>();

			// The parent is looked up twice; a layer whose parent chain loops back would recurse
			// without end.
			if (GetParentLayer(m) != null)
				GetParentLayer(m).GetTotalLayerPath(m, totalPath);
            totalPath.Add(this);
            return totalPath;
        }

		/// <summary>
		/// this will create a unique short identifier from the full list path
		/// the ids are unique, because a folder will never have the same name as a layer in ArcGis.
		/// layer 8//child//child3 will become 8//child3
		/// feature service layers become child3 followed by the feature layer postfix and the LayerDepthFirstNr
		/// </summary>
		public string LayerIdentifier
        {
            // Feature service layers, other than standalone tables, use only the last path part
            // plus the postfix and depth first number; others use first and last parts.
            get
            {
				// return directly if no path available
				if (TotalPath == null || TotalPath.Count == 0)
					return "";

				var postFix = "";
                // for feature service layers we always use the postfix.
                // esri always adds it when saving the Json file
                if (!IsStandaloneTable && IsFeatureServiceLayer)
                {
					postFix = $"{Configuration.FeatureLayerPostFix}{LayerDepthFirstNr}";
					return TotalPath.LastOrDefault()?.TrimEnd().Trim() + postFix;
                }

				var layerId = "";
				// With one part the id is that part; with more, the first and last joined by "//",
				// e.g. 8//child//child3 gives 8//child3.
				if (TotalPath.Count == 1)
					layerId = TotalPath?.FirstOrDefault()?.Trim() ?? "";
				else
					layerId = $"{TotalPath.FirstOrDefault()?.TrimEnd()}//{TotalPath.LastOrDefault()?.TrimEnd().Trim()}";

                // Only the non feature service branch is lowercased; a feature service id keeps
                // its case.
                if (FeatureFlags.IsUseLowercaseLayerIds)
                    return layerId?.ToLower();
                return layerId;
            }
        }

        /// <summary>
        /// returns the path of the containing group layer directories
        /// </summary>
		public List<string> DirectoryPath
        {
            // All parts but the last; TotalPath must not be null here.
            get
            {
                return TotalPath.Take(TotalPath.Count - 1).ToList();
            }
        }

		[JsonIgnore]
		public string Uri { get; set; }

		[DataMember]
		public string MapName { get; set; }


		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public bool Expanded { get; set; }

		[DataMember]
		public bool IsLegendExpanded { get; set; }

		public bool IsStandaloneTableOrGroupLayer
		{
			get
			{
				return this is StandaloneTableLayer || this.IsGroupLayer;
			}
		}

		public bool IsJdbcTable
        {
            get
            {
                return this is JdbcTable;
            }
        }

		public bool IsStandaloneTable
		{
			get
			{
				return this is StandaloneTableLayer;
			}
		}

		public bool IsAnnotationSubLayer
		{
			get
			{
				return this is AnnotationSubLayer;
			}
		}

		public bool IsAnnotationLayer
		{
			get
			{
				return this is AnnotationLayer;
			}
		}

		[DataMember]
		public bool? HasAttachments { get; set; }

		[DataMember]
		public Guid? ParentLayerId { get; set; }

        /// <summary>
        /// Nr depth first traversal from top to bottom. Each group layer contains the child id in serviceLayerID
        /// </summary>
		[DataMember]
		public int LayerDepthFirstNr { get; internal set; }

        /// <summary>
        /// is shared by a feature service, but some are sometimes copied to map/server/ folder, and shared as map service.
        /// This needs to be fixed in the share process. For now we correct the name manually, but add a flag to check if 
        /// the feature postfix is needed
        /// </summary>
        [DataMember]
        public bool IsFeatureServiceLayer { get; set; }

		/// <summary>
		/// Layers with no ParentLayerId, independent of which layer it is called on.
		/// </summary>
		public List<BaseLayer> GetRootLayers(Map m)
		{
			return m.Layers.Where(l => !l.ParentLayerId.HasValue).ToList();
		}
	}
}
