using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Globalisation.Helper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Map = Ixvetia.ArcGisApi.Model.Map;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service {
    public class MapMapperService {
        private static readonly log4net.ILog _Logger = new DefaultLoggerAdapter<MapMapperService>();
        /// <summary>
        /// Document title mapped to a Unix ms deadline for holding back the repeated
        /// multi-data-frame error.
        /// </summary>
        private static ConcurrentDictionary<string, long> _MoreOneDataFrameError = new ConcurrentDictionary<string, long>();
        private static readonly TimeSpan _MoreOneDataFrameErrorTimeoutMs = TimeSpan.FromSeconds(60);

        public List<IMap> GetArcMapMaps(IDocument document, IMxDocument mxdDocument) {
            _Logger.Debug($"{Configuration.ProcessId} ArcGis Map -> API.Maps.GetMaps() called. {mxdDocument?.Maps?.Count} maps in document.");

            List<IMap> maps = new List<IMap>();
            if (mxdDocument != null && mxdDocument.Maps != null) {
                for (int i = 0; i < mxdDocument.Maps.Count; i++) {
                    maps.Add(mxdDocument.Maps[i]);
                }
            }

            // With several data frames, the first call for a title throws. Further calls within 60
            // s return only the first frame and move the deadline forward, so steady polling never
            // throws again. A call after the deadline clears the entry and throws once more.
            if (maps.Count > 1) {
                // Without a title nothing is remembered, so every call throws.
                if (document != null && document.Title != null) {
                    //Prevent annoying error on ArcMap start
                    long epochTimeMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                    if (_MoreOneDataFrameError.ContainsKey(document.Title)) {
                        if (_MoreOneDataFrameError[document.Title] < epochTimeMs) {
                            _MoreOneDataFrameError.TryRemove(document.Title, out _);
                        }
                        else {
                            _MoreOneDataFrameError[document.Title] = epochTimeMs + (long)_MoreOneDataFrameErrorTimeoutMs.TotalMilliseconds;
                            //Take only the first valid dataframe
                            return maps.Take(1).ToList();
                        }
                    }
                    _MoreOneDataFrameError[document.Title] = epochTimeMs + (long)_MoreOneDataFrameErrorTimeoutMs.TotalMilliseconds;
                }

                throw new ApiException(GlobalisationHelper.LocaliseString("ARCMAP_MORE_ONE_DATAFRAME"));
            }

            return maps;
        }

        public Map GetMap(IMessageHandler messageHandler, IDocument document, IMxDocument mxDocument, IMap arcgisMap, string arcMapVersion, Func<string, Guid> getIdByUri) {
            Map mapModel = new Map();

            mapModel.Name = document.Title;
            // Removes a trailing ".mxd" in any case, e.g. "Parcels.MXD" becomes "Parcels".
            if (mapModel.Name.ToLower().EndsWith(".mxd")) {
                mapModel.Name = mapModel.Name.Substring(0, mapModel.Name.Length - 4);
            }

            mapModel.UpdateTimeUtcUnixTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);

            mapModel.ArcMapDataFrameName = arcgisMap.Name;


            // The document ID value is read dynamically; without it the map has no URI and null is
            // returned instead of a partial model.
            string currentApplicationUri = (dynamic)document?.ID?.Value;

            if (currentApplicationUri == null) {
                return null;
            }

            // The URI is the application ID plus the trimmed name, and the Id is derived from it,
            // so renaming the document changes the map Id.
            mapModel.Uri = currentApplicationUri + mapModel.Name;
            mapModel.Version = arcMapVersion;

            mapModel.NormalisedUrl = mapModel.Uri?.ToLower();

            // The URI is always set by this point; the empty fallback only guards the callback
            // against null.
            mapModel.Id = getIdByUri(mapModel.Uri ?? "");

            mapModel.ReferenceScale = arcgisMap.ReferenceScale;

            // Cast straight across, so EsriUnits must keep the same numeric values as the
            // ArcObjects unit enum.
            mapModel.Units = (EsriUnits)arcgisMap.MapUnits;
            mapModel.ArcMapDistanceUnits = (EsriUnits)arcgisMap.DistanceUnits;

            mapModel.ProIsUseServiceLayerIDs = null;

            mapModel.MapType = Shared.Enums.MapType.ArcMapMap2D;

            if (arcgisMap.SpatialReference != null) {
                mapModel.SpatialReference = new SpatialReference() {
                    Wkid = arcgisMap.SpatialReference.FactoryCode,
                };
            }

            IActiveView arcgisActiveView = (IActiveView)arcgisMap;
            // The scale list comes from the user-defined scales of the screen display, not from
            // the layers.
            IDisplayTransformationScales dispTrans = (IDisplayTransformationScales)arcgisActiveView.ScreenDisplay.DisplayTransformation;
            mapModel.Scales = Enumerable.Range(0, dispTrans.UserScaleCount).Select(
                x => dispTrans.GetUserScale(x)).ToArray();

            this.SetMapExtent(mapModel, mxDocument, arcgisMap);
            mapModel.Bookmarks = new MapMapperService().GetSpatialBookmarksFromArcMap(mxDocument, arcgisMap);

            foreach (var localLayer in new LayerMapperService().GetLayersFromDataframe(arcgisMap)) {
                mapModel.Layers.AddRange(new LayerMapperService().GetLayer(messageHandler, localLayer, null, null, arcgisMap, getIdByUri));
            }

            foreach (var localTable in new LayerMapperService().GetStandaloneTablesFromDataframe(arcgisMap)) {
                mapModel.Layers.Add(new TableMapperService().GetTable(localTable, arcgisMap, getIdByUri));
            }

            // Runs after every layer and table is added, so the depth-first numbering covers the
            // whole list.
            mapModel.UpdateLayerDepthFirstNr();

            return mapModel;
        }

        /// <summary>
        /// Updates the initial, current and total extents of a Map object.
        /// This method retrieves the initial extent, full extent, and current extent
        /// of the provided dataframe in ArcMap, and then it assigns the corresponding values
        /// to the provided Map object.
        /// The extents are represented by minimum and maximum X and Y coordinates,
        /// which define the spatial boundaries of the dataframe.
        /// </summary>
        /// <param name="map">The Map object to be updated with the extent information.</param>
        /// <param name="mxDocument">The current ArcMap document (IMxDocument) containing the dataframe.</param>
        /// <param name="arcgisMap">The dataframe (IMap) in ArcMap whose extents are being retrieved.</param>
        public void SetMapExtent(Map map, IMxDocument mxDocument, IMap arcgisMap) {
            //The initial extent of the Dataframe
            IEnvelope dataframeInitialExtent = new MapMapperService().GetInitialDataframeExtent(mxDocument, arcgisMap);

            //The extent of the data in the Dataframe
            IEnvelope dataframeTotalExtentData = new MapMapperService().GetDataframeExtent(mxDocument, true);

            //The current extent of the Dataframe
            IEnvelope dataframeCurrentExtent = new MapMapperService().GetDataframeExtent(mxDocument, false);

            // Total and current extents come from the document's focus map, not from arcgisMap,
            // so they only fit this frame when it is the focused one.
            map.XMin = dataframeTotalExtentData?.XMin;
            map.XMax = dataframeTotalExtentData?.XMax;
            map.YMin = dataframeTotalExtentData?.YMin;
            map.YMax = dataframeTotalExtentData?.YMax;

            map.CurrentXMin = dataframeCurrentExtent?.XMin;
            map.CurrentXMax = dataframeCurrentExtent?.XMax;
            map.CurrentYMin = dataframeCurrentExtent?.YMin;
            map.CurrentYMax = dataframeCurrentExtent?.YMax;

            map.InitialXMin = dataframeInitialExtent?.XMin;
            map.InitialXMax = dataframeInitialExtent?.XMax;
            map.InitialYMin = dataframeInitialExtent?.YMin;
            map.InitialYMax = dataframeInitialExtent?.YMax;
        }

        public async Task SynchroniseMapExtent(ApiArcMaps apiArcMaps, List<Map> mapsModel) {
            try {
                List<IMap> maps = new MapMapperService().GetArcMapMaps(apiArcMaps.Document, apiArcMaps.MXDocument);
                mapsModel?.ForEach(m => {
                    // Every model gets the extent of the first frame, which lines up only when
                    // there is a single frame.
                    IMap arcMap = maps.FirstOrDefault();
                    if (arcMap != null) {
                        new MapMapperService().SetMapExtent(m, apiArcMaps.MXDocument, arcMap);
                    }
                });
            }
            catch (Exception e) {
                _Logger.Error("SynchroniseMapExtent: " + e.Message);
            }
        }

        /// <summary>
        /// Gets the initial extent of an ArcGIS Map within an MxDocument by finding the corresponding map frame and retrieving its map bounds envelope.
        /// </summary>
        /// <param name="document">The ArcGIS document containing the map data.</param>
        /// <param name="pMap">The ArcGIS map for which to retrieve the initial extent.</param>
        /// <returns>An IEnvelope interface representing the initial extent of the ArcGIS Map, or null if the extent cannot be determined.</returns>
        public IEnvelope GetInitialDataframeExtent(IMxDocument document, IMap pMap) {
            IGraphicsContainer graphicsContainer = document.PageLayout as IGraphicsContainer;
            if (graphicsContainer == null) {
                return null;
            }

            IMapFrame mapframe = graphicsContainer.FindFrame(pMap) as IMapFrame;
            if (mapframe == null || mapframe.MapBounds == null) {
                return null;
            }

            return mapframe.MapBounds.Envelope;
        }

        /// <summary>
        /// Gets the extent of an ArcGIS document, either the active view extent or the full extent, depending on the provided flag.
        /// </summary>
        /// <param name="document">The ArcGIS document containing the map data.</param>
        /// <param name="useFullExtent">A flag indicating whether to use the full extent (true) or the active view extent (false).</param>
        /// <returns>An IEnvelope interface representing the extent of the ArcGIS document, either the active view extent or the full extent.</returns>
        public IEnvelope GetDataframeExtent(IMxDocument document, bool useFullExtent) {
            IActiveView focusView = (IActiveView)document.FocusMap;
            if (!useFullExtent) {
                // Extent is what is visible now; FullExtent covers all the data.
                return focusView.Extent;
            }

            return focusView.FullExtent;
        }

        /// <summary>
        /// Retrieves spatial bookmarks from ArcMap and converts them into a SpatialBookmark array.
        /// </summary>
        /// <returns>An array of SpatialBookmark objects.</returns>
        public SpatialBookmark[] GetSpatialBookmarksFromArcMap(IMxDocument document, IMap dataframe) {

            IMapBookmarks mapBookmarks = null;
            if (dataframe == null) {
                //Alt try document
                mapBookmarks = document.ActiveView as IMapBookmarks;
            }
            else {
                // A given frame is cast directly and throws if it does not support bookmarks; only
                // the active-view fallback can yield null.
                mapBookmarks = (IMapBookmarks)dataframe;
            }

            if (mapBookmarks == null) {
                throw new ApiException("Can't get spatial bookmarks!");
            }

            IEnumSpatialBookmark esriSpatialBookmarks = mapBookmarks.Bookmarks;
            esriSpatialBookmarks.Reset();

            // Only AOI bookmarks are read; bookmarks of any other kind are skipped.
            ISpatialBookmark spatialBookmark = esriSpatialBookmarks.Next();

            List<SpatialBookmark> bookmarks = new List<SpatialBookmark>();
            while (spatialBookmark != null) {
                IAOIBookmark aoiBookmark = spatialBookmark as IAOIBookmark;
                if (aoiBookmark != null) {
                    var bookmark = new SpatialBookmark();
                    bookmark.Name = aoiBookmark.Name;
                    bookmark.XMin = aoiBookmark.Location.XMin;
                    bookmark.XMax = aoiBookmark.Location.XMax;
                    bookmark.YMin = aoiBookmark.Location.YMin;
                    bookmark.YMax = aoiBookmark.Location.YMax;
                    // ArcMap bookmarks are two-dimensional here, so Z is NaN rather than zero.
                    bookmark.ZMin = double.NaN;
                    bookmark.ZMax = double.NaN;
                    bookmarks.Add(bookmark);
                }

                spatialBookmark = esriSpatialBookmarks.Next();
            }

            return bookmarks.ToArray();
        }
    }
}
