using System;
using log4net;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
    /// <summary>
    /// Asks the user at most once per map whether to renumber service layer and table IDs, and
    /// remembers the answer until ServiceIdsAreOk clears it.
    /// </summary>
    public class ServiceLayerIdsEnforcer
    {
        private readonly ILog _Logger = new DefaultLoggerAdapter<ServiceLayerIdsEnforcer>();
        /// <summary>
        /// Keyed by map Id; a stored entry means the map was already handled, so the question is
        /// not asked again.
        /// </summary>
        private readonly Dictionary<Guid, bool> _AskMapNeedsRename = new Dictionary<Guid, bool>();

        public void ServiceIdsAreOk()
        {
            // Clearing forgets every earlier answer, so the next check may ask again for each map.
            _AskMapNeedsRename.Clear();
        }

        /// <summary>
        ///     zum Probleme lösen
        /// </summary>
        public bool CheckMapNameNeedsSortServiceIds(IMessageHandler messageHandler, List<Map> proMapCache, Model.Map map)
        {
            // The lock covers the whole check, so two callers for the same map cannot both show
            // the question. The async variant takes no lock.
            lock (_AskMapNeedsRename)
            {
                // Maps are matched by URI; a map missing from the cache yields false and nothing
                // is asked or changed.
                var arcGisProMap = proMapCache.FirstOrDefault(m => string.Equals(m.URI, map.Uri));

                if (arcGisProMap == null)
                {
                    return false;
                }

                // die Layer werden in der TOC Sortierung enumerated. D.h. wenn ich zu erst "Andere Einrichtungen" einfüge
                // und da durchgehe, dann umbenenne dann kann ich beliebige IDs zu "Andere Einrichtungen" hinzufügen und der Rest wird einfach danach durchgehen.
                // Das ist die einfachste Übersetzung.
                var serviceLayerIdsFine = new ServiceLayerIdService().CheckServiceLayerIdsTableIdsRecursive(arcGisProMap, -1);

                _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs needed for {map?.Name}");
                // Once a map has an entry, even a "yes", this branch stores false, so a repeated
                // call renumbers nothing and only returns true.
                if (!_AskMapNeedsRename.ContainsKey(map.Id) && !serviceLayerIdsFine)
                {
                    _AskMapNeedsRename[map.Id] = messageHandler.ShowYesNoQuestion(GlobalisationHelper.LocaliseString("CONNECTOR_SERVICEID_AUTOSET"));
                }
                else
                {
                    _AskMapNeedsRename[map.Id] = false;
                }

                // wenn explizit Frage bestätigt wurde, dann überschreibe die ServiceLayerIds anhand der Aufzählung.
                if (!_AskMapNeedsRename[map.Id])
                {
                    // True means the map was found and handled, whether or not anything was
                    // renumbered.
                    return true;
                }

                _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs for {map?.Name}");
                // Starting at -1 makes the first layer get ID 0, because the counter is
                // incremented before use.
                var layerId = -1;
                new ServiceLayerIdService().SetServiceLayerIdsTableIdsRecursive(arcGisProMap, ref layerId);
                _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs done for {map?.Name}");
                return true;
            }
        }

        /// <summary>
        ///     zum Probleme lösen
        /// </summary>
        public async Task<bool> CheckMapNameNeedsSortServiceIdsAsync(IMessageHandler messageHandler, List<Map> proMapCache, Model.Map map)
        {
            _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs needed for {map?.Name}");

            // Unlike the synchronous variant, this runs without the lock, so concurrent calls for
            // the same map may both reach the question.
            var arcGisProMap = proMapCache.FirstOrDefault(m => string.Equals(m.URI, map.Uri));

            if (arcGisProMap == null)
            {
                return false;
            }

            // die Layer werden in der TOC Sortierung enumerated. D.h. wenn ich zu erst "Andere Einrichtungen" einfüge
            // und da durchgehe, dann umbenenne dann kann ich beliebige IDs zu "Andere Einrichtungen" hinzufügen und der Rest wird einfach danach durchgehen.
            // Das ist die einfachste Übersetzung.
            var serviceLayerIdsFine = await new ServiceLayerIdService().CheckServiceLayerIdsTableIdsRecursiveAsync(arcGisProMap, -1);

            if (!_AskMapNeedsRename.ContainsKey(map.Id) && !serviceLayerIdsFine)
            {
                _AskMapNeedsRename[map.Id] = messageHandler.ShowYesNoQuestion(GlobalisationHelper.LocaliseString("CONNECTOR_SERVICEID_AUTOSET"));
            }
            else
            {
                _AskMapNeedsRename[map.Id] = false;
            }

            // wenn explizit Frage bestätigt wurde, dann überschreibe die ServiceLayerIds anhand der Aufzählung.
            if (!_AskMapNeedsRename[map.Id])
            {
                return true;
            }

            _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs for {map?.Name}");
            var layerId = -1;
            // The returned counter is not used further here.
            layerId = await new ServiceLayerIdService().SetServiceLayerIdsTableIdsRecursiveAsync(arcGisProMap, layerId);
            _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs done for {map?.Name}");
            return true;

        }
    }
}
