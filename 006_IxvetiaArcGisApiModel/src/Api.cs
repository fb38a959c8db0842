/*
 * Abstract base for connector APIs that keeps an in-memory event store keyed by event Guid, hands
 * it to an XML merge helper for a file named per connector type, and tracks which desktop maps
 * have pinged recently. Subclasses supply map synchronisation, layer-uniqueness repair,
 * service-layer-id checks and event broadcasting. The base class runs TOC change processing: fetch
 * synchronised maps, snapshot them, enforce layer identifier uniqueness and the additional check,
 * re-fetch if either asks for it, diff against the previous TOC snapshot, then store, broadcast
 * and save the resulting events. Sync and async paths mirror each other step for step.
 */
#region Using Directives
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.Helper;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Unity;
using UnityConfiguration = Ixvetia.Shared.Configuration;
using Ixvetia.Globalisation.Settings;

#endregion

namespace Ixvetia.ArcGisApi.Model
{
    public abstract class Api : IApi
    {
        #region Fields and Properties
        /// <summary>
        /// Created once per instance; stamped on every event built in this class and published into
        /// AppDomain data by the constructor.
        /// </summary>
        public Guid InstanceID { get; } = Guid.NewGuid();

        protected readonly ILog _Logger = new DefaultLoggerAdapter<Api>();

        /// <summary>
        /// Lazily assigns a stable Guid to each uri handed to GetIDByUri; entries are never
        /// removed.
        /// </summary>
        private readonly ConcurrentDictionary<string, Guid> _Ids = new ConcurrentDictionary<string, Guid>();
        /// <summary>
        /// Last ping time per map id, written by PingWebOfficeAuthorToMapConnected; entries are
        /// never removed, only filtered out by ArcGisDesktopMapsConnected once stale.
        /// </summary>
        private ConcurrentDictionary<Guid, DateTime> _ArcGisDesktopMapsConnected = new ConcurrentDictionary<Guid, DateTime>();
        /// <summary>
        /// Event types passed to the XML merge helper alongside the event dictionary in both
        /// LoadTocEvents and SaveEvents.
        /// </summary>
        private Type[] _DoNotSaveEvents = new[] { typeof(LayerContentChangedEvent), typeof(HttpResponseMessageEvent) };

        /// <summary>
        /// Event store keyed by event ID; it is filled only through AddEvent, where TryAdd keeps
        /// the first instance for a duplicate ID.
        /// </summary>
        private ConcurrentDictionary<Guid, Event> _Events = new ConcurrentDictionary<Guid, Event>();

        protected IUnityContainer _UnityContainer;

        public IMessageHandler MessageHandler { get; set; }

        protected WorkflowType _WorkflowType;

        /// <summary>
        /// A map counts as connected while its last ping plus the timeout is still in the future,
        /// e.g. with a 5000 ms timeout and a ping at 10:00:00, it is listed at 10:00:04 and dropped
        /// at 10:00:06 unless pinged again.
        /// </summary>
        public List<Guid> ArcGisDesktopMapsConnected => _ArcGisDesktopMapsConnected
                                                     .Where(mc => mc.Value.AddMilliseconds(UnityConfiguration.TimeOutWCFClientConnectedMapMs) > DateTime.Now)
                                                     .Select(mc => mc.Key)
                                                     .Distinct()
                                                     .ToList();

        /// <summary>
        /// False when no selected map id can be resolved or when that map has not pinged within the
        /// timeout.
        /// </summary>
        public bool IsSelectedMapConnected => SelectedMapId != null && ArcGisDesktopMapsConnected.Contains((Guid)SelectedMapId);

        public ConcurrentDictionary<Guid, Event> Events => _Events;

        /// <summary>
        /// The suffix is appended after Path.Combine, so for ConnectorType.ArcMap the file is
        /// "ArcMap_connector_events.xml" inside the data directory.
        /// </summary>
        public string LayerEventsFileName => $"{Path.Combine(UnityConfiguration.WOAuthorAppDirectoryData, ConnectorType.ToString())}_connector_events.xml";


        ///<summary>
        /// Returns the work flow type
        ///</summary>
        public WorkflowType WorkflowType => _WorkflowType;

        public ConnectorType ConnectorType { get; private set; }

        /// <summary>
        /// Write-only; each assignment records a started or stopped map state event in the store
        /// but neither broadcasts nor saves it.
        /// </summary>
        public bool IsRecordEvents
        {
            set
            {
                var recordEvent = new MapStateChangedEvent(InstanceID, value ? MapChangedEventType.RecordEventsStarted : MapChangedEventType.RecordEventsStopped);
                AddEvent(recordEvent.ID, recordEvent);
            }
        }

        #endregion


        #region Constructor
        /// <summary>
        /// Leaves MessageHandler, the container and ConnectorType at their defaults, and loads no
        /// events.
        /// </summary>
        protected Api()
        { }

        protected Api(IUnityContainer unityContainer, ConnectorType type, IMessageHandler messageHandler)
        {
            _Logger.Debug("Api(): instance created");
            
            // Makes this instance's ID readable from anywhere in the AppDomain under this key; a
            // later instance overwrites it.
            AppDomain.CurrentDomain.SetData("IXVETIA_InstanceId", InstanceID);
            // Culture is switched only for connector types other than ArcMap and HTTP: German
            // culture when the registry default country equals the German two-letter code, English
            // otherwise.
            switch (type)
            {
                case ConnectorType.ArcMap:
                case ConnectorType.HTTP:
                    break;
                default:
                    GlobalisationSettings.Instance.ChangeCulture(UnityConfiguration.RegistryDefaultCountry.Equals(GlobalisationSettings.TWO_LETTER_DE) ? GlobalisationSettings.CULTURE_DE : GlobalisationSettings.CULTURE_EN);
                    break;
            }

            MessageHandler = messageHandler;
            _UnityContainer = unityContainer;
            ConnectorType = type;

            // Must run after ConnectorType is assigned, because LayerEventsFileName is built from
            // it.
            LoadTocEvents();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Check then TryAdd: if two callers race on a new uri only one Guid is stored, and both
        /// read it back through the indexer, so every caller gets the same value; a null uri makes
        /// ConcurrentDictionary throw.
        /// </summary>
        public Guid GetIDByUri(string uri)
        {
            if (!_Ids.ContainsKey(uri))
            {
                _Ids.TryAdd(uri, Guid.NewGuid());
            }

            return _Ids[uri];
        }

        public void LoadTocEvents()
        {
            try
            {
                _Logger.Debug("LoadTocEvents(): Called");

                // Failures here are only logged, so construction continues with whatever the event
                // dictionary holds.
                SerialisationHelper.XmlDataContractSerializeObjectToFileByMerge<Event>(LayerEventsFileName, _Events, _DoNotSaveEvents);
            }
            catch (Exception e)
            {
                _Logger.Error($"Can not open Layer event file <{LayerEventsFileName}>: {e.Message}");
            }
        }

        public void SaveEvents()
        {
            try
            {
                // Called after every batch of events in this class; errors are logged and
                // swallowed so event processing is never interrupted by file problems.
                SerialisationHelper.XmlDataContractSerializeObjectToFileByMerge<Event>(LayerEventsFileName, _Events, _DoNotSaveEvents);
            }
            catch (Exception e)
            {
                _Logger.Error($"SaveEvents(): {LayerEventsFileName}: {e.Message}");
            }
        }

        public abstract void Start();

        public abstract void Stop();

        #region Events
        public abstract void SendEventToAll(ConnectorType type, EventType eventType, Guid eventID);

        #endregion

        #region Maps

        /// <summary>
        /// Builds one map state event per last synchronised map, stores and broadcasts each, then
        /// saves once; with no synchronised maps it returns without saving, and any failure is
        /// rethrown wrapped in ApiException.
        /// </summary>
        protected void MapsChanged(MapChangedEventType type)
        {
            try
            {
                if (LastSynchronisedMaps == null) return;

                foreach (var map in LastSynchronisedMaps)
                {
                    var eventMapChanged = new MapStateChangedEvent(InstanceID, map, type);
                    AddEvent(eventMapChanged.ID, eventMapChanged);
                    _Logger.Debug($"Sending Event '{eventMapChanged.Type}' to all");

                    SendEventToAll(ConnectorType, eventMapChanged.Type, eventMapChanged.ID);
                }

                SaveEvents();
            }
            catch (Exception e)
            {
                throw new ApiException(string.Format(e.Message), e);
            }
        }


        protected abstract void LayersAreUnique(Map map);

        protected abstract Task MakeLayersUniqueAsync(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique);

        protected abstract void MakeLayersUnique(Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique);

        protected abstract bool CheckMapNameNeedsSortServiceIds(Map map);

        protected abstract Task<bool> CheckMapNameNeedsSortServiceIdsAsync(Map map);

        /// <summary>
        /// Only maps whose ProIsUseServiceLayerIDs is not false (true or null), that have layers,
        /// and where at least one layer has a ServiceLayerId other than -1 are checked.
        /// </summary>
        protected virtual async Task<bool> EnforceAdditionalAsync(List<Map> maps, bool logServiceLayerIds = false)
        {
            foreach (var map in maps.Where(m => m.ProIsUseServiceLayerIDs != false)
                                    .Where(m => m.Layers.Count > 0 && !m.Layers.All(l => l.ServiceLayerId == -1)))
            {
                // The inner loop runs the map check at most once: a true result breaks to the next
                // map, a false result returns false for the whole call.
                foreach (var layer in map.Layers)
                {
                    if (await CheckMapNameNeedsSortServiceIdsAsync(map))
                    {
                        break;
                    }

                    return false;
                }
            }

            // Reached when every qualifying map passed or none qualified, e.g. an empty map list
            // returns true, which callers treat as a reason to re-synchronise.
            return true;
        }

        /// <summary>
        /// Synchronous twin of EnforceAdditionalAsync with the same filters and the same early
        /// false return.
        /// </summary>
        protected virtual bool EnforceAdditional(List<Map> maps, bool logServiceLayerIds = false)
        {
            foreach (var map in maps.Where(m => m.ProIsUseServiceLayerIDs != false)
                                    .Where(m => m.Layers.Count > 0 && !m.Layers.All(l => l.ServiceLayerId == -1)))
            {
                foreach (var layer in map.Layers)
                {
                    if (CheckMapNameNeedsSortServiceIds(map))
                    {
                        break;
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Per map, non-annotation layer identifiers are compared case-insensitively after
        /// CutAfterStarts with FeatureLayerPostFix; the first occurrence is kept in layerIdsList
        /// and every later match goes to layerIdsToMove, e.g. "Roads" then "ROADS" puts "ROADS" in
        /// the move list.
        /// </summary>
        protected async Task<bool> EnforceLayerIdentifierUniquenessAsync(List<Map> maps)
        {
            bool changed = false;
            foreach (var map in maps)
            {
                var layerIdsToMove = new List<string>();
                var layerIdsList = new List<string>();

                foreach (var layer in map.Layers?.Where(l => !(l is AnnotationSubLayer)))
                {
                    if (layerIdsList.Select(i => i.ToLower().CutAfterStarts(UnityConfiguration.FeatureLayerPostFix)).Contains(layer.LayerIdentifier?.ToLower().CutAfterStarts(UnityConfiguration.FeatureLayerPostFix)))
                    {
                        layerIdsToMove.Add(layer.LayerIdentifier);
                    }
                    else
                    {
                        layerIdsList.Add(layer.LayerIdentifier);
                    }
                }

                if (layerIdsToMove.Count > 0)
                {
                    changed = true;
                    // Duplicates are ordered by their count of '/'-separated segments, so "x" (1)
                    // comes before "a/b" (2), then de-duplicated before the subclass repairs the
                    // map.
                    await MakeLayersUniqueAsync(map, layerIdsList, layerIdsToMove.OrderBy(i => i.Split(new[] { '/' }).Count()).Distinct().ToList());
                }
                else
                {
                    LayersAreUnique(map);
                }
            }

            // True when at least one map had duplicates, which makes the caller fetch the maps
            // again.
            return changed;
        }

        /// <summary>
        /// Synchronous twin of EnforceLayerIdentifierUniquenessAsync with identical grouping and
        /// ordering rules.
        /// </summary>
        protected bool EnforceLayerIdentifierUniqueness(List<Map> maps)
        {
            bool changed = false;
            foreach (var map in maps)
            {
                var layerIdsToMove = new List<string>();
                var layerIdsList = new List<string>();

                foreach (var layer in map.Layers?.Where(l => !(l is AnnotationSubLayer)))
                {
                    if (layerIdsList.Select(i => i.ToLower().CutAfterStarts(UnityConfiguration.FeatureLayerPostFix)).Contains(layer.LayerIdentifier?.ToLower().CutAfterStarts(UnityConfiguration.FeatureLayerPostFix)))
                    {
                        layerIdsToMove.Add(layer.LayerIdentifier);
                    }
                    else
                    {
                        layerIdsList.Add(layer.LayerIdentifier);
                    }
                }

                if (layerIdsToMove.Count > 0)
                {
                    changed = true;
                    MakeLayersUnique(map, layerIdsList, layerIdsToMove.OrderBy(i => i.Split(new[] { '/' }).Count()).Distinct().ToList());
                }
                else
                {
                    LayersAreUnique(map);
                }
            }

            return changed;
        }
        #endregion

        public abstract void SynchroniseMaps();

        /// <summary>
        /// No-op by default; subclasses override to push the map extent.
        /// </summary>
        public virtual async Task SynchroniseMapExtent()
        { }

        public void PingWebOfficeAuthorToMapConnected(Guid mapID)
        {
            // Inserts the current local time for a new map or refreshes it for a known one, which
            // keeps the map listed in ArcGisDesktopMapsConnected.
            _ArcGisDesktopMapsConnected.AddOrUpdate(mapID, DateTime.Now, (guid, date) => DateTime.Now);
        }

        /// <summary>
        /// Shared by both sync and async TOC entry points, so a call on either path counts as the
        /// latest request.
        /// </summary>
        private double _LastTocOrMapsOrContentChangedRefreshTime = 0;
        private readonly object thisLock = new object();

        public async Task TocOrMapsOrContentChangedAsync()
        {
            await TocOrMapsOrContentChangedAsync(false);
        }

        public async Task TocOrMapsOrContentChangedAsync(bool enforceLayerIdLogging)
        {
            try
            {
                // The field and the local get the same timestamp; the early return below only
                // fires if another call overwrites the field between this assignment and the
                // comparison.
                var currentRequestTimestamp = _LastTocOrMapsOrContentChangedRefreshTime = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                //only process the last request from multiple ArcGis events
                if (_LastTocOrMapsOrContentChangedRefreshTime != currentRequestTimestamp)
                {
                    return;
                }

                // The first fetch passes enforceSynchronisationWhenNull as true; the re-fetch
                // after enforcement passes false.
                var newSynchronisedMaps = await GetSynchronisedMapModelAsync(false, true);
                await ProcessTocOrMapChangedMapsAsync(newSynchronisedMaps, enforceLayerIdLogging);
            }
            catch (Exception e)
            {
                // Any failure is shown to the user with its stack trace rather than rethrown.
                MessageHandler.ShowMessage($"{e.Message}\n\n{e.StackTrace}", MessageType.Error, true);
            }
        }

        private async Task ProcessTocOrMapChangedMapsAsync(SynchronizedCollection<Map> newSynchronisedMaps, bool enforceLayerIdLogging = false)
        {
            try
            {
                var events = new List<Event>();
                if (newSynchronisedMaps == null)
                    return;

                List<Map> newSynchronisedMapsSnapshot;
                // Copies the maps under SyncRoot so the enforcement steps iterate a stable list
                // while the collection may change elsewhere.
                lock (newSynchronisedMaps.SyncRoot)
                {
                    newSynchronisedMapsSnapshot = newSynchronisedMaps.ToList();
                }

                // Either a uniqueness repair or a true result from the additional check triggers a
                // fresh fetch, so the diff below uses the maps as they are after the changes.
                bool needResync = await EnforceLayerIdentifierUniquenessAsync(newSynchronisedMapsSnapshot);

                if (await EnforceAdditionalAsync(newSynchronisedMapsSnapshot, enforceLayerIdLogging || UnityConfiguration.ApplicationUserConfiguration.IsArcMapProLogLayerIds))
                {
                    needResync = true;
                }

                if (needResync)
                    newSynchronisedMaps = await GetSynchronisedMapModelAsync(false, false);

                if (newSynchronisedMaps == null)
                    return;

                // Content change events are diffed from the previous TOC snapshot, which is null
                // on the first run, and then map change events from the same pair of lists are
                // appended.
                events = TocComparerHelper.GetTocMapContentChangedEvent(InstanceID, _LastTocSynchronisedMaps?.ToList(), newSynchronisedMaps?.ToList()).OfType<Event>().ToList();

                TocComparerHelper.GetMapChangedEvents(InstanceID, _LastTocSynchronisedMaps?.ToList(), newSynchronisedMaps.ToList())
                    .ForEach(e => events.Add(e));

                events.ForEach(e => AddEvent(e.ID, e));

                events.ForEach(e => SendEventToAll(ConnectorType, e.Type, e.ID));

                SaveEvents();

                // The baseline advances only after events are stored, broadcast and saved; if any
                // of those throws, the next call diffs against the old snapshot again.
                _LastTocSynchronisedMaps = newSynchronisedMaps;
            }
            catch (Exception ex)
            {
                MessageHandler.ShowMessage("ProcessTocOrMapChangedMaps(): " + ex.Message + "\n\n" + ex.StackTrace, MessageType.Error, true);
            }
        }

        /// <summary>
        /// TOC diff baseline, kept apart from _LastSynchronisedMaps, which drives SelectedMapId and
        /// MapsChanged.
        /// </summary>
        protected SynchronizedCollection<Map> _LastTocSynchronisedMaps = null;

        public void TocOrMapsOrContentChanged()
        {
            TocOrMapsOrContentChanged(false);
        }

        /// <summary>
        /// Synchronous twin of TocOrMapsOrContentChangedAsync sharing the same timestamp field.
        /// </summary>
        public void TocOrMapsOrContentChanged(bool enforceLayerIdLogging)
        {
            try
            {
                var currentRequestTimestamp = _LastTocOrMapsOrContentChangedRefreshTime = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                //only process the last request from multiple ArcGis events
                if (_LastTocOrMapsOrContentChangedRefreshTime != currentRequestTimestamp)
                {
                    return;
                }

                SynchronizedCollection<Map> newSynchronisedMaps = GetSynchronisedMapModel(false, true);
                ProcessTocOrMapChangedMaps(newSynchronisedMaps, enforceLayerIdLogging);
            }
            catch (Exception e)
            {
                MessageHandler.ShowMessage($"{e.Message}\n\n{e.StackTrace}", MessageType.Error, true);
            }
        }

        private void ProcessTocOrMapChangedMaps(SynchronizedCollection<Map> newSynchronisedMaps, bool enforceLayerIdLogging = false)
        {
            try
            {
                var events = new List<Event>();
                if (newSynchronisedMaps == null)
                    return;

                List<Map> newSynchronisedMapsSnapshot;
                lock (newSynchronisedMaps.SyncRoot)
                {
                    newSynchronisedMapsSnapshot = newSynchronisedMaps.ToList();
                }

                bool needResync = EnforceLayerIdentifierUniqueness(newSynchronisedMapsSnapshot);

                if (EnforceAdditional(newSynchronisedMapsSnapshot, enforceLayerIdLogging || UnityConfiguration.ApplicationUserConfiguration.IsArcMapProLogLayerIds))
                {
                    needResync = true;
                }

                if (needResync)
                    newSynchronisedMaps = GetSynchronisedMapModel(false, false);

                if (newSynchronisedMaps == null)
                    return;

                events = TocComparerHelper.GetTocMapContentChangedEvent(InstanceID, _LastTocSynchronisedMaps?.ToList(), newSynchronisedMaps != null ? newSynchronisedMaps.ToList() : null).OfType<Event>().ToList();

                TocComparerHelper.GetMapChangedEvents(InstanceID, _LastTocSynchronisedMaps?.ToList(), newSynchronisedMaps.ToList())
                    .ForEach(e => events.Add(e));

                // Unlike the async path, the baseline is stored before events are added and sent,
                // so a later failure still advances it.
                _LastTocSynchronisedMaps = newSynchronisedMaps;

                events.ForEach(e => AddEvent(e.ID, e));

                events.ForEach(e => SendEventToAll(ConnectorType, e.Type, e.ID));

                // Logging happens after all broadcasts rather than per send.
                events.ForEach(e => _Logger.Debug($"Sending Event '{e.Type}' to all"));

                SaveEvents();
            }
            catch (Exception ex)
            {
                MessageHandler.ShowMessage("ProcessTocOrMapChangedMaps(): " + ex.Message + "\n\n" + ex.StackTrace, MessageType.Error, true);
            }
        }

        /// <summary>
        /// Returns the model representation of the synchronised maps
        /// </summary>
        public abstract Task<SynchronizedCollection<Map>> GetSynchronisedMapModelAsync(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false);

        /// <summary>
        /// Returns the model representation of the synchronised maps
        /// </summary>
        public abstract SynchronizedCollection<Map> GetSynchronisedMapModel(bool onlySynchroniseWhenNew, bool enforceSynchronisationWhenNull = false);

        public SynchronizedCollection<Map> LastSynchronisedMaps => _LastSynchronisedMaps;

        /// <summary>
        /// Only read in this class; being protected, subclasses can assign it during
        /// synchronisation.
        /// </summary>
        protected SynchronizedCollection<Map> _LastSynchronisedMaps;

        public abstract string SelectedMapUri { get; }

        /// <summary>
        /// Null when no maps are synchronised or none has a Uri equal to SelectedMapUri; otherwise
        /// the first match wins.
        /// </summary>
        public Guid? SelectedMapId => _LastSynchronisedMaps?.FirstOrDefault(m => m.Uri.Equals(SelectedMapUri))?.Id;

        /// <summary>
        /// Does nothing without a resolvable selected map; a TOC sync request re-runs TOC
        /// processing and SynchroniseMaps instead of adding an event, and unknown types throw
        /// ApiException.
        /// </summary>
        public void AddConnectorEventAction(EventType type)
        {
            var id = SelectedMapId;
            if (id is null)
                return;

            ConnectorActionEvent eventActionBookmarks = null;

            var refreshToc = false;
            switch (type)
            {
                case EventType.ConnectorActionBookmarks:
                    eventActionBookmarks = new ConnectorActionBookmarksEvent(InstanceID, (Guid)id);
                    break;
                case EventType.ConnectorActionRepModels:
                    eventActionBookmarks = new ConnectorActionRepModelEvent(InstanceID, (Guid)id);
                    break;
                case EventType.ConnectorActionSelectionColor:
                    eventActionBookmarks = new ConnectorActionSelectionColorEvent(InstanceID, (Guid)id);
                    break;
                case EventType.ConnectorActionToc:
                    eventActionBookmarks = new ConnectorActionTocEvent(InstanceID, (Guid)id);
                    break;
                case EventType.ConnectorActionUserManagement:
                    eventActionBookmarks = new ConnectorActionUserManagementEvent(InstanceID, (Guid)id);
                    break;
                case EventType.ConnectorActionSynchronizeTOC:
                    refreshToc = true;
                    break;
                default:
                    throw new ApiException($"AddConnectorEventAction(): EventType not implemented yet: {type}");
            }

            if (refreshToc)
            {
                TocOrMapsOrContentChanged();
                SynchroniseMaps();
            }
            else
            {
                // Action events are stored and broadcast but not saved here.
                AddEvent(eventActionBookmarks.ID, eventActionBookmarks);
                SendEventToAll(ConnectorType, eventActionBookmarks.Type, eventActionBookmarks.ID);
            }
        }

        /// <summary>
        /// The HTTP connector stores only HttpResponseMessageEvent instances; other connector types
        /// store every event, and TryAdd ignores an ID already present.
        /// </summary>
        public void AddEvent(Guid eventId, Event eventInstance)
        {
            if(ConnectorType != ConnectorType.HTTP || eventInstance is HttpResponseMessageEvent)
                Events.TryAdd(eventId, eventInstance);
        }
        #endregion

    }
}
