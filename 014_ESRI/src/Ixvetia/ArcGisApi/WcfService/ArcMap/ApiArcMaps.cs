using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap
{
    /// <summary>
    /// API for ArcGis, where all methods... are implemented. 
    /// </summary>
    public class ApiArcMaps : Model.Api
    {
        #region Members

        private bool _IsStopped;

        /// <summary>
        /// Indicator if it is the first time, when the synchronisation of the toc happend and the timer is running.
        /// </summary>
        private bool _FirstTimeTocSynchronised;

        /// <summary>
        /// Indicator if the synchronisation of maps are currently running.
        /// </summary>
        private bool _MapSynchronisationRunning;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialise a new instance of the <see cref="ApiArcMaps"/> class.
        /// </summary>
        /// <param name="container">Unity Container.</param>
        /// <param name="messageHandler">MessageHandler.</param>
        public ApiArcMaps(IUnityContainer container, IMessageHandler messageHandler) : base(container, ConnectorType.ArcMap, messageHandler)
        {
            _WorkflowType = WorkflowType.WorkflowDirect;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the uri of the selected map.
        /// </summary>
        public override string SelectedMapUri
        {
            get
            {
                try
                {
                    // The map uri is the document id followed by the title without a trailing
                    // ".mxd", matched case-insensitively; for a title "Roads.MXD" the suffix
                    // "Roads" is appended to the id.
                    string base_url = Document?.ID?.Value;
                    string title = Document?.Title;
                    if (base_url == null || title == null)
                    {
                        return null;
                    }

                    if (title.ToLower().EndsWith(".mxd"))
                    {
                        title = title.Substring(0, (title.Length - ".mxd".Length));
                    }

                    return (base_url + title);
                }
                catch (Exception)
                {
                    // Reading document properties can throw through COM while ArcMap is closing; a
                    // null uri is returned then, the same as when no document is open.
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the message handler.
        /// </summary>
        public IMessageHandler MessageHandler { get; set; }

        /// <summary>
        /// Gets or sets the ArcMap application instance.
        /// </summary>
        public IApplication Application { get; set; }

        /// <summary>
        /// Gets the MxDocument of the current ArcMap process.
        /// </summary>
        public IMxDocument MXDocument
        {
            get
            {
                if (Application != null)
                    return Application.Document as IMxDocument;
                return null;
            }
        }

        /// <summary>
        /// Gets the Document of the current ArcMap process.
        /// </summary>
        public IDocument Document
        {
            get
            {
                if (Application != null)
                    return Application.Document;
                return null;
            }
        }

        /// <summary>
        /// Gets the ActiveView  of the current ArcMap process.
        /// </summary>
        public IActiveView ActiveView
        {
            get
            {
                // get the active view 
                if (MXDocument != null)
                    return MXDocument.ActivatedView;
                return null;
            }
        }

        public IEnvelope MapViewExtend
        {
            get
            {
                if (ActiveView != null)
                    return ActiveView.Extent;
                return null;
            }
        }

        public IMap Map
        {
            get
            {
                if (ActiveView != null)
                    return ActiveView.FocusMap;
                return null;
            }
        }

        public TaskFactory StaTaskFactory { get; set; }

        #endregion

        #region Map Synchronisation

        private int nrSynchronisedTimer;

        private Timer _MapSynchronisationTimer = new Timer();

        private bool _IsSynchronising;

        /// <summary>
        /// Start MapSynchronisation (via timer) and calculates the active map for the mobile app.
        /// </summary>
        public override void Start()
        {
            _IsStopped = false;
            if (_MapSynchronisationTimer != null)
            {
                // With a zero or negative refresh time the handler is never attached, so no
                // periodic synchronisation happens and the model only changes through document and
                // TOC events.
                if (Configuration.RefreshArcMapConnectorMapMs.TotalMilliseconds > 0)
                {
                    _MapSynchronisationTimer.AutoReset = true;
                    _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorMapMs.TotalMilliseconds;
                    // The handler is detached first, so starting again after a stop attaches it
                    // only once; then the timer is started.
                    _MapSynchronisationTimer.Elapsed -= _MapSynchronisationTimer_Elapsed;
                    _MapSynchronisationTimer.Elapsed += _MapSynchronisationTimer_Elapsed;
                    _MapSynchronisationTimer.Start();
                }
            }
        }

        /// <summary>
        /// Called when the <see cref="_MapSynchronisationTimer"/> elapsed. Synchornise the ArcMap maps with the syste, model and the mobile app.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _MapSynchronisationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A value of zero or below disables synchronisation on each tick even when the handler
            // is already attached.
            if(Configuration.RefreshArcMapConnectorMapMs.TotalMilliseconds<=0)
                return;
            // The interval is re-read on every tick, so a changed configuration value takes effect
            // from the next period without restarting the timer.
            _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorMapMs.TotalMilliseconds;
            // This flag is a plain bool checked and set without a lock, so it only skips ticks
            // that overlap in time; two ticks reaching this line together can both pass.
            if (_MapSynchronisationRunning)
            {
                _Logger.Debug("ArcGis Maps -> MapSynchronisationTimer_Elapsed(): Still synching -> skip.");
                return;
            }

            _MapSynchronisationRunning = true;
            try
            {
                if (!_FirstTimeTocSynchronised)
                {
                    this.TocOrMapsOrContentChanged();
                    nrSynchronisedTimer = 0;
                }

                // The counter is reset to 0 after every forced resync, so with AutoReset every
                // fourth tick re-reads the TOC and the three ticks between only resynchronise
                // maps; the very first tick resyncs the TOC and then starts counting from 1.
                if (++nrSynchronisedTimer > 3)
                {
                    // force re-sync of Toc.
                    this.TocOrMapsOrContentChanged();
                    nrSynchronisedTimer = 0;
                    _FirstTimeTocSynchronised = true;
                }
                else
                {
                    // Update system model when ArcMaps model changes.
                    _FirstTimeTocSynchronised = true;
                    SynchroniseMaps();
                }
            }
            catch (Exception ep)
            {
                MessageHandler.ShowMessage(ep.Message + " (MapSynchronisationTimer_Elapsed())", MessageType.Error);
            }

            // The flag is cleared after the catch rather than in a finally block, so only
            // exceptions caught above leave it reset; the catch covers every exception type, so
            // the next tick can still run.
            _MapSynchronisationRunning = false;
        }

        /// <summary>
        /// Stop MapSynchronisation
        /// </summary>
        public override void Stop()
        {
            // Setting this makes both map model getters return the last cached maps without
            // reading ArcMap again.
            _IsStopped = true;
            if (_MapSynchronisationTimer != null)
            {
                _MapSynchronisationTimer.Stop();
            }
        }

        #endregion

        #region Listeners

        /// <summary>
        /// Changed when ArcMaps (ArcMap.DocumentEvents_Event.OpenDocument) triggers the OpenDocument event.
        /// </summary>
        public void OnOpenDocument()
        {
            // The service layer ids are checked before the TOC is re-read, so the resync and the
            // MapChanged event see the document after this check.
            _ServiceLayerIdsEnforcer.ServiceIdsAreOk();

            TocOrMapsOrContentChanged();
            MapsChanged(MapChangedEventType.MapChanged);
        }

        /// <summary>
        /// Changed when ArcMaps (ArcMap.DocumentEvents_Event.ActiveViewChanged) triggers the ActiveViewChanged event.
        /// </summary>
        public void OnDocActiveViewChanged()
        {
        }

        /// <summary>
        /// Changed when ArcMaps (ArcMap.DocumentEvents_Event.CloseDocument) triggers the CloseDocument event.
        /// </summary>
        public void OnClosedDocument()
        {
            MapsChanged(MapChangedEventType.MapClosed);
        }

        /// <summary>
        /// Changed when ArcMaps (ArcMap.DocumentEvents_Event.NewDocument) triggers the NewDocument event.
        /// </summary>
        public void OnNewDocument()
        {
            // The map model is rebuilt before clients are notified, so a client reacting to
            // MapChanged reads the new document rather than the cached one.
            SynchroniseMaps();
            MapsChanged(MapChangedEventType.MapChanged);
        }

        /// <summary>
        /// Changed when ArcMaps (ArcMap.DocumentEvents_Event.OnSaveDocument) triggers the OnSaveDocument event.
        /// </summary>
        public void OnDocumentSaved()
        {
            // Resynchronising first keeps the cached model in step with the saved document before
            // MapSaved is sent.
            SynchroniseMaps();
            MapsChanged(MapChangedEventType.MapSaved);
        }

        /// <summary>
        /// Changed when ArcMaps (ArcMap.ITOCControlEvents_OnAfterItemAddedEvent) triggers the OnItemAdded event.
        /// </summary>
        /// <param name="item"></param>
        public void OnTocItemAdded(object item)
        {
            TocOrMapsOrContentChanged();
        }

        /// <summary>
        /// Changed when ArcMaps (ArcGis.ITOCControlEvents_OnAfterItemDeletedEvent) triggers the OnAfterItemDeleted event.
        /// </summary>
        /// <param name="item"></param>
        public void OnTocItemDeleted(object item)
        {
            TocOrMapsOrContentChanged();
        }

        /// <summary>
        /// Changed when ArcMaps (ArcGis.ITOCControlEvents_OnAfterItemReorderedEvent) triggers the OnAfterItemReordered event
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        public void OnTocItemReordered(object item, int index)
        {
            TocOrMapsOrContentChanged();
        }

        /// <summary>
        /// Changed when ArcMaps (ArcGis.ITOCControlEvents_OnAfterItemReorderedEvent) triggers the OnAfterItemReordered event
        /// </summary>
        public void OnTocContentsChanged()
        {
            TocOrMapsOrContentChanged();
        }

        /// <summary>
        /// Changed when ArcMaps (ArcGis.DocumentEvents_OnBeforeCloseDocumentEvent) triggers the OnBeforeCloseDocumentEvent event.
        /// </summary>
        public bool OnBeforeCloseDocument()
        {
            // return false => do normal process.
            return false;
        }

        #endregion

        #region Event Senders

        /// <inheritdoc />
        public override void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID)
        {
            // Send toggle Event to all ArcGis windows and Clients.
            _UnityContainer.Resolve<DuplexService>().AddEvent(type, eventType, eventID);
        }

        #endregion

        #region API

        protected override bool CheckMapNameNeedsSortServiceIds(Model.Map map)
        {
            // The message is logged before the check runs, so it appears on every call whether or
            // not sorting turns out to be needed.
            _Logger.Debug($"{Configuration.ProcessId} LayerIds of {map?.Name} are not sorted -> Sort needed");
            return _ServiceLayerIdsEnforcer.CheckMapNameNeedsSortServiceIds(MessageHandler, Document, MXDocument, map);
        }

        protected override async Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Model.Map map)
        {
            _Logger.Debug($"{Configuration.ProcessId} LayerIds of {map?.Name} are not sorted -> Sort needed");
            return _ServiceLayerIdsEnforcer.CheckMapNameNeedsSortServiceIds(MessageHandler, Document, MXDocument, map);
        }

        protected override Task MakeLayersUniqueAsync(Model.Map map,
            List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            return new LayerIdentifierUniquenessEnforcer().MakeLayersUniqueAsync(
                MessageHandler,
                Document,
                MXDocument,
                map,
                layerIdentifiers,
                layerIdentifiersNotUnique);
        }

        protected override void MakeLayersUnique(Model.Map map,
           List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            new LayerIdentifierUniquenessEnforcer().MakeLayersUnique(
                MessageHandler,
                Document,
                MXDocument,
                map,
                layerIdentifiers,
                layerIdentifiersNotUnique);
        }

        private readonly ServiceSortedLayerIdsEnforcer _ServiceLayerIdsEnforcer = new ServiceSortedLayerIdsEnforcer();
        private readonly LayerIdentifierUniquenessEnforcer _LayerIdentifierUniquenessEnforcer = new LayerIdentifierUniquenessEnforcer();
        protected override void LayersAreUnique(Model.Map map)
        {
            _LayerIdentifierUniquenessEnforcer.LayersAreUnique(map);
        }

        private object _LastMapLock = new object();

        /// <summary>
        /// Gets the synchroniased map model.
        /// </summary>
        /// <returns></returns>
        public override async Task<SynchronizedCollection<Model.Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew,
            bool enforceSynchronisation = false)
        {
            // When a cached model exists and only a first load was requested, ArcMap is not
            // queried at all; the cache may be null before the first successful run, and then
            // loading continues.
            if (onlySynchroniseWhenNew && _LastSynchronisedMaps != null)
            {
                return _LastSynchronisedMaps;
            }

            if (_IsStopped)
            {
                // Only return currently servable maps.
                return _LastSynchronisedMaps;
            }

            try
            {
                // Ignore all calls, when still in synchronisation.
                if (_IsSynchronising && !enforceSynchronisation)
                {
                    return _LastSynchronisedMaps;
                }

                _IsSynchronising = true;
                _Logger.Debug($"{Configuration.ProcessId} ArcMaps -> API.Maps.GetSynchronisedMapModelAsync() called and reloading.");
                // A fresh collection is built and only assigned to the cache after every map was
                // mapped, so a failure part way leaves the previous cache intact.
                var maps = new SynchronizedCollection<Model.Map>();
                
                // Configure map
                if (StaTaskFactory != null)
                {
                    // The ArcObjects calls run on the STA task factory because ArcMap COM objects
                    // expect to be used from their single-threaded apartment; the fallback below
                    // runs them on whichever thread calls this method.
                    await StaTaskFactory.StartNew(() =>
                    {
                        foreach (var arcMaps in new MapMapperService().GetArcMapMaps(Document, MXDocument))
                        {
                            // Get synchronised map model.
                            var mapModel = new MapMapperService().GetMap(MessageHandler, Document, MXDocument, arcMaps,
                                new ArcMapHelper().GetArcMapVersion(), GetIDByUri);

                            // Maps the mapper cannot convert come back as null and are left out,
                            // so the result can hold fewer maps than ArcMap has, or none.
                            if (mapModel != null)
                                maps.Add(mapModel);
                        }
                    });
                }
                else
                {
                    _Logger.Warn("Task Factory is NULL -> using async execution as fallback");
                    foreach (var arcMaps in new MapMapperService().GetArcMapMaps(Document, MXDocument))
                    {
                        _Logger.Debug("test3");
                        // Get synchronised map model.
                        var mapModel = new MapMapperService().GetMap(
                            MessageHandler, 
                            Document, 
                            MXDocument, 
                            arcMaps,
                            new ArcMapHelper().GetArcMapVersion(), 
                            GetIDByUri);

                        _Logger.Debug("test4");
                        if (mapModel != null)
                            maps.Add(mapModel);
                    }
                }

                _LastSynchronisedMaps = maps;
                _Logger.Debug($"{Configuration.ProcessId} ArcMaps API.Maps.GetSynchronisedMapModelAsync() ended. {maps?.Count} maps found");
                _IsSynchronising = false;
                return maps;
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
                _IsSynchronising = false;
                return _LastSynchronisedMaps;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                _IsSynchronising = false;
                // ArcMap is closing, but this object still exists, so skip.
                _Logger.Debug($"Not stopped COMException.: {ex.Message}:\n{ex.StackTrace}\nMay occure because of closing ArcMap.", ex);
                return _LastSynchronisedMaps;
            }
            catch (ApiException ex)
            {
                _IsSynchronising = false;
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
            catch (Exception ex)
            {
                _IsSynchronising = false;
                // Any other failure is wrapped in ApiException with the original message and stack
                // trace in the text, so callers only need to handle one exception type.
                throw new ApiException($"General Exception: {ex.Message}:\n{ex.StackTrace}", ex);
            }
        }

        /// <inheritdoc />
        public override SynchronizedCollection<Model.Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew,
            bool enforceSynchronisation = false)
        {
            if (onlySynchroniseWhenNew && _LastSynchronisedMaps != null)
            {
                return _LastSynchronisedMaps;
            }

            // The synchronous variant follows the same cache and stop rules as the async one, but
            // always runs the ArcObjects calls on the calling thread.
            if (_IsStopped)
            {
                // Only return currently servable maps.
                return _LastSynchronisedMaps;
            }

            try
            {
                // Ignore all calls, when still in synchronisation.
                if (_IsSynchronising && !enforceSynchronisation)
                {
                    return _LastSynchronisedMaps;
                }

                _IsSynchronising = true;
                _Logger.Debug($"{Configuration.ProcessId} ArcMaps -> API.Maps.GetSynchronisedMapModel() called and reloading.");
                var maps = new SynchronizedCollection<Model.Map>();

                // Configure map
                foreach (var arcMaps in new MapMapperService().GetArcMapMaps(Document, MXDocument))
                {
                    // Get synchronised map model.
                    var mapModel = new MapMapperService().GetMap(
                        MessageHandler,
                        Document,
                        MXDocument,
                        arcMaps,
                        new ArcMapHelper().GetArcMapVersion(),
                        GetIDByUri);

                    if (mapModel != null)
                        maps.Add(mapModel);
                }

                _LastSynchronisedMaps = maps;
                _Logger.Debug($"{Configuration.ProcessId} ArcMaps API.Maps.GetSynchronisedMapModel() ended. {maps?.Count} maps found");
                _IsSynchronising = false;
                return maps;
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
                _IsSynchronising = false;
                return _LastSynchronisedMaps;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                _IsSynchronising = false;
                // ArcMap is closing, but this object still exists, so skip.
                _Logger.Debug($"Not stopped COMException.: {ex.Message}:\n{ex.StackTrace}\nMay occure because of closing ArcMap.", ex);
                return _LastSynchronisedMaps;
            }
            catch (ApiException ex)
            {
                _IsSynchronising = false;
                throw ex;
            }
            catch (Exception ex)
            {
                _IsSynchronising = false;
                throw new ApiException($"General Exception: {ex.Message}:\n{ex.StackTrace}", ex);
            }
        }

        /// <summary>
        /// Synchronise maps via API.Maps.GetSynchronisedMapModel(false)
        /// </summary>
        public override void SynchroniseMaps()
        {
            try
            {
                // Passing false forces a reload even when a cache exists; errors are shown to the
                // user instead of thrown, because this runs from ArcMap event handlers and the
                // timer.
                GetSynchronisedMapModel(false);
            }
            catch (Exception ep)
            {
                MessageHandler.ShowMessage("SynchroniseMaps(): " + ep.Message + "\n\n" + ep.StackTrace, MessageType.Error);
            }
        }

        public override async Task SynchroniseMapExtent()
        {
            // This uses the cached model, so it throws if no synchronisation has ever completed
            // and the cache is still null.
            await new MapMapperService().SynchroniseMapExtent(this, _LastSynchronisedMaps.ToList());
        }
        #endregion
    }
}
