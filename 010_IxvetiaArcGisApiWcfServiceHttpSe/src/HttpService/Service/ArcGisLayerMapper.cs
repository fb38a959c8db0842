/*
 * Converts layer and table metadata read from ArcGIS map-server and feature-server REST responses
 * into the application's BaseLayer model. Each MapLayerOrTable overload picks a concrete layer
 * class from the layer's Type string. For feature and annotation layers it copies fields through
 * AddFieldsToFieldLayer. It builds a name path with GetPath and derives the Guid Id by passing the
 * comma-joined path to the caller's generator. The map-server overload also records parent id
 * strings in a registry owned by the caller, and SetParentLayerIds later resolves each of them to
 * the parent's Guid once every layer has been mapped.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Model;
using Field = Ixvetia.WebOffice.Rest.Model.Field;
using log4net;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Service
{
    public class ArcGisLayerMapper
    {
        /// <summary>
        /// Static, so every mapper instance logs through the same logger; it is used for unknown
        /// layer types and for table mapping failures.
        /// </summary>
        private static readonly ILog _Logger = new DefaultLoggerAdapter<ArcGisLayerMapper>();

        #region public Methods

        /// <summary>
        /// Feature-server overload: no units are set and no parent registry is filled, because
        /// GetPath for feature-server layers returns only the layer's own name.
        /// </summary>
        public BaseLayer MapLayerOrTable(Map map, List<LayerFeatureserver> layers, LayerFeatureserver layer, Func<string, Guid> idByUriGenerator)
        {
            BaseLayer l;
            GeometryType gt;
            // layer must be non-null, since Type is read here before any other use of layer.
            switch (layer.Type)
            {
                case "Annotation Layer":
                    var al = new AnnotationLayer();
                    ((FeatureLayer)al).AliasName = layer.Name;
                    al.Expanded = true;
                    // When the GeometryType string matches no enum name, the property is left as
                    // the constructor set it.
                    if (Enum.TryParse(layer.GeometryType, out gt))
                    {
                        ((FeatureLayer)al).GeometryType = gt;
                    }
                    // The annotation layer goes in as an IFieldLayer, so its fields land in the
                    // same Fields list as a plain feature layer's.
                    AddFieldsToFieldLayer(al, layer.Fields, layer.Indexes);

                    l = al;
                    break;
                case "Annotation SubLayer":
                    l = new AnnotationSubLayer();
                    l.Expanded = true;
                    break;
                case "Feature Layer":
                    l = new FeatureLayer();
                    ((FeatureLayer)l).AliasName = layer.Name;
                    if (Enum.TryParse(layer.GeometryType, out gt))
                    {
                        ((FeatureLayer)l).GeometryType = gt;
                    }
                    l.Expanded = true;
                    AddFieldsToFieldLayer((FeatureLayer)l, layer.Fields, layer.Indexes);
                    break;
                case "Group Layer":
                    l = new GroupLayer();
                    l.Expanded = true;
                    break;
                case "Mosaic Layer":
                    l = new MosaicLayer();
                    l.Expanded = true;
                    break;
                case "Raster Layer":
                // Both raster type strings map to the same RasterLayer class.
                case "Raster Catalog Layer":
                    l = new RasterLayer();
                    l.Expanded = true;
                    break;
                default:
                    // The layer is still returned with path and Id filled in, so an unexpected
                    // type does not stop the mapping; the logged message names the map, the layer
                    // and the new type.
                    l = new UnknownLayer();
                    ((UnknownLayer)l).ErrorMessage = $"GetLayerOrTable(): New layer type found ({map.Name}, {layer.Name}): {layer.Type}";
                    _Logger.Error(l.ErrorMessage);
                    break;
            }

            l.HasAttachments = layer.HasAttachments;
            // TotalPath must be set before Id, because the Id is derived from it.
            l.TotalPath = GetPath(layers, layer);
            l.DisplayName = layer.Name;
            l.MapName = map.Name;
            // A path of ["Roads"] gives the generator input "Roads", and a map-server path of
            // ["Transport","Roads"] gives "Transport,Roads".
            l.Id = idByUriGenerator($"{string.Join(",", l.TotalPath)}");
            // -1 remains when the source layer carries no numeric Id.
            l.ServiceLayerId = -1;
            if (layer != null)
            {
                if (layer.Id.HasValue)
                {
                    l.ServiceLayerId = layer.Id.Value;
                }
            }

            return l;
        }

        /// <summary>
        /// Map-server overload: adds units parsed from the source spatial reference and walks the
        /// parent chain for the path.
        /// </summary>
        public BaseLayer MapLayerOrTable(Map map, List<LayerMapserver> layers, LayerMapserver layer,
            Func<string, Guid> idByUriGenerator, Dictionary<BaseLayer, string> parentIdRegistry)
        {
            BaseLayer l;
            GeometryType gt;
            switch (layer.Type)
            {
                case "Annotation Layer":
                    var al = new AnnotationLayer();
                    ((FeatureLayer)al).AliasName = layer.Name;
                    al.Expanded = true;
                    ((FeatureLayer)al).Units = GetEsriUnits(layer?.SourceSpatialReference);
                    if (Enum.TryParse(layer.GeometryType, out gt))
                    {
                        ((FeatureLayer)al).GeometryType = gt;
                    }
                    AddFieldsToFieldLayer(al, layer.Fields, layer.Indexes);

                    l = al;
                    break;
                case "Annotation SubLayer":
                    l = new AnnotationSubLayer();
                    l.Expanded = true;
                    break;
                case "Feature Layer":
                    l = new FeatureLayer();
                    ((FeatureLayer)l).AliasName = layer.Name;
                    ((FeatureLayer)l).Units = GetEsriUnits(layer?.SourceSpatialReference);
                    if (Enum.TryParse(layer.GeometryType, out gt))
                    {
                        ((FeatureLayer)l).GeometryType = gt;
                    }
                    l.Expanded = true;
                    AddFieldsToFieldLayer((FeatureLayer)l, layer.Fields, layer.Indexes);
                    break;
                case "Group Layer":
                    l = new GroupLayer();
                    l.Expanded = true;
                    break;
                case "Mosaic Layer":
                    l = new MosaicLayer();
                    l.Expanded = true;
                    break;
                case "Raster Layer":
                case "Raster Catalog Layer":
                    l = new RasterLayer() { Units = GetEsriUnits(layer?.SourceSpatialReference) };
                    l.Expanded = true;
                    break;
                default:
                    l = new UnknownLayer();
                    ((UnknownLayer)l).ErrorMessage = $"GetLayerOrTable(): New layer type found: {layer.Type}";
                    _Logger.Error(l.ErrorMessage);
                    break;
            }

            l.TotalPath = GetPath(layers, layer);
            l.DisplayName = layer.Name;
            l.MapName = map.Name;
            // Only layers with a non-empty parent id get an entry. The key is the new BaseLayer
            // instance, so SetParentLayerIds must be given these same objects.
            if (!string.IsNullOrEmpty(layer.ParentLayer?.Id))
            {
                parentIdRegistry[l] = layer.ParentLayer?.Id;
            }

            l.Id = idByUriGenerator($"{string.Join(",", l.TotalPath)}");
            l.ServiceLayerId = -1;
            if (layer != null)
            {
                if (layer.Id.HasValue)
                {
                    l.ServiceLayerId = layer.Id.Value;
                }
            }

            return l;
        }

        /// <summary>
        /// Second pass, run after all layers exist, because a parent may be mapped after its child.
        /// A layer without a registry entry, or whose parent id matches no ServiceLayerId, keeps
        /// its ParentLayerId unchanged.
        /// </summary>
        internal void SetParentLayerIds(BaseLayer l, List<BaseLayer> layers, Dictionary<BaseLayer, string> parentIdRegistry)
        {
            if (!parentIdRegistry.ContainsKey(l))
            {
                return;
            }
            var parentLayerId = parentIdRegistry[l];
            // Matching is textual: the stored id "3" matches ServiceLayerId 3, and the first match
            // wins.
            var parentLayer = layers.FirstOrDefault(p => string.Equals(p.ServiceLayerId.ToString(), parentLayerId));
            if (parentLayer != null)
            {
                l.ParentLayerId = parentLayer.Id;
            }
        }


        /// <summary>
        /// Standalone-table overload. The path is always the single table name, and mapping errors
        /// are stored on the layer rather than thrown.
        /// </summary>
        public BaseLayer MapLayerOrTable(Map map, Table table, Func<string, Guid> idByUriGenerator)
        {
            var fl = new StandaloneTableLayer();
            fl.DisplayName = table?.Name;
            fl.AliasName = table?.Name;
            fl.MapName = map?.Name;
            fl.ServiceLayerId = -1;
            fl.Expanded = true;
            if (table != null)
            {
                if (table.Id.HasValue)
                {
                    fl.ServiceLayerId = table.Id.Value;
                }
            }

            try
            {
                // With a null table, reading table.Name here throws and control moves to the catch
                // block.
                fl.TotalPath = new List<string>() { table.Name };
                AddFieldsToFieldLayer(fl, table.Fields, table.Indexes);
            }
            catch (Exception e)
            {
                _Logger.Error($"GetLayerOrTable(): {e.Message}");
                fl.ErrorMessage = "Exception_retriving_layer " + e.Message;
                // If field mapping fails for a named table, the path is rebuilt as just that name.
                fl.TotalPath = new List<string>() { table?.Name };
                if (string.IsNullOrEmpty(fl.DisplayName))
                {
                    // Traced for a null table: DisplayName is null, so the path becomes
                    // ["ERROR_LAYER"] and the Id is generated from "ERROR_LAYER".
                    fl.TotalPath = new List<string>() { "ERROR_LAYER" };
                }
            }

            fl.Id = idByUriGenerator($"{string.Join(",", fl.TotalPath)}");
            return fl;
        }

        #endregion

        #region private methods

        /// <summary>
        /// A null field list adds nothing. When several fields share a name, only the first one is
        /// kept.
        /// </summary>
        private static void AddFieldsToFieldLayer(IFieldLayer fl, List<Field> fields, List<TypeIndex> indices)
        {
            if (fields == null)
            {
                return;
            }

            foreach (var field in fields.DistinctBy(field => field.Name))
            {
                var layerField = new LayerField();
                // The field is added before it is filled in; the later assignments still show in
                // the list because the same object is referenced.
                fl.Fields.Add(layerField);
                layerField.Name = field.Name;
                layerField.Alias = field.Alias;
                layerField.IsObjectIdField = field.Type == Field.TypeEnum.OID;
                layerField.IsNumType = field.Type == Field.TypeEnum.Double ||
                                       field.Type == Field.TypeEnum.Single ||
                                       field.Type == Field.TypeEnum.SmallInteger ||
                                       field.Type == Field.TypeEnum.Integer ||
                                       field.Type == Field.TypeEnum.BigInteger;
                layerField.IsShapeField = field.Type == Field.TypeEnum.Geometry;
                // Names are lowercased before comparing, so "SHAPE.AREA" or "Shape_Length" also
                // count as shape-related fields.
                layerField.IsAnyShapeField =
                    layerField.IsAnyShapeField ||
                    string.Equals(layerField?.Name?.ToLower(), "shape") ||
                    string.Equals(layerField?.Name?.ToLower(), "shape.area") ||
                    string.Equals(layerField?.Name?.ToLower(), "shape_area") ||
                    string.Equals(layerField?.Name?.ToLower(), "shape.length") ||
                    string.Equals(layerField?.Name?.ToLower(), "shape_length") ||
                    string.Equals(layerField?.Name?.ToLower(), "shape.stlength()") ||
                    string.Equals(layerField?.Name?.ToLower(), "shape.len");
                // A field with no type gives a null Type string.
                layerField.Type = field.Type?.ToString();
                // True when any index lists this field among its comma-separated field names;
                // false when there are no indexes.
                layerField.HasIndex = indices != null
                    ? indices.Any(i => HasFieldIndex(i.Fields, field?.Name))
                    : false;
                layerField.IsEnabled = true;
            }
        }

        /// <summary>
        /// Example: indizes "OBJECTID, Name" and fieldName "name" split into "OBJECTID" and "
        /// Name". After trimming, "Name" equals "name" ignoring case, so the result is true.
        /// </summary>
        private static bool HasFieldIndex(string indizes, string fieldName)
        {
            if (indizes == null || fieldName == null)
            {
                return false;
            }

            // Each entry is trimmed, so spaces after commas do not block a match.
            return indizes.Split(',').Any(index =>
            {
                return index.Trim()
                    .Equals(fieldName, StringComparison.InvariantCultureIgnoreCase);
            });
        }

        /// <summary>
        /// Recursively prepends ancestor names to give a root-to-leaf path. For example, "Roads"
        /// with parent id "2", where layer 2 is named "Transport", gives ["Transport","Roads"].
        /// </summary>
        private List<string> GetPath(List<WebOffice.Rest.Model.LayerMapserver> layers, WebOffice.Rest.Model.LayerMapserver layer)
        {
            if (layer == null)
            {
                return null;
            }

            var layerNames = new List<string>() { layer.Name };

            if (layer.ParentLayer != null)
            {
                var parentLayer = layers
                    .FirstOrDefault(l => string.Equals(l.Id?.ToString(), layer.ParentLayer.Id));
                // When no layer matches the parent id, the recursive call gets null and returns
                // null, so only the layer's own name is used.
                var parentLayerNames = GetPath(layers, parentLayer);
                if (parentLayerNames != null)
                {
                    return parentLayerNames
                        .Concat(layerNames)
                        .ToList();
                }
            }

            return layerNames;
        }

        /// <summary>
        /// The layers list is not consulted, so feature-server paths never include ancestors.
        /// </summary>
        private List<string> GetPath(List<WebOffice.Rest.Model.LayerFeatureserver> layers, WebOffice.Rest.Model.LayerFeatureserver layer)
        {
            if (layer == null)
            {
                return null;
            }
            return new List<string>() { layer.Name };
        }

        /// <summary>
        /// Units come only from the WKT text; without WKT the result is null.
        /// </summary>
        private EsriUnits? GetEsriUnits(TypeSpatialReference sourceSpatialReference)
        {
            // Try get unit from wkt
            if (!string.IsNullOrEmpty(sourceSpatialReference?.Wkt))
            {
                return EsriUnitHelper.MapStringToEsriUnits(
                    EsriUnitHelper.ParseEsriUnits(sourceSpatialReference?.Wkt));
            }

            return default;
        }

        #endregion
    }
}
