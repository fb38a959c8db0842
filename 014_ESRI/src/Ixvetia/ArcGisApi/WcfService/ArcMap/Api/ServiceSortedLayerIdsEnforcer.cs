/*
 * Renumbers service layer IDs in an ArcMap document after asking the user once per map whether to
 * do so. CheckMapNameNeedsSortServiceIds keeps the per-map answer in a dictionary keyed by map ID
 * and skips the question when automatic sorting is configured. It calls SortServiceLayerIds when
 * the answer allows it. ServiceIdsAreOk empties that dictionary so the next check asks again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api
{
    public class ServiceSortedLayerIdsEnforcer
    {
        private readonly ILog _Logger = new DefaultLoggerAdapter<ServiceSortedLayerIdsEnforcer>();
        private readonly Dictionary<Guid, bool> _AskMapNeedsRename = new Dictionary<Guid, bool>();

        public void ServiceIdsAreOk()
        {
            _AskMapNeedsRename.Clear();
        }

        /// <summary>
        /// Returns true without sorting when IsArcMapVersionGreater102 is false, true after a sort,
        /// and false when the cached decision is false or no map is found.
        /// </summary>
        public bool CheckMapNameNeedsSortServiceIds(IMessageHandler messageHandler, ESRI.ArcGIS.Framework.IDocument document, ESRI.ArcGIS.ArcMapUI.IMxDocument mxdDocument, Map map)
        {
            if (!map.IsArcMapVersionGreater102())
            {
                return true;
            }
            lock (_AskMapNeedsRename)
            {
                _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs needed for {map?.Name}");
                if (Configuration.ApplicationUserConfiguration?.IsArcMapAutomaticallySortLayerIds ?? false)
                {
                    // Automatic sorting overwrites any cached decision for this map, including an
                    // earlier Cancel.
                    _AskMapNeedsRename[map.Id] = true;
                }
                if (!_AskMapNeedsRename.ContainsKey(map.Id))
                {
                    var result = messageHandler.ShowYesNoCancelQuestion(GlobalisationHelper.LocaliseString("CONNECTOR_SERVICEID_AUTOSET_ARCMAP"));
                    if (result != null)
                    {
                        Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds = result.Value;
                        Configuration.SaveApplicationUserConfiguration();
                    }
                    // Yes and No both store true, so the map is sorted now either way and the
                    // answer only sets the saved automatic-sort option; Cancel (null) stores false
                    // and saves nothing.
                    _AskMapNeedsRename[map.Id] = result != null;
                }
                if (_AskMapNeedsRename[map.Id])
                {
                    return SortServiceLayerIds(document, mxdDocument, map?.Name);
                }
            }
            return false;
        }

        /// <summary>
        /// Static, so sorts from every instance are serialised, unlike the per-instance dictionary
        /// lock.
        /// </summary>
        private static object _SortLock = new object();
        
        public bool SortServiceLayerIds(ESRI.ArcGIS.Framework.IDocument document, ESRI.ArcGIS.ArcMapUI.IMxDocument mxdDocument, string name)
        {
            lock (_SortLock)
            {
                var mapMapperService = new MapMapperService();
                // Only the document's first map is renumbered; name is used just for logging.
                var iMap = mapMapperService.GetArcMapMaps(document, mxdDocument).FirstOrDefault();
                if (iMap == null)
                {
                    return false;
                }
                _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs for {name}");
                var internalLayerId = -100000;
                var serviceLayerService = new ServiceLayerIdService();
                // Two recursive passes share one counter passed by ref: the first starts at
                // -100000, the second at -1.
                serviceLayerService.SetServiceLayerIdsTableIdsRecursive(iMap, ref internalLayerId);
                internalLayerId = -1;
                serviceLayerService.SetServiceLayerIdsTableIdsRecursive(iMap, ref internalLayerId);
                _Logger.Info($"{Configuration.ProcessId} Repairing LayerIDs done for {name}");
                return true;
            }
        }
    }
}
