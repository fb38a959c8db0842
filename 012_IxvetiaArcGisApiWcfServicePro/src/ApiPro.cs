/*
 * Connects the shared map API model to a running ArcGIS Pro session. Start subscribes to Pro
 * project, map, layer and table events and starts a periodic timer. Each event handler queues a
 * resynchronisation on a task factory whose scheduler is created with a concurrency level of 1, so
 * queued jobs run one after another in arrival order. Synchronisation refreshes the list of Pro
 * maps held in _ProMapCache and converts each one into a model Map. The result is stored as the
 * last synchronised snapshot, which later calls may return. The layer-uniqueness and service-ID
 * checks read that same Pro map cache, so they rely on an earlier synchronisation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Timers;
using System.Collections.Concurrent;
using System.Threading;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Common;
using Ixvetia.Shared.Enums;
using Unity;
using ArcGIS.Desktop.Framework;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using Map = Ixvetia.ArcGisApi.Model.Map;
using MapRemovedEvent = ArcGIS.Desktop.Mapping.Events.MapRemovedEvent;

namespace Ixvetia.ArcGisApi.WcfService.Pro
{
    public class ApiPro : Ixvetia.ArcGisApi.Model.Api
    {        
        private static readonly TimeSpan ApiTimeOut = TimeSpan.FromSeconds(15);

        /// <summary>
        /// Set while a timer tick is working, so a tick that arrives before the previous one
        /// finishes returns at once; it is cleared after the try block, including when the tick
        /// failed.
        /// </summary>
        private bool _MapSynchronisationRunning = false;
        private readonly System.Timers.Timer _MapSynchronisationTimer = new System.Timers.Timer();
        /// <summary>
        /// Counts timer ticks since the last full TOC pass; on the tick that raises it above 3 a
        /// full pass runs and the count goes back to 0.
        /// </summary>
        private int nrSynchronisedTimer;
        /// <summary>
        /// Registered in Start and unregistered in Stop; both calls must use this same instance.
        /// </summary>
        private CommandInterceptorFilter commandInterceptor = new CommandInterceptorFilter();

        /// <summary>
        /// When false, event handlers and timer ticks skip resynchronisation, but OnProjectOpened,
        /// OnProjectClosed and OnProjectSaved still send their MapsChanged notifications.
        /// </summary>
        public bool UseAutomaticSynchronization { get; set; } = true;
        public WcfServerPro WcfServerPro 
        { 
            get => _wcfServerPro; 
            set => _wcfServerPro = value; 
        }

        /// <summary>
        /// Every RunAsync job goes through this factory, so handlers raised by ArcGIS events do not
        /// run their rebuilds at the same time.
        /// </summary>
        private readonly TaskFactory _backgroundTaskFactory = new System.Threading.Tasks.TaskFactory(new LimitedConcurrencyLevelTaskScheduler(1));
        /// <summary>
        /// We cache this to save time and give extended functionality in sorting
        /// </summary>
        private readonly ServiceLayerIdsEnforcer _ServiceLayerIdsEnforcer = new ServiceLayerIdsEnforcer();
        /// <summary>
        /// Used to make layer names and aliases unique
        /// </summary>
        private readonly LayerIdentifierUniquenessEnforcer _LayerIdentifierUniquenessEnforcer = new LayerIdentifierUniquenessEnforcer();
        /// <summary>
        /// Map cache in order to retrieve additional properties not contained in API because of duplex mode limit the size of the model
        /// </summary>
        public List<ArcGIS.Desktop.Mapping.Map> _ProMapCache = new List<ArcGIS.Desktop.Mapping.Map>();
        /// <summary>
        /// False until the first timer tick has run its full TOC pass.
        /// </summary>
        private bool _FirstTimeTocSynchronised;
        private WcfServerPro _wcfServerPro;
        /// <summary>
        /// Shared by both GetSynchronisedMapModel variants; while it is true, calls that are not
        /// enforced return the previous snapshot instead of rebuilding.
        /// </summary>
        private bool _IsSynchronising;

        public ApiPro(IUnityContainer unityContainer, IMessageHandler messageHandler)
            :base(unityContainer, ConnectorType.ArcgisPro, messageHandler)
        {
            _WorkflowType = WorkflowType.WorkflowDirect;
            // The handler is wired here, but the timer only starts in Start, and only when a
            // positive refresh time is configured.
            _MapSynchronisationTimer.Elapsed += _MapSynchronisationTimer_Elapsed;
            _Logger.Info("ArcGIS pro API initialised.");
        }

        public override void Start()
        {
            //Either TOC changes or Maps are added/removed
            ProjectOpenedEvent.Subscribe(OnProjectOpened);
            ProjectSavedEvent.Subscribe(OnProjectSaved);

            MapRemovedEvent.Subscribe(OnMapRemoved);
            LayersAddedEvent.Subscribe(OnLayersAdded);
            LayersRemovedEvent.Subscribe(OnLayersRemoved);
            ActiveMapViewChangedEvent.Subscribe(OnActiveMapChanged);
            MapMemberPropertiesChangedEvent.Subscribe(OnMapMemberChanged);
            MapPropertyChangedEvent.Subscribe(OnMapChanged);
            ProjectClosedEvent.Subscribe(OnProjectClosed);
            StandaloneTablesAddedEvent.Subscribe(OnTablesChanged);
            StandaloneTablesRemovedEvent.Subscribe(OnTablesChanged);
            LayersMovedEvent.Subscribe(OnLayersMoved);

            // From here on the filter sees each command Pro is about to run.
            FrameworkApplication.RegisterCustomizationFilter(commandInterceptor);

            // periodic resynchronisation; a refresh time of zero or less leaves it off
            if (Configuration.RefreshArcMapConnectorProMs.TotalMilliseconds > 0)
            {
                _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorProMs.TotalMilliseconds;
                _MapSynchronisationTimer.Start();
            }
        }
        
        public override void Stop()
        {
            //Either TOC changes or Maps are added/removed
            ProjectOpenedEvent.Unsubscribe(OnProjectOpened);
            ProjectSavedEvent.Unsubscribe(OnProjectSaved);
            MapRemovedEvent.Unsubscribe(OnMapRemoved);
            LayersAddedEvent.Unsubscribe(OnLayersAdded);
            LayersRemovedEvent.Unsubscribe(OnLayersRemoved);
            ActiveMapViewChangedEvent.Unsubscribe(OnActiveMapChanged);
            MapMemberPropertiesChangedEvent.Unsubscribe(OnMapMemberChanged);
            MapPropertyChangedEvent.Unsubscribe(OnMapChanged);
            ProjectClosedEvent.Unsubscribe(OnProjectClosed);
            StandaloneTablesAddedEvent.Unsubscribe(OnTablesChanged);
            StandaloneTablesRemovedEvent.Unsubscribe(OnTablesChanged);
            LayersMovedEvent.Unsubscribe(OnLayersMoved);

            FrameworkApplication.UnregisterCustomizationFilter(commandInterceptor);

            // Inform all connectors that we stop and the connectors can unsubscribe themselves
            // for the clientside events
            SendEventToAll(ConnectorType.ArcgisPro, EventType.ApiStopped, Guid.Empty);

            if (_MapSynchronisationTimer != null)
            {
                _MapSynchronisationTimer.Stop();
            }
        }

        #region Event Processors
        public void OnActiveMapChanged(ActiveMapViewChangedEventArgs e)
        {
        }
        /// <summary>
        /// A map member has been added / removed or content has been changed.
        /// </summary>
        /// <param name="e"></param>
        public void OnMapChanged(MapPropertyChangedEventArgs e)
        {
            _Logger.Debug("OnMapChanged");
            // Returns at once; the rebuild runs later on the background factory, after any jobs
            // already queued there.
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });
        }

        /// <summary>
        /// The event arguments are never read, so callers may pass null.
        /// </summary>
        public void OnProjectOpened(ProjectEventArgs e)
        {
            _Logger.Debug("OnProjectOpened");
            // Runs on the calling thread, before the job is queued.
            _ServiceLayerIdsEnforcer.ServiceIdsAreOk();
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
                // Sent only after the awaited rebuild has finished, so the notification follows
                // the new model.
                MapsChanged(MapChangedEventType.Initialised);
            });
        }
        
        public void OnProjectClosed(ProjectEventArgs e)
        {
            _Logger.Debug("OnProjectClosed");
            RunAsync(() =>
            {
                // Inform clients that all maps are deleted
                MapsChanged(MapChangedEventType.Deleted);
                if (UseAutomaticSynchronization)
                {
                    SynchroniseMaps();
                }
                // Keeps the single background worker busy for 250 ms, so the next queued job
                // starts no earlier than that.
                Thread.Sleep(250);
            });
            
        }

        public void OnProjectSaved(ProjectEventArgs e)
        {
            _Logger.Debug("OnProjectSaved");
            RunAsync(() =>
            {
                if (UseAutomaticSynchronization)
                {
                    SynchroniseMaps();
                }
                // Sent after the blocking rebuild above has returned.
                MapsChanged(MapChangedEventType.Saved);
            });
        }

        public void OnMapRemoved(MapRemovedEventArgs e)
        {
            _Logger.Debug("OnMapRemoved");
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });
        }

        public void OnMapMemberChanged(MapMemberPropertiesChangedEventArgs e)
        {
            _Logger.Debug("OnMapMemberChanged");
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });
        }

        public void OnLayersAdded(LayerEventsArgs e)
        {
            _Logger.Debug("OnLayersAdded");
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });
        }

        public void OnLayersRemoved(LayerEventsArgs e)
        {
            _Logger.Debug("OnLayersRemoved");
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });

        }

        public void OnLayersMoved(LayerEventsArgs e)
        {
            _Logger.Debug("OnLayersMoved");
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });
        }

        public void OnTablesChanged(StandaloneTableEventArgs obj)
        {
            _Logger.Debug("OnTablesChanged");
            RunAsync(async () =>
            {
                if (UseAutomaticSynchronization)
                {
                    await TocOrMapsOrContentChangedAsync();
                }
            });
        }
        
        private void RunAsync(Action action)
        {
            _backgroundTaskFactory.StartNew(action);
        }

        /// <summary>
        /// Queued on the single-threaded factory; the worker stays busy until the asynchronous work
        /// has completed, and failures are shown instead of being lost.
        /// </summary>
        private void RunAsync(Func<Task> action)
        {
            _backgroundTaskFactory.StartNew(() =>
            {
                try
                {
                    // Task.Run starts the delegate under the default scheduler, so its awaits
                    // resume on the thread pool. Without it they would be queued to the factory's
                    // scheduler, whose worker is blocked here by GetResult.
                    Task.Run(action).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    // Message and stack trace are shown to the user, and the worker then moves on
                    // to the next queued job.
                    MessageHandler.ShowMessage(ex.Message + "\n\n" + ex.StackTrace);
                }
            });
        }

        public override void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID)
        {
            // Resolves the DuplexService from the container on every call and queues the event
            // there; Stop uses this with Guid.Empty.
            _UnityContainer.Resolve<DuplexService>().AddEvent(type, eventType, eventID);
        }

        
        public override async Task SynchroniseMapExtent()
        {
            // ToList hands the mapper its own copy of the last snapshot, together with the Pro
            // maps from the same synchronisation.
            await new MapMapperService().SynchroniseMapExtent(this, this._ProMapCache, _LastSynchronisedMaps.ToList());
        }

        #endregion

        #region Timer Event Processors

        private void _MapSynchronisationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A refresh time of zero or less turns each tick into a no-op, while the timer itself
            // keeps firing at its last interval.
            if (Configuration.RefreshArcMapConnectorProMs.TotalMilliseconds <= 0)
            {
                return;
            }
            // Reassigned on every tick, so a changed refresh time applies from the next interval
            // on.
            _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorProMs.TotalMilliseconds;
            if (_MapSynchronisationRunning)
            {
                _Logger.Debug("ArcGis Pro -> MapSynchronisationTimer_Elapsed(): Still synching -> skip.");
                return;
            }

            _MapSynchronisationRunning = true;

            try
            {
                if (UseAutomaticSynchronization)
                {
                    // Trace: on tick 1 the full pass runs here and the counter is reset, then
                    // raised to 1, so SynchroniseMaps also runs in the else. Ticks 2 and 3 only
                    // call SynchroniseMaps. Tick 4 (counter 4) runs the full pass and resets the
                    // counter, so from then on every fourth tick is a full pass.
                    if (!_FirstTimeTocSynchronised)
                    {
                        TocOrMapsOrContentChanged();
                        // Important to set it to 0 because otherwise it's 3 at the end of this if
                        // statement and the else will be executed. The 5 second will get skipped
                        nrSynchronisedTimer = 0;
                    }
                    
                    if (++nrSynchronisedTimer > 3)
                    {
                        TocOrMapsOrContentChanged();
                        nrSynchronisedTimer = 0;
                        _FirstTimeTocSynchronised = true;
                    }
                    else
                    {
                        _FirstTimeTocSynchronised = true;
                        SynchroniseMaps();
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is shown and swallowed, so the flag below is still reset and later
                // ticks continue.
                MessageHandler.ShowMessage(ex.Message + " (MapSynchronisationTimer_Elapsed())");
            }
            _MapSynchronisationRunning = false;
        }
        #endregion

        #region Mapping
        public override string SelectedMapUri
        {
            get
            {
                // Null when no map view is active or the active view has no map.
                return MapView.Active?.Map?.URI;
            }
        }

        /// <summary>
        /// The current extend of the mapview. ONLY FOR CONVENIENCE THIS IS NO PART OF THE API
        /// </summary>
        public Envelope MapViewExtend
        {
            get
            {
                // Null when no map view is active.
                return MapView.Active?.Extent;
            }
        }

        /// <summary>
        /// The synchronisation process in bulk at once to minimise the ArcGIS exceptions.
        /// </summary>
        /// <returns>A synchronised collection with the Maps, the collection contains the MapService as reference owner. Make sure that you synchronise the MapServer object tree down to the Metadata API within this transaction</returns>
        public override async Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisation = false)
        {
            // With onlySynchroniseWhenNew, any existing snapshot is returned unchanged, even if
            // Pro has changed since it was built.
            if (onlySynchroniseWhenNew && _LastSynchronisedMaps != null)
            {
                return _LastSynchronisedMaps;
            }
            try
            {
                // While another rebuild is in progress, this call returns the previous snapshot as
                // it stands; enforceSynchronisation skips this check and starts a second rebuild
                // alongside the first.
                if (_IsSynchronising && !enforceSynchronisation)
                {
                    return _LastSynchronisedMaps;
                }
                _IsSynchronising = true;
                _Logger.Debug($"{Configuration.ProcessId} ArcGis Pro -> API.Maps.GetSynchronisedMapModelAsync() called and reloading.");
                var synchronizedCollection = new SynchronizedCollection<Map>();
                // The old cache is passed in and the returned list replaces it; the
                // layer-uniqueness and sort checks later read this new list.
                this._ProMapCache = await new MapMapperService().GetProMapsAsync(this._ProMapCache);
                foreach (var map in _ProMapCache)
                {
                    var mapService = await new MapMapperService().GetMapAsync(MessageHandler, map, this, GetIDByUri);
                    // Pro maps for which the mapper returns null are left out, so the model may
                    // hold fewer maps than the cache.
                    if (mapService != null) synchronizedCollection.Add(mapService);
                }
                // The snapshot is replaced only after every map has been converted, so a failure
                // leaves the previous snapshot in place.
                _LastSynchronisedMaps = synchronizedCollection;
                _Logger.Debug($"{Configuration.ProcessId} ArcGis Pro -> API.Maps.GetSynchronisedMapModelAsync() ended. {synchronizedCollection?.Count} maps found");
                _IsSynchronising = false;
                return synchronizedCollection;
            }
            catch (Exception ex)
            {
                // The flag is cleared before rethrowing so that a later call can rebuild; the
                // original exception is kept as the inner exception.
                _IsSynchronising = false;
                throw new Shared.Exceptions.ApiException(string.Format(ex.Message), ex);
            }
        }

        /// <summary>
        /// The synchronisation process in bulk at once to minimise the ArcGIS exceptions.
        /// </summary>
        /// <returns>A synchronised collection with the Maps, the collection contains the MapService as reference owner. Make sure that you synchronise the MapServer object tree down to the Metadata API within this transaction</returns>
        public override SynchronizedCollection<Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew, bool enforceSynchronisation = false)
        {
            // Reuse from cache
            if (onlySynchroniseWhenNew && _LastSynchronisedMaps != null)
            {
                return _LastSynchronisedMaps;
            }
            try
            {
                // Same rules as the async variant with the same flag and snapshot, so a rebuild
                // started by either one makes non-enforced calls of the other return early.
                if (_IsSynchronising && !enforceSynchronisation)
                {
                    return _LastSynchronisedMaps;
                }
                _IsSynchronising = true;
                
                _Logger.Debug($"{Configuration.ProcessId} ArcGis Pro -> API.Maps.GetSynchronisedMapModel() called and reloading.");
                var synchronizedCollection = new SynchronizedCollection<Map>();
                // Blocking counterpart of GetProMapsAsync; it runs on whichever thread calls it,
                // such as the timer thread or the background worker.
                this._ProMapCache = new MapMapperService().GetProMaps(this._ProMapCache);
                foreach (var map in _ProMapCache)
                {
                    var mapService = new MapMapperService().GetMap(MessageHandler, map, this, GetIDByUri);
                    if (mapService != null) synchronizedCollection.Add(mapService);
                }
                
                _LastSynchronisedMaps = synchronizedCollection;
                _Logger.Debug($"{Configuration.ProcessId} ArcGis Pro -> API.Maps.GetSynchronisedMapModel() ended. {synchronizedCollection?.Count} maps found");
                _IsSynchronising = false;
                return synchronizedCollection;
            }
            catch (Exception ex)
            {
                _IsSynchronising = false;
                throw new Shared.Exceptions.ApiException(string.Format(ex.Message), ex);
            }
        }


        public override void SynchroniseMaps()
        {
            
            try
            {
                // Ignores any cached snapshot but still yields to a rebuild already running;
                // failures arrive wrapped in ApiException and are shown to the user.
                GetSynchronisedMapModel(false, false);
            }
            catch (Exception ex)
            {
                MessageHandler.ShowMessage(ex.Message + "\n\n" + ex.StackTrace);
                       
            }
        }

        protected override async Task MakeLayersUniqueAsync(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            // Passes the Pro map cache so that the enforcer works on the Pro maps from the last
            // synchronisation.
            await _LayerIdentifierUniquenessEnforcer.MakeLayersUniqueAsync(MessageHandler, map, _ProMapCache, layerIdentifiers, layerIdentifiersNotUnique);
        }

        protected override void MakeLayersUnique(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            _LayerIdentifierUniquenessEnforcer.MakeLayersUnique(MessageHandler, map, _ProMapCache, layerIdentifiers, layerIdentifiersNotUnique);
        }

        protected override void LayersAreUnique(Map map)
        {
            // Only the model map is passed; unlike the other checks, this one does not receive the
            // Pro map cache.
            _LayerIdentifierUniquenessEnforcer.LayersAreUnique(map);
        }

        protected override bool CheckMapNameNeedsSortServiceIds(Map map)
        {
            _Logger.Debug($"{Configuration.ProcessId} LayerIds of {map?.Name} are not sorted -> Sort needed");
            // The message is logged on every call, before the enforcer decides; the returned value
            // comes from the enforcer alone.
            return _ServiceLayerIdsEnforcer.CheckMapNameNeedsSortServiceIds(MessageHandler, _ProMapCache, map);
        }

        protected async override Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Map map)
        {
            _Logger.Debug($"{Configuration.ProcessId} LayerIds of {map?.Name} are not sorted -> Sort needed");
            return await _ServiceLayerIdsEnforcer.CheckMapNameNeedsSortServiceIdsAsync(MessageHandler, _ProMapCache, map);
        }


        #endregion


    }
}
