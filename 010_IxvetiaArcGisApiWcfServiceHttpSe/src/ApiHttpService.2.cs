/*
 * Keeps a shared collection of Map entries in step with a set of registered service descriptions,
 * refreshing them in the background. A timer started by Start calls SynchroniseMaps on each tick.
 * That goes through GetSynchronisedMapModel to SynchroniseMap, which runs a task that builds one
 * action per service not already being processed and runs them in parallel. Each action gets a
 * service object from ServiceFactory, puts an initialising placeholder map in place when needed,
 * decides whether a reload is due, and swaps the resulting map into _LastSynchronisedMaps. Callers
 * get the shared collection back at once, while the background task fills it in later.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.Model.Helper;
using Ixvetia.ArcGisApi.Model.ResultModel;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.Helper;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Extensions;
using Ixvetia.Shared.Helper;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.ArcGisApi.Model.Extensions;
using System.Timers;
using Unity;
using Ixvetia.HttpClient.ArcGisServer;
using Moq;
using Ixvetia.ArcGisApi.Model.Result;
using Ixvetia.ArcGisApi.Model.OgcMap;

namespace Ixvetia.ArcGisApi.WcfService.HttpService
{
    public class ApiHttpService : Model.Api, IApiHttpService
    {
        private readonly log4net.ILog _Logger = new Shared.LoggerAdapter.DefaultLoggerAdapter<ApiHttpService>();

        public virtual IConfigurationProfileServiceSettings ConfigurationProfile { get; set; }

        private bool _IsStopped;

        /// <summary>
        /// Unix time in milliseconds of the last refresh request, starting at construction time.
        /// SynchroniseMap does nothing once this is older than the
        /// RefreshWcfIdleAfterNoRenewServices window, so it must keep being renewed for background
        /// refreshes to go on.
        /// </summary>
        public long LastServiceRefreshTimestampMs { get; set; } = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);

        #region services

        /// <summary>
        /// Snapshot of Services taken under a lock on the collection and sorted by
        /// GetServiceLoadPriorityLowestFirst. OrderBy is stable, so services with equal priority
        /// keep their registration order. Each read builds a new list, so callers can iterate it
        /// while Services changes.
        /// </summary>
        public List<BaseServiceInfo> ServicesThreadSafeCopy
        {
            get
            {
                lock (Services)
                {
                    return Services.OrderBy(
                        s => GetServiceLoadPriorityLowestFirst(s)).ToList();
                }
            }
        }

        private SynchronizedCollection<BaseServiceInfo> _Services = new SynchronizedCollection<BaseServiceInfo>();

        public SynchronizedCollection<BaseServiceInfo> Services => _Services;

        #endregion

        /// <summary>
        /// Per-HttpKey flag that is true while a synchronisation action for that service is
        /// executing. SynchroniseMap leaves out keys whose flag is true, so a slow service is not
        /// queued again by the next pass.
        /// </summary>
        public ConcurrentDictionary<string, bool> IsServiceRunning { get; } = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Per-HttpKey Unix time in milliseconds at which a reload was last started. It is written
        /// before UpdateMap runs, so failed attempts also count towards the reload interval.
        /// </summary>
        private ConcurrentDictionary<string, long> _LastTimeServiceReloadedMs = new ConcurrentDictionary<string, long>();
        /// <summary>
        /// Drives periodic synchronisation. Start only starts it when the configured refresh
        /// interval is positive.
        /// </summary>
        private System.Timers.Timer _MapSynchronisationTimer = new System.Timers.Timer();

        #region Constructor

        public ApiHttpService()
        {
        }

        /// <summary>
        /// Registers as an ArcMap connector with the base class and selects the ApiPortal workflow.
        /// The parameterless constructor sets neither of these.
        /// </summary>
        public ApiHttpService(
            IUnityContainer container,
            IMessageHandler messageHandler)
            : base(container, ConnectorType.ArcMap, messageHandler)
        {
            _WorkflowType = WorkflowType.ApiPortal;

            _LastTocSynchronisedMaps = new SynchronizedCollection<Map>();
        }

        #endregion

        #region Sync loop
        /// <summary>
        /// Returns immediately and does the whole pass on a thread-pool task, so exceptions never
        /// reach the caller; they are only logged.
        /// </summary>
        private void SynchroniseMap()
        {
            Task.Run(() =>
            {
                try
                {
                    var timestampOfLastMapQuery = LastServiceRefreshTimestampMs;

                    // Idle cut-off: with a 10 minute idle window and the last refresh request 15
                    // minutes ago, the timestamp is below now minus 600000 ms, so the pass ends
                    // without touching any service.
                    if (timestampOfLastMapQuery < TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - Configuration.RefreshWcfIdleAfterNoRenewServices.TotalMilliseconds)
                    {
                        return;
                    }

                    List<Action> actions = null;
                    // Services are selected under this lock, but each running flag is only set to
                    // true once its action actually starts.
                    lock (IsServiceRunning)
                    {
                        actions = ServicesThreadSafeCopy
                            .Where(s => !IsServiceRunning.ContainsKey(s.HttpKey) || !IsServiceRunning[s.HttpKey])
                            .Select(si => new Action(() => {

                                // Set here and reset in the finally block, which also runs when
                                // the early return below skips the reload.
                                IsServiceRunning[si.HttpKey] = true;

                                // Locking the service info serialises work on the same service
                                // when two passes overlap.
                                lock (si)
                                {
                                    try
                                    {
                                        var service = new ServiceFactory().GetService(this, si);
                                        var mapId = service.GetMapId(service.HttpKey);
                                        Map map = null;
                                        var forceReload = si.IsForceReload;

                                        // This placeholder lookup matches on the Id from GetMapId,
                                        // while the replacement after the load matches on
                                        // NormalisedUrl and MapType. GetMapBasics fills both from
                                        // the same service info, so the later replacement finds
                                        // the placeholder.
                                        lock (_LastSynchronisedMaps.SyncRoot)
                                        {
                                            var oldMap = _LastSynchronisedMaps.FirstOrDefault(m => m.Id.Equals(mapId));

                                            if (oldMap == null)
                                            {
                                                // Add 'Initialising service'
                                                _LastSynchronisedMaps.Add(service.GetInitialisingMap());
                                                forceReload = true;
                                            }
                                            else if (forceReload)
                                            {
                                                // Replace old version of map with new one just for light weight PCs.
                                                _LastSynchronisedMaps.Remove(oldMap);
                                                _LastSynchronisedMaps.Add(service.GetInitialisingMap());
                                            }
                                        }

                                        long? lastUpdatedTimestampOfDataMs = null;
                                        long lastUpdateTimestampdMsOfData;
                                        // No entry means this instance has never started a reload
                                        // for the key, which leaves lastUpdatedTimestampOfDataMs
                                        // null.
                                        if (_LastTimeServiceReloadedMs.TryGetValue(si.HttpKey, out lastUpdateTimestampdMsOfData))
                                        {
                                            lastUpdatedTimestampOfDataMs = lastUpdateTimestampdMsOfData;
                                        }

                                        // only force reload if needed
                                        if (!forceReload
                                            && !(si.LastTimeUpdatedTimestampMs > TimeHelper.ToUnixTimestampMs()
                                                    - Configuration.RefreshArcMapConnectorHttpKeepInQueueMs.TotalMilliseconds
                                                && !Configuration.IsIdleMode
                                                && lastUpdatedTimestampOfDataMs != null
                                                && lastUpdatedTimestampOfDataMs < TimeHelper.ToUnixTimestampMs()
                                                    - Configuration.RefreshArcMapConnectorHttpServiceServicesMs.TotalMilliseconds))
                                        {
                                            // Reached unless the reload is forced or all of these
                                            // hold: the service was requested within
                                            // RefreshArcMapConnectorHttpKeepInQueueMs, idle mode
                                            // is off, it was reloaded before, and that reload is
                                            // older than
                                            // RefreshArcMapConnectorHttpServiceServicesMs.
                                            // Example: keep-in-queue 60 s, refresh 30 s, requested
                                            // 10 s ago and last reload 45 s ago gives a reload,
                                            // while a last reload 20 s ago skips it.
                                            return;
                                        }

                                        // The flag is cleared before the load. A later
                                        // GetInitialisingMap call sets it again and forces the
                                        // next reload.
                                        si.IsForceReload = false;
                                        // Insert and update both store the current time, taken
                                        // before the load, so the interval is measured from the
                                        // start of the attempt.
                                        _LastTimeServiceReloadedMs.AddOrUpdate(
                                            si.HttpKey, TimeHelper.ToUnixTimestampMs(), (a, b) => TimeHelper.ToUnixTimestampMs());

                                        try
                                        {
                                            _Logger.Debug($"Trying to retrieve service {si.Username}@{si.Url} by {ConfigurationProfile.WORestUrl}");
                                            // A false result leaves map null, so the current
                                            // entry, possibly the placeholder, stays in the
                                            // collection.
                                            var isUpdated = service.UpdateMap();

                                            if (isUpdated)
                                            {
                                                map = service.Map;
                                            }
                                        }
                                        // No availability throws this error
                                        catch (Exception e)
                                        {
                                            // An unreachable service ends up as an error map built
                                            // from the exception, which replaces the placeholder
                                            // below like a normal map.
                                            map = service.GetExceptionMap(e);

                                            _Logger.Debug($"Error while retrieve service {si.Username}@{si.Url} by {ConfigurationProfile.WORestUrl}: {e.Message}");
                                        }

                                        // Maps without a NormalisedUrl are not stored;
                                        // GetMapBasics fills it for maps built by a service.
                                        if (map != null && !string.IsNullOrEmpty(map.NormalisedUrl))
                                        {

                                            lock (_LastSynchronisedMaps.SyncRoot)
                                            {
                                                // Keeps at most one entry per NormalisedUrl and
                                                // MapType: the placeholder or previous result is
                                                // removed before the new map is added.
                                                var oldMap = _LastSynchronisedMaps.FirstOrDefault(m => m.NormalisedUrl == map.NormalisedUrl && m.MapType == map.MapType);

                                                if (oldMap != null)
                                                {
                                                    _LastSynchronisedMaps.Remove(oldMap);
                                                }

                                                _LastSynchronisedMaps.Add(map);
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        _Logger.Error($"GetSynchronisedMapModel(): Error while getting service: {e.Message}."
                                            + $"{Environment.NewLine}{e.StackTrace}");
                                    }
                                    finally
                                    {
                                        // Cleared in every case, so a failing or skipped service
                                        // is picked up again by the next pass.
                                        IsServiceRunning[si.HttpKey] = false;
                                    }
                                }
                            }))
                            .ToList();
                    }

                    // WFS outputs take a very long time.
                    // 18 simultaneously WFS downloads did not work.
                    _Logger.Debug($"ApiHttpService(): Querying {actions.Count} services.");
                    // Blocks this background task until every action has finished, with at most 15
                    // running at once. The list is in priority order, but Parallel.Invoke does not
                    // promise a start order.
                    Parallel.Invoke(new ParallelOptions() { MaxDegreeOfParallelism = 15 }, actions.ToArray());

                    lock (_LastSynchronisedMaps.SyncRoot)
                    {
                        // Removes maps whose HttpKey no longer belongs to any registered service.
                        // It works on a copy, so removing entries does not disturb the
                        // enumeration.
                        _LastSynchronisedMaps.ToList()
                        .Where(m => !ServicesThreadSafeCopy.Any(s => string.Equals(s.HttpKey, m.HttpKey))).ToList()
                        .ForEach(m => _LastSynchronisedMaps.Remove(m));
                    }

                    _Logger.Debug($"ApiHttpService(): Querying {actions.Count} services done.");
                }
                catch (Exception e)
                {
                    _Logger.Debug(string.Format("SynchroniseMap(): {0}:\n{1}", e.Message, e.StackTrace), e);
                }
            });
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Completes synchronously. It seeds the collection with one initialising map per service
        /// when empty, starts a background pass if asked, and returns the shared collection that
        /// the pass keeps updating.
        /// </summary>
        public override async Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisation = false)
        {
            // The Api Connector waits until all services are initialised and maps are loaded.
            if (_LastSynchronisedMaps == null || _LastSynchronisedMaps.IsEmpty())
            {
                // The collection uses this instance as its SyncRoot, so the locks on
                // _LastSynchronisedMaps.SyncRoot in SynchroniseMap lock the service object.
                // GetInitialisingMap also marks each service info for a forced reload.
                _LastSynchronisedMaps = new SynchronizedCollection<Map>(this, ServicesThreadSafeCopy
                    .Select(si => new ServiceFactory().GetService(this, si))
                    .Select(s => s.GetInitialisingMap()));
            }

            if (!onlySynchroniseWhenNew)
            {
                // When onlySynchroniseWhenNew is true, no pass starts and callers get only what
                // earlier passes produced.
                SynchroniseMap();
            }

            return _LastSynchronisedMaps;
        }

        /// <summary>
        /// Behaves the same as GetSynchronisedMapModelAsync; both return before the background pass
        /// has done any work.
        /// </summary>
        public override SynchronizedCollection<Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew, bool enforceSynchronisation = false)
        {
            // The Api Connector waits until all services are initialised and maps are loaded.
            if (_LastSynchronisedMaps == null || _LastSynchronisedMaps.IsEmpty())
            {
                _LastSynchronisedMaps = new SynchronizedCollection<Map>(this, ServicesThreadSafeCopy
                    .Select(si => new ServiceFactory().GetService(this, si))
                    .Select(s => s.GetInitialisingMap()));
            }

            if (!onlySynchroniseWhenNew)
            {
                SynchroniseMap();
            }

            return _LastSynchronisedMaps;
        }

        /// <summary>
        /// Entry point of each timer tick. The pass runs on its own task, so only errors from
        /// seeding the collection or starting the task reach the message handler.
        /// </summary>
        public override void SynchroniseMaps()
        {
            try
            {
                // Called synchronously so exceptions reach the catch below; the reload itself
                // reports errors through its own logging.
                GetSynchronisedMapModel(false);
            }
            catch (Exception e)
            {
                {
                    MessageHandler.ShowMessage(e.Message + "\n\n" + e.StackTrace, MessageType.ApiError, true);
                }
            }
        }
        
        /// <summary>
        /// Layer uniqueness is not enforced here: both MakeLayersUnique hooks and LayersAreUnique
        /// do nothing, and both CheckMapNameNeedsSortServiceIds variants report false.
        /// </summary>
        protected override Task MakeLayersUniqueAsync(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            return Task.FromResult(0);
        }

        protected override void MakeLayersUnique(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
        }

        protected override bool CheckMapNameNeedsSortServiceIds(Map map)
        {
            return false;
        }

        protected override async Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Map map)
        {
            return false;
        }

        public override string SelectedMapUri
        {
            get
            {
                try
                {
                    return "todo";
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public override void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID)
        {
            // Events go to the DuplexService resolved from the Unity container on each call; the
            // connector type passed in is forwarded unchanged.
            _UnityContainer.Resolve<Services.DuplexService>().AddEvent(type, eventType, eventID);
        }

        #endregion

        #region Layer Duplication Check Methods


        protected override void LayersAreUnique(Map map)
        {
        }

        #endregion

        #region Service Load Prioritisation
        /// <summary>
        /// Sort key for ServicesThreadSafeCopy: ArcGIS 0, any other type 1, JDBC 998, OGC map
        /// services 999, WFS 1000, so ArcGIS services come first and WFS last. The type tests run
        /// in this order, and the first one that matches decides the key.
        /// </summary>
        public int GetServiceLoadPriorityLowestFirst(BaseServiceInfo serviceInfo)
        {
            if (serviceInfo is Model.ServiceInfo.ArcGisServiceInfo) { return 0; }
            if (serviceInfo is Model.ServiceInfo.WfsServiceInfo) { return 1000; }
            if (serviceInfo is Model.ServiceInfo.BaseOgcMapserviceInfo) { return 999; }
            if (serviceInfo is Model.ServiceInfo.JdbcServiceInfo) { return 998; }

            return 1;
        }
        #endregion

        #region Life cycle

        /// <summary>
        /// Clears the stopped flag. Only when RefreshArcMapConnectorHttpServiceMs is positive does
        /// it start an auto-resetting timer with that interval; with zero or less nothing is
        /// scheduled.
        /// </summary>
        public override void Start()
        {
            _IsStopped = false;

            if (_MapSynchronisationTimer != null)
            {
                if (Configuration.RefreshArcMapConnectorHttpServiceMs.TotalMilliseconds > 0)
                {
                    _MapSynchronisationTimer.AutoReset = true;
                    _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorHttpServiceMs.TotalMilliseconds;
                    _MapSynchronisationTimer.Elapsed += _MapSynchronisationTimer_Elapsed;
                    _MapSynchronisationTimer.Start();
                }
            }
        }

        /// <summary>
        /// Reads the interval again on each tick, so a changed setting takes effect from the next
        /// period. A value of zero or less makes ticks do nothing while the timer keeps running.
        /// </summary>
        private void _MapSynchronisationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Configuration.RefreshArcMapConnectorHttpServiceMs.TotalMilliseconds <= 0)
            {
                return;
            }

            _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorHttpServiceMs.TotalMilliseconds;

            SynchroniseMaps();
        }

        /// <summary>
        /// Stops further ticks; a pass already running on its background task is not interrupted.
        /// </summary>
        public override void Stop()
        {
            _IsStopped = true;

            if (_MapSynchronisationTimer != null)
            {
                _MapSynchronisationTimer.Stop();
            }
        }

        #endregion
    }
}
