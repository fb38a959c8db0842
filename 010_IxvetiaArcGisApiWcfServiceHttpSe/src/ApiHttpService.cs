/*
 * Keeps a shared list of map models, one per configured HTTP service, up to date by fetching the
 * services in the background. A timer started by Start, or any call to GetSynchronisedMapModel
 * with onlySynchroniseWhenNew false, queues SynchroniseMap on the thread pool. SynchroniseMap
 * builds one action per service not marked in IsServiceRunning and runs them in parallel. Each
 * action puts an initialising placeholder into _LastSynchronisedMaps where needed, decides whether
 * a fetch is due, and then swaps in the fetched or error map. Callers get the same collection
 * object back at once, and background passes change its contents later.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.WcfService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using log4net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Unity;

namespace Ixvetia.ArcGisApi.WcfService.HttpService
{
    public class ApiHttpService : Model.Api, IApiHttpService
    {
        #region IApiHttpServiceProperties
        private readonly ILog _Logger = new DefaultLoggerAdapter<ApiHttpService>();
        public virtual IConfigurationProfileServiceSettings ConfigurationProfile { get; set; }

        /// <summary>
        /// Starts at construction time. SynchroniseMap skips a whole pass once this value is older
        /// than RefreshWcfIdleAfterNoRenewServices.
        /// </summary>
        public long LastServiceRefreshTimestampMs { get; set; } = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);

        /// <summary>
        /// Returns a new list sorted by GetServiceLoadPriorityLowestFirst, so callers can enumerate
        /// it without holding a lock. OrderBy is stable, so services with equal priority keep their
        /// stored order.
        /// </summary>
        public List<BaseServiceInfo> ServicesThreadSafeCopy
        {
            get
            {
                lock (this.Services)
                {
                    return Services.OrderBy(s => GetServiceLoadPriorityLowestFirst(s)).ToList();
                }
            }
        }

        private SynchronizedCollection<BaseServiceInfo> _Services = new SynchronizedCollection<BaseServiceInfo>();
        public SynchronizedCollection<BaseServiceInfo> Services
        {
            get
            {
                return _Services;
            }
        }

        /// <summary>
        /// Keyed by HttpKey. SynchroniseMap treats an absent or false entry as free to fetch, and
        /// ServiceFetchGuard claims and releases entries around each fetch.
        /// </summary>
        public ConcurrentDictionary<string, bool> IsServiceRunning { get; } = new ConcurrentDictionary<string, bool>();

        #endregion IApiHttpServiceProperties
        private bool _IsStopped = false;

        /// <summary>
        /// Per HttpKey, the time in Unix milliseconds when the last fetch attempt started. It is
        /// written before the fetch, so a failed fetch also counts.
        /// </summary>
        private ConcurrentDictionary<string, long> _LastTimeServiceReloadedMs = new ConcurrentDictionary<string, long>();
        /// <summary>
        /// Decides per HttpKey whether an error message is new. This keeps repeated failures of one
        /// service at Debug level instead of Warn.
        /// </summary>
        private readonly RepeatedMessageFilter _ServiceErrorFilter = new RepeatedMessageFilter();

        private void SynchroniseMap()
        {
            Task.Run(() =>
            {
                try
                {
                    // Example: if services were last renewed 10 minutes ago and the idle limit is
                    // 5 minutes, the timestamp is below now minus 5 minutes and the pass ends here
                    // without fetching anything.
                    if (LastServiceRefreshTimestampMs < (TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - Configuration.RefreshWcfIdleAfterNoRenewServices.TotalMilliseconds))
                    {
                        return;
                    }

                    List<Action> actions = null;

                    // Actions are only built here. They run later in Parallel.Invoke, so a service
                    // can be picked here and still lose the TryClaim race inside its action.
                    lock (IsServiceRunning)
                    {
                        actions = ServicesThreadSafeCopy.Where(s => !IsServiceRunning.ContainsKey(s.HttpKey) || IsServiceRunning[s.HttpKey] == false).Select((BaseServiceInfo si) => new Action(() =>
                        {
                            // Another pass may already be fetching this key. In that case the
                            // action leaves the service and its map alone.
                            if (!ServiceFetchGuard.TryClaim(IsServiceRunning, si.HttpKey))
                            {
                                return;
                            }

                            // Locking the info object serialises every change to this service's
                            // IsForceReload and map within the pass.
                            lock (si)
                            {
                                try
                                {
                                    IBaseService service = new ServiceFactory().GetService(this, si);
                                    Guid mapId = service.GetMapId(service.HttpKey);
                                    Map map = null;
                                    bool isForceReload = si.IsForceReload;

                                    long? lastReloadTime = null;
                                    if (_LastTimeServiceReloadedMs.TryGetValue(si.HttpKey, out long lrtValue))
                                    {
                                        lastReloadTime = lrtValue;
                                    }
                                    // When no map exists for the id, a placeholder is added and a
                                    // reload is forced. GetInitialisingMap also sets the info's
                                    // IsForceReload. A forced reload is dropped when the existing
                                    // map is past initialising and the guard reports a recent
                                    // fetch. Otherwise the old map is replaced by a fresh
                                    // placeholder.
                                    lock (_LastSynchronisedMaps.SyncRoot)
                                    {
                                        var map1 = _LastSynchronisedMaps.FirstOrDefault(m => m.Id.Equals(mapId));
                                        if (map1 == null)
                                        {
                                            _LastSynchronisedMaps.Add(service.GetInitialisingMap());
                                            isForceReload = true;
                                        }
                                        else if (isForceReload)
                                        {
                                            if (map1.Error != MapErrorType.ServiceStillInitialising
                                                && ServiceFetchGuard.IsFetchedRecently(lastReloadTime, TimeHelper.ToUnixTimestampMs()))
                                            {
                                                isForceReload = false;
                                                si.IsForceReload = false;
                                            }
                                            else
                                            {
                                                _LastSynchronisedMaps.Remove(map1);
                                                _LastSynchronisedMaps.Add(service.GetInitialisingMap());
                                            }
                                        }
                                    }

                                    // If the reload is not forced, a refresh is due only when the
                                    // service was updated within the keep-in-queue window, idle
                                    // mode is off, and the last reload is older than the services
                                    // interval. Example: with a 60 s interval and a last reload 90
                                    // s ago, the refresh is due. With no recorded reload, it is
                                    // not.
                                    bool isRefreshDue = isForceReload;
                                    if (!isForceReload)
                                    {
                                        if (si.LastTimeUpdatedTimestampMs > (TimeHelper.ToUnixTimestampMs() - Configuration.RefreshArcMapConnectorHttpKeepInQueueMs.TotalMilliseconds))
                                        {
                                            if (!Configuration.IsIdleMode)
                                            {
                                                if (lastReloadTime != null && (lastReloadTime < TimeHelper.ToUnixTimestampMs() - Configuration.RefreshArcMapConnectorHttpServiceServicesMs.TotalMilliseconds))
                                                {
                                                    // For performance reasons an idle state could
                                                    // be entered when the last map update was less than
                                                    // a couple seconds and the service is currently not running.
                                                    // This may happen when the last fetch ended up in an error.
                                                    // However, one still wants to refresh the map within
                                                    // a certain lifetime that is customisable.
                                                    isRefreshDue = true;
                                                }
                                            }
                                        }
                                    }

                                    if (isRefreshDue)
                                    {
                                        // The flag is cleared and the start time recorded before
                                        // fetching. A failing service then waits out the refresh
                                        // interval instead of being retried on every tick.
                                        si.IsForceReload = false;
                                        _LastTimeServiceReloadedMs.AddOrUpdate(si.HttpKey, TimeHelper.ToUnixTimestampMs(), (a, b) => { return TimeHelper.ToUnixTimestampMs(); });

                                        try
                                        {
                                            _Logger.Debug($"Trying to retrieve service {si.Username}@{si.Url} by {ConfigurationProfile.WORestUrl}");
                                            // When UpdateMap returns false, map stays null and the
                                            // placeholder or previous map stays in the list.
                                            if (service.UpdateMap())
                                            {
                                                map = service.Map;
                                                _ServiceErrorFilter.Reset(si.HttpKey);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The exception becomes an error map with the
                                            // service's identity. It replaces the entry for this
                                            // id below, so callers see the failure.
                                            map = service.GetExceptionMap(ex);
                                            string errorString = $"Error while retrieving service {si.Username}@{si.Url} by {ConfigurationProfile.WORestUrl}: {ex.Message}";

                                            // Only the first occurrence of a given message for
                                            // this key is logged as a warning. The success branch
                                            // above resets the filter, so the same error is
                                            // reported again after a recovery.
                                            if (_ServiceErrorFilter.IsNew(si.HttpKey, ex.Message))
                                            {
                                                _Logger.Warn(errorString);
                                            }
                                            else
                                            {
                                                _Logger.Debug(errorString);
                                            }
                                        }

                                        // A map without a NormalisedUrl is not stored. The
                                        // placeholder or older entry is kept instead.
                                        if (map != null && !String.IsNullOrEmpty(map.NormalisedUrl))
                                        {
                                            lock (_LastSynchronisedMaps.SyncRoot)
                                            {
                                                // removes maps with the same identifier
                                                var sameMap = _LastSynchronisedMaps.FirstOrDefault(m => m?.Id.Equals(map.Id) == true);
                                                if (sameMap != null)
                                                {
                                                    _LastSynchronisedMaps.Remove(sameMap);
                                                }
                                                _LastSynchronisedMaps.Add(map);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _Logger.Error($"GetSynchronisedMapModel(): Error while getting service: {ex.Message}.{Environment.NewLine}{ex.StackTrace}");
                                }

                                // Runs after both success and failure, still inside the info lock,
                                // so the key becomes free for the next pass.
                                ServiceFetchGuard.Release(IsServiceRunning, si.HttpKey);
                            }
                            return;
                        })).ToList();
                    }

                    _Logger.Debug($"ApiHttpService(): Querying {actions.Count} services.");
                    // Runs at most 15 fetches at once. The call blocks until every action
                    // finishes, so the pruning below sees this pass's results. The priority order
                    // only sets the order of the array, not the order in which actions start.
                    Parallel.Invoke(new ParallelOptions { MaxDegreeOfParallelism = 15 }, actions.ToArray());

                    lock (_LastSynchronisedMaps.SyncRoot)
                    {
                        // Drops maps whose HttpKey no longer belongs to any configured service,
                        // for example after a service was removed from Services.
                        _LastSynchronisedMaps.ToList().Where(m => !ServicesThreadSafeCopy.Any(s => String.Equals(s.HttpKey, m.HttpKey)))
                            .ToList().ForEach(m => _LastSynchronisedMaps.Remove(m));
                    }

                    _Logger.Debug($"ApiHttpService(): Querying {actions.Count} services done.");
                }
                catch (Exception ex)
                {
                    // Every error that escapes the per-service handling is logged only at Debug
                    // level, and the background task ends quietly.
                    _Logger.Debug($"SynchroniseMap(): {ex.Message}:\n{ex.StackTrace}", ex);
                }

                return;
            });
        }

        private System.Timers.Timer _MapSynchronisationTimer = new System.Timers.Timer();

        public ApiHttpService()
        {
        }

        /// <summary>
        /// Registers the base as the HTTP connector with the published workflow and creates an
        /// empty collection for TOC maps.
        /// </summary>
        public ApiHttpService(IUnityContainer container, IMessageHandler messageHandler) : base(container, ConnectorType.HTTP, messageHandler)
        {
            _WorkflowType = WorkflowType.WorkflowPublished;
            _LastTocSynchronisedMaps = new SynchronizedCollection<Map>();
        }

        /// <summary>
        /// The timer is started only when the configured interval is positive. AutoReset makes it
        /// fire repeatedly until Stop.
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
        /// The interval is read again on every tick, so a changed setting takes effect from the
        /// next period. A zero or negative value makes the tick do nothing while the timer keeps
        /// running.
        /// </summary>
        private void _MapSynchronisationTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Configuration.RefreshArcMapConnectorHttpServiceMs.TotalMilliseconds <= 0)
            {
                return;
            }

            _MapSynchronisationTimer.Interval = Configuration.RefreshArcMapConnectorHttpServiceMs.TotalMilliseconds;

            SynchroniseMaps();
        }

        public override void Stop()
        {
            _IsStopped = true;

            if (_MapSynchronisationTimer != null)
            {
                _MapSynchronisationTimer.Stop();
            }
        }

        /// <summary>
        /// Behaves like the synchronous overload and never awaits. The fetch work runs in the task
        /// that SynchroniseMap queues.
        /// </summary>
        public override async Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisation = false)
        {
            // Seeds the list with one initialising placeholder per service, using this instance as
            // sync root. Creating those placeholders sets IsForceReload on each info, so the first
            // pass fetches all of them.
            if (_LastSynchronisedMaps == null || CollectionHelper.IsEmpty(_LastSynchronisedMaps))
            {
                _LastSynchronisedMaps = new SynchronizedCollection<Map>(this
                    , ServicesThreadSafeCopy.Select((si) => new ServiceFactory().GetService(this, si))
                    .Select(s => s.GetInitialisingMap()));
            }

            if (!onlySynchroniseWhenNew)
            {
                // Creates a new Task
                SynchroniseMap();
            }

            // Returned at once while the background pass may still be running. Its entries are
            // replaced in place as fetches complete.
            return _LastSynchronisedMaps;
        }

        public override SynchronizedCollection<Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew, bool enforceSynchronisation = false)
        {
            if (_LastSynchronisedMaps == null || CollectionHelper.IsEmpty(_LastSynchronisedMaps))
            {
                _LastSynchronisedMaps = new SynchronizedCollection<Map>(this
                    , ServicesThreadSafeCopy.Select((si) => new ServiceFactory().GetService(this, si))
                    .Select(s => s.GetInitialisingMap()));
            }

            if (!onlySynchroniseWhenNew)
            {
                // Creates a new Task
                SynchroniseMap();
            }

            return _LastSynchronisedMaps;
        }

        public override void SynchroniseMaps()
        {
            try
            {
                // Starts a background pass. Exceptions thrown while seeding or queuing are shown
                // through the message handler as errors.
                GetSynchronisedMapModel(false, false);
            }
            catch (Exception ex)
            {
                MessageHandler.ShowMessage($"{ex.Message}\n\n{ex.StackTrace}", MessageType.Error, true);
            }
        }

        public override void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID)
        {
            // Resolves the duplex service from the container on every call and hands it the event
            // id to broadcast.
            _UnityContainer.Resolve<DuplexService>().AddEvent(type, eventType, eventID);
        }

        /// <summary>
        /// The HTTP connector does no layer-uniqueness work, so these overrides return immediately
        /// or report false.
        /// </summary>
        protected override Task MakeLayersUniqueAsync(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            var task = Task.FromResult(0);
            return task;
        }

        protected override void MakeLayersUnique(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
        }

        protected override bool CheckMapNameNeedsSortServiceIds(Map map)
        {
            return false;
        }

        protected override Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Map map)
        {
            return Task.FromResult(false);
        }

        protected override void LayersAreUnique(Map map)
        {
        }

        /// <summary>
        /// Lower values sort first in ServicesThreadSafeCopy. ArcGIS is 0, unlisted types 1, JDBC
        /// 998, OGC 999 and WFS 1000. The first matching type check decides the value.
        /// </summary>
        public int GetServiceLoadPriorityLowestFirst(BaseServiceInfo serviceInfo)
        {
            if (serviceInfo is ArcGisServiceInfo)
            {
                return 0;
            }
            else if (serviceInfo is WfsServiceInfo)
            {
                return 1000;
            }
            else if (serviceInfo is BaseOgcMapserviceInfo)
            {
                return 999;
            }
            else if (serviceInfo is JdbcServiceInfo)
            {
                return 998;
            }
            else
            {
                return 1; // Default
            }
        }

        public override string SelectedMapUri
        {
            get
            {
                try
                {
                    return $"todo";
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
