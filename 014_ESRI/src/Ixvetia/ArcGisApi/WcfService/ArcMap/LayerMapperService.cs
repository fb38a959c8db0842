/*
 * Walks an ArcMap map's layer tree and flattens it into lists. GetLayersFromDataframe supplies the
 * top-level layers, and GetChildrenFromLayer supplies the direct children of any layer that
 * IsGroupLayer accepts. The two recursive walks combine these depth-first. GetLayerWithPath maps
 * each ILayer to its chain of names. GetLayer builds model BaseLayer objects, each parent ahead of
 * its descendants, filling in the path, the parent id and type-specific details such as selection
 * colour, units and data source. The only shared state is the static logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using log4net;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap
{
    public class LayerMapperService
    {
        private static readonly ILog _Logger = new DefaultLoggerAdapter<LayerMapperService>();


        #region GetLayer

        /// <summary>
        /// Gets the layer with the given path in the given map.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <returns></returns>
        public Dictionary<ILayer, List<string>> GetLayerWithPath(IMap map)
        {
            Dictionary<ILayer, List<string>> result = new Dictionary<ILayer, List<string>>();
            //1. Get all layers from map
            List<ILayer> layers = this.GetLayersFromDataframe(map);

            //2. Run through all layers, if group layer also run through all subchild layers
            layers.ForEach(layer =>
            {
                //2.1 Temporally save current found layers in dictionary
                Dictionary<ILayer, List<string>> currentResult = this.GetLayerWithPath(layer);

                //2.2 Add all keys from the current search result to the final result dictionary
                currentResult.Keys.ToList().ForEach(k =>
                {
                    // A layer already recorded keeps the first path found for it; without this
                    // check, Add would throw on the duplicate key.
                    if (!result.ContainsKey(k))
                    {
                        result.Add(k, currentResult[k]);
                    }
                });
            });

            //3. Return final search result
            return result;
        }

        /// <summary>
        /// Recursive method to lookup layer in layer tree
        /// </summary>
        /// <param name="currentLayer">The layer to look at.</param>
        /// <param name="currentPath">The current path to the layer</param>
        /// <param name="currentDictionary">The search result dictionary to add the found layers.</param>
        /// <returns></returns>
        private Dictionary<ILayer, List<string>> GetLayerWithPath(ILayer currentLayer, List<string> currentPath = null, Dictionary<ILayer, List<string>> currentDictionary = null)
        {
            // Recursion entry. The public overload calls it with only the layer, so each top-level
            // layer starts with a fresh dictionary and an empty path. Nested calls pass the shared
            // dictionary down so that the whole subtree collects into one result.
            if (currentDictionary == null)
            {
                currentDictionary = new Dictionary<ILayer, List<string>>();
            }

            if (currentPath == null)
            {
                currentPath = new List<string>();
            }

            // The stored path ends with the layer's own name. For example, group "Roads" holding
            // "Highways" yields ["Roads"] for the group and ["Roads","Highways"] for the child.
            currentPath.Add(currentLayer.Name);
            // Add throws if the same layer object turns up twice within one subtree walk.
            currentDictionary.Add(currentLayer, currentPath);

            this.GetChildrenFromLayer(currentLayer).ForEach(c =>
                {
                    // Each child gets a copy of the path. Without the copy, siblings would append
                    // to one shared list, and every stored path would keep growing with later
                    // siblings' names.
                    this.GetLayerWithPath(c, new List<string>(currentPath), currentDictionary);
                });

            return currentDictionary;
        }

        /// <summary>
        /// Gets all stand alone tables from data frame.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <returns></returns>
        public List<IStandaloneTable> GetStandaloneTablesFromDataframe(IMap map)
        {
            List<IStandaloneTable> tables = new List<IStandaloneTable>();

            // A map that does not expose IStandaloneTableCollection yields an empty list.
            IStandaloneTableCollection tableCollection = map as IStandaloneTableCollection;
            if (tableCollection != null)
            {
                for (int i = 0; i < tableCollection.StandaloneTableCount; i++)
                {
                    tables.Add(tableCollection[i]);
                }
            }

            return tables;
        }

        /// <summary>
        /// Gets all top layers from data frame.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <returns></returns>
        public List<ILayer> GetLayersFromDataframe(IMap map)
        {
            List<ILayer> layers = new List<ILayer>();
            // With no type filter and recursive set to false, the enumerator yields only the
            // top-level layers; nested layers are reached through GetChildrenFromLayer.
            IEnumLayer enumLayer = map[null, false];
            // The enumerator is rewound so that Next starts from the first layer.
            enumLayer.Reset();
            ILayer l = enumLayer.Next();

            // Next returns null once the enumeration is exhausted, which ends the loop.
            while (l != null)
            {
                layers.Add(l);
                l = enumLayer.Next();
            }

            return layers;
        }

        /// <summary>
        /// Determines whether the specified layer is group layer.
        /// </summary>
        /// <param name="pLayer">The layer.</param>
        /// <param name="isAnyKindOfGroupLayer">if set to <c>true</c> [it is any kind of group layer].</param>
        /// <returns>
        ///   <c>true</c> if the specified layer is group layer; otherwise, <c>false</c>.
        /// </returns>
        public bool IsGroupLayer(ILayer pLayer, bool isAnyKindOfGroupLayer)
        {
            // The order of checks matters. Group and annotation layers count as containers even
            // when isAnyKindOfGroupLayer is false. A feature layer returns false before the
            // composite test, so it is never treated as a container.
            try
            {
                if (pLayer is IGroupLayer)
                {
                    return true;
                }
                if (pLayer is IAnnotationLayer)
                {
                    return true;
                }

                if (pLayer is IFeatureLayer)
                {
                    return false;
                }

                // With the flag false, only IGroupLayer and IAnnotationLayer qualify; with it
                // true, any other ICompositeLayer2 also counts.
                if (!isAnyKindOfGroupLayer)
                {
                    return false;
                }
                if (pLayer is ICompositeLayer2)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any failure is logged and treated as "not a group", so GetChildrenFromLayer
                // returns no children for that layer.
                _Logger.Error($"Error in layer {pLayer.GetType().Name}: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Gets the layer.
        /// </summary>
        /// <param name="l">The l.</param>
        /// <param name="rootLayer">The root layer.</param>
        /// <param name="map">The map.</param>
        /// <returns></returns>
        public List<BaseLayer> GetLayer(IMessageHandler messageHandler, ILayer l, ILayer rootLayer, BaseLayer parentLayer, IMap map, Func<string, Guid> getIdByUri)
        {
            BaseLayer layer;
            // The path is the parent's TotalPath plus this layer's name. For example, a parent
            // with ["Base","Roads"] and a layer "Highways" gives ["Base","Roads","Highways"]; a
            // root layer gives just ["Highways"].
            List<string> path = new List<string>();
            if (parentLayer == null)
            {
                path.Add(l.Name);
            }
            else
            {
                path.AddRange(parentLayer.TotalPath);
                path.Add(l.Name);
            }

            // The first matching interface decides the model type, so a layer implementing several
            // interfaces is classed by the earliest test. Types from IBasemapLayer onward only
            // record the matched interface name in an UnknownLayer.
            if (l is IAnnotationLayer)
            {
                layer = new AnnotationLayer();
            }
            else if (l is IAnnotationSublayer)
            {
                layer = new AnnotationSubLayer();
            }
            else if (l is IFeatureLayer)
            {
                layer = new FeatureLayer();
            }
            else if (l is IGroupLayer)
            {
                layer = new GroupLayer();
            }
            else if (l is IIMSMapLayer)
            {
                layer = new IMSLayer();
            }
            else if (l is IRasterLayer)
            {
                layer = new RasterLayer();
            }
            else if (l is IMosaicLayer)
            {
                layer = new MosaicLayer();
            }
            else if (l is IBasemapLayer)
            {
                layer = new UnknownLayer { Type = nameof(IBasemapLayer) };
            }
            else if (l is IBasemapSubLayer)
            {
                layer = new UnknownLayer { Type = nameof(IBasemapSubLayer) };
            }
            else if (l is IDynamicCacheLayerManager)
            {
                layer = new UnknownLayer { Type = nameof(IDynamicCacheLayerManager) };
            }
            else if (l is IDynamicLayer)
            {
                layer = new UnknownLayer { Type = nameof(IDynamicLayer) };
            }
            else if (l is IDynamicLayer2)
            {
                layer = new UnknownLayer { Type = nameof(IDynamicLayer2) };
            }
            else if (l is ITinLayer)
            {
                layer = new UnknownLayer { Type = nameof(ITinLayer) };
            }
            else if (l is ITinLayer2)
            {
                layer = new UnknownLayer { Type = nameof(ITinLayer2) };
            }
            else if (l is IWMTSLayer)
            {
                layer = new UnknownLayer { Type = nameof(IWMTSLayer) };
            }
            else if (l is IWMSLayer)
            {
                layer = new UnknownLayer { Type = nameof(IWMSLayer) };
            }
            else if (l is IWMSLayer2)
            {
                layer = new UnknownLayer { Type = nameof(IWMSLayer2) };
            }
            else if (l is IWMSGroupLayer)
            {
                layer = new UnknownLayer { Type = nameof(IWMSGroupLayer) };
            }
            else if (l is IWMSMapLayer)
            {
                layer = new UnknownLayer { Type = nameof(IWMSMapLayer) };
            }
            else if (l is IWMSMapLayer2)
            {
                layer = new UnknownLayer { Type = nameof(IWMSMapLayer2) };
            }
            else if (l is IImageServerLayer)
            {
                layer = new UnknownLayer { Type = nameof(IImageServerLayer) };
            }
            else if (l is IIMSSubLayer)
            {
                layer = new UnknownLayer { Type = nameof(IIMSSubLayer) };
            }
            else if (l is IMapServerLayer)
            {
                layer = new UnknownLayer { Type = nameof(IMapServerLayer) };
            }
            else if (l is IMapServerRESTLayer)
            {
                layer = new UnknownLayer { Type = nameof(IMapServerRESTLayer) };
            }
            else if (l is INetworkLayer)
            {
                layer = new UnknownLayer { Type = nameof(INetworkLayer) };
            }
            else if (l is IACLayer)
            {
                layer = new UnknownLayer { Type = nameof(IACLayer) };
            }
            else if (l is IACLayer2)
            {
                layer = new UnknownLayer { Type = nameof(IACLayer2) };
            }
            else if (l is IACImageLayer)
            {
                layer = new UnknownLayer { Type = nameof(IACImageLayer) };
            }
            else if (l is ICadastralFabricParcelLayer)
            {
                layer = new UnknownLayer { Type = nameof(ICadastralFabricParcelLayer) };
            }
            else if (l is ICadastralFabricSubLayer)
            {
                layer = new UnknownLayer { Type = nameof(ICadastralFabricSubLayer) };
            }
            else if (l is ICadastralFabricSubLayer2)
            {
                layer = new UnknownLayer { Type = nameof(ICadastralFabricSubLayer2) };
            }
            else if (l is ICadastralFabricLayer)
            {
                layer = new UnknownLayer { Type = nameof(ICadastralFabricLayer) };
            }
            else if (l is IDataLayer)
            {
                layer = new UnknownLayer { Type = nameof(IDataLayer) };
            }
            else if (l is IDataLayer2)
            {
                layer = new UnknownLayer { Type = nameof(IDataLayer2) };
            }
            else if (l is IGeoFeatureLayer)
            {
                layer = new UnknownLayer { Type = nameof(IGeoFeatureLayer) };
            }
            else if (l is IWCSLayer)
            {
                layer = new UnknownLayer { Type = nameof(IWCSLayer) };
            }
            else if (l is ILasDatasetLayer)
            {
                layer = new UnknownLayer { Type = nameof(ILasDatasetLayer) };
            }
            else
            {
                // Unmatched layers become an UnknownLayer with Type "Unknown" in every build; dev
                // builds also show a failure message naming the layer.
                if (Configuration.IsDev)
                {
                    messageHandler.ShowMessage($"DEV-DEBUG: MAP: Layer {l.Name} has unknown type.", MessageType.Failure);
                    layer = new UnknownLayer { Type = "Unknown" };
                }
                else
                {
                    layer = new UnknownLayer { Type = "Unknown" };
                }
            }

            layer.DisplayName = l.Name;
            layer.Visibility = l.Visible;
            layer.TotalPath = path;
            layer.ParentLayerId = parentLayer?.Id;
            // Annotation sublayers get -1 instead of a service layer id lookup.
            layer.ServiceLayerId = layer is AnnotationSubLayer ? -1 : new ServiceLayerIdService().GetServiceLayerId(l);

            if (l is IGroupLayer)
            {
                //Do not use "((IGroupLayer)l).Collapsed" as there is no content
                layer.Expanded = ((IGroupLayer)l).Expanded;
            }

            // Legend expansion follows the visibility of the first legend group, and only valid
            // layers are read. Any exception is swallowed, leaving IsLegendExpanded at its
            // default.
            try
            {
                if (l is ILegendInfo && l.Valid)
                {
                    ILegendInfo legendInfo = (ILegendInfo)l;
                    if (legendInfo.LegendGroupCount > 0)
                    {
                        layer.IsLegendExpanded = legendInfo.get_LegendGroup(0).Visible;
                    }
                }
            }
            catch (Exception)
            {
            }

            IDataset ds = null;
            // Feature layers: selection appearance, units, data source, geometry type, alias name
            // and data source mapping are filled in here.
            if (l is IFeatureLayer)
            {
                FeatureLayer fLayer = (FeatureLayer)layer;
                IFeatureClass featClass = (l as IFeatureLayer).FeatureClass;

                IFeatureSelection selection = (IFeatureSelection)l;

                IColor selectionColor = selection?.SelectionColor;
                // The selection colour is stored as its RGB integer in text form, or as an empty
                // string when the layer has no selection colour.
                fLayer.SelectionColor = selectionColor == null
                    ? ""
                    : selectionColor?.RGB.ToString();
                fLayer.SelectionSymbol = new SymbolMapperService().GetSymbolStrings(selection?.SelectionSymbol);

                ds = (IDataset)l;
                IGeoDataset geoDataset = l as IGeoDataset;
                fLayer.Units = GetEsriUnits(layer.DisplayName, geoDataset);

                // An invalid layer, or one without a dataset or feature class, has its
                // DataSourceType cleared.
                if (!l.Valid || ds == null || featClass == null)
                {
                    fLayer.DataSourceType = null;
                }


                if (layer is FeatureLayer && featClass != null)
                {
                    fLayer.GeometryType = (GeometryType)featClass.ShapeType;
                }

                // DataSource first takes the dataset name with a trailing semicolon. It is
                // overwritten below by the feature class alias when that can be read.
                if (ds != null)
                {
                    fLayer.DataSource = $"{ds.Name};";
                }

                if (featClass != null)
                {
                    try
                    {
                        fLayer.DataSource = $"{featClass.AliasName};";
                    }
                    catch (Exception)
                    {
                        // If reading the alias throws, DataSource falls back to the dataset name.
                        ds = (IDataset)l;
                        if (ds != null)
                        {
                            fLayer.DataSource = $"{ds.Name};";
                        }
                    }

                    try
                    {
                        fLayer.AliasName = featClass.AliasName;
                    }
                    catch (Exception)
                    {
                        // If the feature class alias cannot be read, the layer's display name is
                        // used as its alias.
                        fLayer.AliasName = fLayer.DisplayName;
                    }
                }

                // Detailed data source mapping runs only for valid layers.
                if (l.Valid)
                {
                    new DataSourceMapperService().SetDataSource(fLayer, ds);
                }
            }
            else if (!(l is IGroupLayer) && !(l is ICompositeLayer))
            {

                // Group and composite layers skip this branch. Raster layers get units and, when
                // valid and backed by a dataset, the dataset's full name string as DataSource plus
                // data source mapping.
                if (l is IRasterLayer)
                {
                    RasterLayer fLayer = (RasterLayer)layer;
                    ds = (IDataset)l;
                    IGeoDataset geoDataset = l as IGeoDataset;
                    fLayer.Units = GetEsriUnits(layer.DisplayName, geoDataset);

                    if (!l.Valid || ds == null)
                    {
                        fLayer.DataSourceType = null;
                    }
                    else
                    {
                        fLayer.DataSource = $"{ds.FullName.NameString};";
                        new DataSourceMapperService().SetDataSource(fLayer, ds);
                    }
                }
                else if (l is IMosaicLayer)
                {
                    // Mosaic layers receive only their units.
                    MosaicLayer fLayer = layer as MosaicLayer;
                    IGeoDataset geoDataset = l as IGeoDataset;
                    fLayer.Units = GetEsriUnits(layer.DisplayName, geoDataset);
                }
                else if (l is IIMSMapLayer || l is IAnnotationSublayer || l is IDynamicCacheLayerManager || layer is UnknownLayer)
                {
                }
                else
                {
                    // Any other layer type not handled above throws in dev builds, with the
                    // slash-joined path in the message. Otherwise it is left without extra
                    // details.
                    if (Configuration.IsDev)
                    {
                        throw new Exception($"Layer {string.Join("/", layer.TotalPath)}: type {l.GetType().Name} not implemented.");
                    }
                }
            }

            // Field info is applied to every model layer, passed as IFieldLayer.
            new FieldMapperService().SetFieldInfo(layer as IFieldLayer, l);

            // Uri holds only the layer's own name, not its full path.
            layer.Uri = l.Name;
            // The id comes from the comma-joined path, for example "Base,Roads,Highways". It is
            // set before the children are built, because each child reads it as its ParentLayerId.
            layer.Id = getIdByUri(string.Join(",", path));
            layer.MapName = map.Name;

            // The result lists this layer first, then each child's whole subtree in order, so
            // every parent precedes its descendants.
            List<BaseLayer> layers = new List<BaseLayer>();

            layers.Add(layer);

            this.GetChildrenFromLayer(l).ForEach(c =>
            {
                layers.AddRange(this.GetLayer(messageHandler, c, rootLayer, layer, map, getIdByUri));
            });

            return layers;
        }

        /// <summary>
        /// Gets all children for a given parent layer.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <returns></returns>
        public List<ILayer> GetChildrenFromLayer(ILayer layer)
        {
            List<ILayer> childLayers = new List<ILayer>();
            // Children are gathered only from layers that IsGroupLayer accepts with the widest
            // test.
            if (IsGroupLayer(layer, true))
            {
                ICompositeLayer compositeLayer = (ICompositeLayer)layer;
                for (int i = 0; i < compositeLayer.Count; i++)
                {
                    try
                    {
                        // A child index that raises ArgumentException is skipped; other exceptions
                        // propagate to the caller.
                        childLayers.Add(compositeLayer.get_Layer(i));
                    }
                    catch (ArgumentException) { }
                }
            }
            return childLayers;
        }

        private EsriUnits? GetEsriUnits(string layerName, IGeoDataset geoDataset)
        {
            // Unit name text extracted from the spatial reference is mapped to EsriUnits.
            return EsriUnitHelper.MapStringToEsriUnits(GetEsriUnitName(layerName, geoDataset));
        }

        private string GetEsriUnitName(string layerName, IGeoDataset geoDataset)
        {
            if (geoDataset != null)
            {
                // A spatial reference that lacks this interface makes the export call fail inside
                // the try. That failure is logged at debug level and the method returns null.
                IESRISpatialReferenceGEN geoRef = geoDataset.SpatialReference as IESRISpatialReferenceGEN;
                string espathname = "";
                int esPathLength = 0;

                try
                {
                    geoRef.ExportToESRISpatialReference(out espathname, out esPathLength);
                    // Only a non-empty exported description is parsed for its unit name; otherwise
                    // the method falls through to null.
                    if (esPathLength > 0)
                    {
                        return EsriUnitHelper.ParseEsriUnits(espathname);
                    }
                }
                catch (Exception e)
                {
                    _Logger.Debug($"{nameof(GetLayer)}(): Can not export coordinate system for layer {layerName}.\n{e.Message}");
                }
            }

            return null;
        }

        #endregion
    }
}
