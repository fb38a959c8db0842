/*
 * Reads the maps of the current ArcGIS Pro project and turns each into the model's Map, with
 * units, spatial reference, extents, scales, bookmarks, layers and standalone tables. Each step
 * has an awaitable form and a blocking form that does the same work. The list methods collect the
 * project's maps on the Pro worker thread through QueuedTask.Run. The map builders fill the plain
 * fields on the caller's thread, then move to a queued task to set the extent, read the CIM
 * definition, copy bookmarks, and hand each layer to LayerMapper and each standalone table to
 * TableMapperService. SynchroniseMapExtent reloads the Pro maps and refreshes the extents of
 * existing model maps matched by URI.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro.Service;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
    public class MapMapperService 
    {
        /// <summary>
        /// One static logger serves every instance of this class.
        /// </summary>
        private static readonly log4net.ILog _Logger = new DefaultLoggerAdapter<MapMapperService>();

        /// <summary>
        /// Awaits the queued task and returns the maps it collected. If no project is open, the
        /// returned list is empty.
        /// </summary>
        public async Task<List<ArcGIS.Desktop.Mapping.Map>> GetProMapsAsync(List<ArcGIS.Desktop.Mapping.Map> proMapCache)
        {
            try
            {
                _Logger.Debug("{Configuration.ProcessId} ArcGis Pro -> API.Maps.GetProMapsAsync() called.");
                List<ArcGIS.Desktop.Mapping.Map> maps = new List<ArcGIS.Desktop.Mapping.Map>();

                await QueuedTask.Run(() =>
                {
                    Project project = Project.Current;
                    if (project != null)
                    {
                        string projectPath = project.URI;
                        string homeFolderPath = project.HomeFolderPath;

                        // Map project items are read one by one, so a failure on one item does not
                        // stop the others from being read.
                        foreach (MapProjectItem item in project.GetItems<MapProjectItem>())
                        {
                            try
                            {
                                ArcGIS.Desktop.Mapping.Map mapDefinition = item.GetMap();
                                maps.Add(mapDefinition);
                            }
                            catch (AccessViolationException)
                            {
                                _Logger.Error($"Error access map {item.Name}: AccessViolation");
                            }
                        }
                        proMapCache = maps;
                        _Logger.Debug($"ArcGis Pro -> API.Maps.GetMaps() ended. {maps?.Count} maps found");
                    }
                });

                return maps;
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown inside the queued task, is rethrown as
                // ApiException, with the original exception kept as the inner exception.
                throw new ApiException(string.Format(ex.Message), ex);
            }
        }
        /// <summary>
        /// Blocking form of GetProMapsAsync. The calling thread waits on GetResult until the queued
        /// task has filled the list.
        /// </summary>
        public List<ArcGIS.Desktop.Mapping.Map> GetProMaps(List<ArcGIS.Desktop.Mapping.Map> proMapCache)
        {
            try
            {
                _Logger.Debug("{Configuration.ProcessId} ArcGis Pro -> API.Maps.GetProMaps() called.");
                List<ArcGIS.Desktop.Mapping.Map> maps = new List<ArcGIS.Desktop.Mapping.Map>();

                QueuedTask.Run(() =>
                {
                   Project project = Project.Current;
                    if (project != null)
                    {
                        string projectPath = project.URI;
                        string homeFolderPath = project.HomeFolderPath;

                        foreach (MapProjectItem item in project.GetItems<MapProjectItem>())
                        {
                            try
                            {
                                ArcGIS.Desktop.Mapping.Map mapDefinition = item.GetMap();
                                maps.Add(mapDefinition);
                            }
                            catch (AccessViolationException)
                            {
                                _Logger.Error($"Error access map {item.Name}: AccessViolation");
                            }

                        }
                        proMapCache = maps;
                        _Logger.Debug($"ArcGis Pro -> API.Maps.GetMaps() ended. {maps?.Count} maps found");
                    }
                }).GetAwaiter().GetResult();

                return maps;
            }
            catch (Exception ex)
            {
                throw new ApiException(string.Format(ex.Message), ex);
            }
        }



        /// <summary>
        /// Builds one model Map from a Pro map. The fields that need no worker thread are set
        /// first. The parts read through the Pro API are added inside the queued task, and the map
        /// is returned only after that task has finished.
        /// </summary>
        public async Task<Model.Map> GetMapAsync(IMessageHandler messageHandler, ArcGIS.Desktop.Mapping.Map arcgisMap, ApiPro api, Func<string, Guid> getIdByUri)
        {

            Model.Map map = new Model.Map();
            map.Name = arcgisMap.Name;
            map.UpdateTimeUtcUnixTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
            map.Uri = arcgisMap.URI;
            map.Version = "UNKNOWN";
            // map.Uri must not be null here. The lower-cased copy lets URIs that differ only in
            // case compare equal, so "CIMPATH=Map.xml" becomes "cimpath=map.xml".
            map.NormalisedUrl = map.Uri.ToLower();
            // The id comes from the caller's callback, keyed by the exact Pro URI.
            map.Id = getIdByUri.Invoke(arcgisMap.URI);
            map.ReferenceScale = arcgisMap.ReferenceScale;
            // With no spatial reference or unit, these unit fields stay null. The cast to the
            // model's UnitType keeps the numeric value of Pro's unit type.
            map.ProMapUnitsConversionFactor = arcgisMap.SpatialReference?.Unit?.ConversionFactor;
            map.Units = Model.Additional.EsriUnitHelper.MapStringToEsriUnits(arcgisMap.SpatialReference?.Unit?.Name);
            map.ProMapUnitsUnitType = (Model.Additional.UnitType?)arcgisMap.SpatialReference?.Unit?.UnitType; ;
            map.ProMapUnitsFactoryCode = arcgisMap.SpatialReference?.Unit?.FactoryCode;
            // Empty bookmarks and a 2D map type are placeholders. The queued task below replaces
            // both with values read from the map.
            map.Bookmarks = new Model.Additional.SpatialBookmark[0];
            map.MapType = Shared.Enums.MapType.ProMap2D;
            if (arcgisMap.SpatialReference != null)
            {
                map.SpatialReference = new Model.Additional.SpatialReference() { Wkid = arcgisMap.SpatialReference.Wkid, Wkt = arcgisMap.SpatialReference.Wkt };
            }

            await QueuedTask.Run(() =>
            {
                // SetMapExtent is called inside the queued task because it reads the map's full
                // extent through the Pro API.
                SetMapExtent(map, arcgisMap, api);

                CIMMap definition = arcgisMap.GetDefinition();
                map.ProIsUseServiceLayerIDs = definition.UseServiceLayerIDs;
                // When the definition has no scale levels, Scales stays null rather than becoming
                // an empty array.
                map.Scales = definition.ScaleLevels?.Select(level => level.ScaleValue).ToArray();
                map.MapType = ToModelMapType(definition.MapType);
                // Each bookmark's name is copied, along with the X, Y and Z bounds of its
                // definition's Location.
                map.Bookmarks = arcgisMap.GetBookmarks().Select(bm =>
                {
                    Model.Additional.SpatialBookmark b = new Model.Additional.SpatialBookmark() { Name = bm.Name };
                    var bample = bm.GetDefinition();
                    b.XMin = bample.Location.XMin;
                    b.XMax = bample.Location.XMax;
                    b.YMin = bample.Location.YMin;
                    b.YMax = bample.Location.YMax;
                    b.ZMin = bample.Location.ZMin;
                    b.ZMax = bample.Location.ZMax;
                    return b;
                }).ToArray();

                // The flattened list also yields layers nested inside group layers. LayerMapper
                // may return null entries for a layer, and those are dropped.
                foreach (Layer l in arcgisMap.GetLayersAsFlattenedList())
                {
                    var layers = new LayerMapper().GetLayer(messageHandler, l, getIdByUri, null);
                    map.Layers.AddRange(layers.Where(ly => ly != null));
                }

                // Standalone tables go into the same Layers list as the map layers, after all of
                // them.
                foreach (StandaloneTable l in arcgisMap.StandaloneTables)
                {
                    Model.BaseLayer layer = new TableMapperService().GetTable(l, getIdByUri);
                    map.Layers.Add(layer);
                }

                // This runs only after both loops have finished, so it sees the complete list of
                // layers and tables.
                map.UpdateLayerDepthFirstNr();
            });

            return map;
        }
        /// <summary>
        /// Blocking form of GetMapAsync. It fills the same fields in the same order, then waits on
        /// GetResult for the queued part to finish.
        /// </summary>
        public Model.Map GetMap(IMessageHandler messageHandler, ArcGIS.Desktop.Mapping.Map arcgisMap, ApiPro api, Func<string, Guid> getIdByUri)
        {
            Model.Map map = new Model.Map();
            map.Name = arcgisMap.Name;
            map.UpdateTimeUtcUnixTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
            map.Uri = arcgisMap.URI;
            map.Version = "UNKNOWN";
            map.NormalisedUrl = map.Uri.ToLower();
            map.Id = getIdByUri.Invoke(arcgisMap.URI);
            map.ReferenceScale = arcgisMap.ReferenceScale;
            map.ProMapUnitsConversionFactor = arcgisMap.SpatialReference?.Unit?.ConversionFactor;
            map.Units = Model.Additional.EsriUnitHelper.MapStringToEsriUnits(arcgisMap.SpatialReference?.Unit?.Name);
            map.ProMapUnitsUnitType = (Model.Additional.UnitType?)arcgisMap.SpatialReference?.Unit?.UnitType; ;
            map.ProMapUnitsFactoryCode = arcgisMap.SpatialReference?.Unit?.FactoryCode;
            map.Bookmarks = new Model.Additional.SpatialBookmark[0];
            map.MapType = Shared.Enums.MapType.ProMap2D;
            if (arcgisMap.SpatialReference != null)
            {
                map.SpatialReference = new Model.Additional.SpatialReference() { Wkid = arcgisMap.SpatialReference.Wkid, Wkt = arcgisMap.SpatialReference.Wkt };
            }

            ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
            {
                SetMapExtent(map, arcgisMap, api);

                CIMMap definition = arcgisMap.GetDefinition();
                map.ProIsUseServiceLayerIDs = definition.UseServiceLayerIDs;
                map.Scales = definition.ScaleLevels?.Select(level => level.ScaleValue).ToArray();
                map.MapType = ToModelMapType(definition.MapType);
                map.Bookmarks = arcgisMap.GetBookmarks().Select(bm =>
                {
                    Model.Additional.SpatialBookmark b = new Model.Additional.SpatialBookmark() { Name = bm.Name };
                    var bample = bm.GetDefinition();
                    b.XMin = bample.Location.XMin;
                    b.XMax = bample.Location.XMax;
                    b.YMin = bample.Location.YMin;
                    b.YMax = bample.Location.YMax;
                    b.ZMin = bample.Location.ZMin;
                    b.ZMax = bample.Location.ZMax;
                    return b;
                }).ToArray();

                foreach (Layer l in arcgisMap.GetLayersAsFlattenedList())
                {
                    var layers = new LayerMapper().GetLayer(messageHandler, l, getIdByUri, null);
                    map.Layers.AddRange(layers.Where(ly => ly != null));
                }

                foreach (StandaloneTable l in arcgisMap.StandaloneTables)
                {
                    Model.BaseLayer layer = new TableMapperService().GetTable(l, getIdByUri);
                    map.Layers.Add(layer);
                }

                // This runs only after the layers and tables have all been added.
                map.UpdateLayerDepthFirstNr();
            }).GetAwaiter().GetResult();

            return map;
        }

        /// <summary>
        /// The model's name of a Pro map type: a 2D map is ProMap2D, the others keep their Pro name after "Pro".
        /// </summary>
        private static Shared.Enums.MapType ToModelMapType(ArcGIS.Core.CIM.MapType mapType)
        {
            switch (mapType)
            {
                case ArcGIS.Core.CIM.MapType.Scene:
                    return Shared.Enums.MapType.ProScene;
                case ArcGIS.Core.CIM.MapType.Basemap:
                    return Shared.Enums.MapType.ProBasemap;
                case ArcGIS.Core.CIM.MapType.NetworkDiagram:
                    return Shared.Enums.MapType.ProNetworkDiagram;
                case ArcGIS.Core.CIM.MapType.ContainmentMap:
                    return Shared.Enums.MapType.ProContainmentMap;
                // Any CIM map type not listed above, including an ordinary map, falls back to
                // ProMap2D.
                default:
                    return Shared.Enums.MapType.ProMap2D;
            }
        }

        /// <summary>
        /// Runs the same steps as SetMapExtent, but inside its own queued task, so it can be
        /// awaited from outside the Pro worker thread.
        /// </summary>
        public async Task SetMapExtentAsync(Model.Map map, ArcGIS.Desktop.Mapping.Map arcgisMap, ApiPro api)
        {
            await QueuedTask.Run(() =>
            {
                // The full extent sets both the working extent and the initial extent. If the
                // envelope is null, all four bounds become null.
                Envelope mapExtend = arcgisMap.CalculateFullExtent();
                map.Units = Model.Additional.EsriUnitHelper.MapStringToEsriUnits(arcgisMap.SpatialReference?.Unit?.Name);
                map.XMin = map.InitialXMin = mapExtend?.XMin;
                map.XMax = map.InitialXMax = mapExtend?.XMax;
                map.YMin = map.InitialYMin = mapExtend?.YMin;
                map.YMax = map.InitialYMax = mapExtend?.YMax;

                // Each current bound falls back to the full-extent bound on its own when the view
                // extent or that coordinate is missing. For example, with a full-extent XMin of
                // 100, CurrentXMin is 100 if MapViewExtend is null, and 250 if its XMin is 250.
                map.CurrentXMin = api.MapViewExtend?.XMin == null ? map.XMin : api.MapViewExtend?.XMin;
                map.CurrentXMax = api.MapViewExtend?.XMax == null ? map.XMax : api.MapViewExtend?.XMax;
                map.CurrentYMin = api.MapViewExtend?.YMin == null ? map.YMin : api.MapViewExtend?.YMin;
                map.CurrentYMax = api.MapViewExtend?.YMax == null ? map.YMax : api.MapViewExtend?.YMax;

            });
        }
        /// <summary>
        /// Performs no thread switch of its own. In this class it is called only from inside
        /// QueuedTask.Run, where the Pro calls it makes are allowed.
        /// </summary>
        public void SetMapExtent(Model.Map map, ArcGIS.Desktop.Mapping.Map arcgisMap, ApiPro api)
        {
            // Computes the full extent of the map, and also refreshes Units from the map's spatial
            // reference.
            Envelope mapExtend = arcgisMap.CalculateFullExtent();
            map.Units = Model.Additional.EsriUnitHelper.MapStringToEsriUnits(arcgisMap.SpatialReference?.Unit?.Name);
            map.XMin = map.InitialXMin = mapExtend?.XMin;
            map.XMax = map.InitialXMax = mapExtend?.XMax;
            map.YMin = map.InitialYMin = mapExtend?.YMin;
            map.YMax = map.InitialYMax = mapExtend?.YMax;

            // Each current bound prefers the matching bound of the ApiPro view extent and
            // otherwise uses the full-extent value just set.
            map.CurrentXMin = api.MapViewExtend?.XMin == null ? map.XMin : api.MapViewExtend?.XMin;
            map.CurrentXMax = api.MapViewExtend?.XMax == null ? map.XMax : api.MapViewExtend?.XMax;
            map.CurrentYMin = api.MapViewExtend?.YMin == null ? map.YMin : api.MapViewExtend?.YMin;
            map.CurrentYMax = api.MapViewExtend?.YMax == null ? map.YMax : api.MapViewExtend?.YMax;
         
        }

        /// <summary>
        /// Reloads the Pro maps first, then refreshes the extents of the given model maps on one
        /// queued task.
        /// </summary>
        public async Task SynchroniseMapExtent(ApiPro api, List<ArcGIS.Desktop.Mapping.Map> _ProMapCache, List<Model.Map> mapsModel)
        {
            try
            {
                List<ArcGIS.Desktop.Mapping.Map> maps = await this.GetProMapsAsync(_ProMapCache);
                _ProMapCache = maps;
                // When mapsModel is null, only the reload happens.
                if (mapsModel != null)
                {
                    await QueuedTask.Run(() =>
                    {
                        mapsModel.ForEach(m =>
                        {
                            // URIs are compared exactly, case included. A model map with no
                            // matching Pro map keeps its old extent.
                            var proMap = maps.FirstOrDefault(pm => string.Equals(m.Uri, pm.URI));
                            if (proMap != null)
                                SetMapExtent(m, proMap, api);
                        });
                    });

                }
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so callers get no exception from this
                // method, including from the reload.
                _Logger.Error("SynchroniseMapExtent: " + e.Message);
            }
        }
    }
}
