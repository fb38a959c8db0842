/*
 * Renames ArcGIS Pro layers that share an identifier by giving all but one of them a numbered
 * name. MakeLayersUniqueAsync and its blocking twin MakeLayersUnique refresh the Pro map cache and
 * pick the Pro maps named like the model map. For each non-unique identifier they gather the
 * matching layers and rename every match after the first, raising the number until the new name
 * clashes with no known identifier. Renames run inside QueuedTask.Run. Layers whose rename throws
 * NotSupportedException are recorded per model map so each failure is reported once, until
 * LayersAreUnique clears that map's record.
 */
using System;
using System.Globalization;
using Ixvetia.Shared.Exceptions;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using MessageType = Ixvetia.ArcGisApi.Model.MessageHandler.MessageType;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.Pro.Api.Service;
using Ixvetia.ArcGisApi.WcfService.Pro.Service;
using Ixvetia.Shared.Helper;
using log4net;
using Map = ArcGIS.Desktop.Mapping.Map;
using Ixvetia.ArcGisApi.Model;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
    /// <summary>
    /// The failure record lives on the instance, so LayersAreUnique only clears failures recorded
    /// by the same instance that ran the renaming.
    /// </summary>
    public class LayerIdentifierUniquenessEnforcer
    {
        private readonly ILog _Logger = new DefaultLoggerAdapter(typeof (LayerIdentifierUniquenessEnforcer));
        /// <summary>
        /// Model map to the Pro layers whose SetName threw NotSupportedException; it suppresses
        /// repeated failure messages across calls.
        /// </summary>
        private Dictionary<ArcGisApi.Model.Map, List<Layer>> _FailedMakeLayersUnique = new Dictionary<ArcGisApi.Model.Map, List<Layer>>();

        /// <summary>
        /// layerIdentifiersNotUnique drives which layers are searched, while layerIdentifiers is
        /// the full set a new name must not collide with. Reassigning proMapCache only changes the
        /// local reference, not the caller's variable.
        /// </summary>
        public async Task MakeLayersUniqueAsync(IMessageHandler messageHandler, ArcGisApi.Model.Map map, List<Map> proMapCache, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            proMapCache = await new MapMapperService().GetProMapsAsync(proMapCache);
            new List<string>();
            // string.Equals here is ordinal and case-sensitive, so "Roads" and "roads" are
            // different maps even though layer matching below ignores case.
            IList<Map> proMaps = proMapCache.Where(m => string.Equals(map.Name, m.Name)).ToList();
            foreach (Map proMap in proMaps)
            {
                foreach (var layerIdentifier in layerIdentifiersNotUnique)
                {
                    // A layer matches when its path, lowercased and cut with FeatureLayerPostFix,
                    // equals the identifier treated the same way. Path ["Roads"] compares as
                    // "roads"; path ["Transport","Group","Roads"] compares as "transport//roads",
                    // so middle group levels are ignored. The result is reversed, so the last
                    // match in flattened order comes first and keeps its name.
                    IList<Layer> protorypeLayers = proMap.GetLayersAsFlattenedList().Where(proLayer =>
                    {
                        try
                        {

                            List<string> layerTotalPath = new LayerMapper().GetLayerTotalPath(proLayer);

                            if (layerTotalPath.Count == 1)
                            {
                                return
                                    StringHelper.CutAfterStarts(	layerTotalPath.FirstOrDefault().ToLower(), Configuration.FeatureLayerPostFix)
                                        .Equals(
                                            StringHelper.CutAfterStarts(layerIdentifier.ToLower(), Configuration.FeatureLayerPostFix));
                            }

                            if (layerTotalPath.Count >= 2)
                            {
                                return
                                    $"{StringHelper.CutAfterStarts(layerTotalPath.FirstOrDefault().ToLower(), Configuration.FeatureLayerPostFix)}//{StringHelper.CutAfterStarts(layerTotalPath.LastOrDefault().ToLower(), Configuration.FeatureLayerPostFix)}"
                                    .Equals(StringHelper.CutAfterStarts(layerIdentifier.ToLower(), Configuration.FeatureLayerPostFix));
                            }

                            // An empty path reaches this throw; the catch turns it into a warning.
                            throw new ApiException("No Layer Identifier");
                        }
                        catch (Exception ex)
                        {
                            messageHandler.ShowMessage("MakeLayersUnique(): " + ex.Message, MessageType.Warning);
                        }

                        // Reached only after an exception, so a layer whose path cannot be read or
                        // is empty counts as a match and may be renamed.
                        return true;
                    }).Reverse().ToList();
                    _Logger.Debug($"MakeLayersUnique(): {layerIdentifier}: {protorypeLayers.Count}");

                    for (int i = 0; i < protorypeLayers.Count; i++)
                    {
                        // Index 0 is skipped, so exactly one layer per identifier keeps its
                        // current name.
                        if (i > 0)
                        {
                            int addValue = 0;
                            while (true)
                            {
                                // With three matches named "Roads" and no clashes, index 1 becomes
                                // "Roads (1)" and index 2 becomes "Roads (2)". If "roads (1)" were
                                // already an identifier, index 1 would become "Roads (2)" after
                                // addValue is raised once.
                                string newName = $"{protorypeLayers[i].Name} ({i + addValue})";
                                List<string> layerTotalPath = new LayerMapper().GetLayerTotalPath(protorypeLayers[i]);
                                // The candidate is shaped like an identifier: a top-level layer
                                // uses the bare name, a nested one gets its top-level group name
                                // and "//" in front.
                                string searchName = layerTotalPath.Count == 1
                                    ? newName
                                    : $"{layerTotalPath.FirstOrDefault()}//{newName}";
                                // Both sides are lowercased and cut with FeatureLayerPostFix,
                                // matching the normalisation used when finding the layers.
                                if (!layerIdentifiers.Select(x => StringHelper.CutAfterStarts(x?.ToLower(), Configuration.FeatureLayerPostFix)).Contains(StringHelper.CutAfterStarts(searchName?.ToLower(), Configuration.FeatureLayerPostFix)))
                                {
                                    // SetName runs inside QueuedTask.Run. It is awaited before the
                                    // loop moves on, so the captured i and newName still refer to
                                    // this layer.
                                    await QueuedTask.Run(() =>
                                    {
                                        try
                                        {
                                            _Logger.Debug("MakeLayersUnique(): " + protorypeLayers[i].Name + " to " +
                                                          newName);
                                            protorypeLayers[i].SetName(newName);
                                        }
                                        catch (System.NotSupportedException)
                                        {
                                            // The failure list for a model map is created on its
                                            // first failure and stays until LayersAreUnique
                                            // removes it.
                                            if (!_FailedMakeLayersUnique.ContainsKey(map))
                                                _FailedMakeLayersUnique.Add(map, new List<Layer>());
                                            // Reporting only new entries means a layer that fails
                                            // again in later calls produces no further message.
                                            if (!_FailedMakeLayersUnique[map].Contains(protorypeLayers[i]))
                                            {
                                                _FailedMakeLayersUnique[map].Add(protorypeLayers[i]);
                                                messageHandler.ShowMessage(string.Format(GlobalisationHelper.LocaliseString("CONNECTOR_LAYER_RENAMED_FAILED", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName), protorypeLayers[i].Name), MessageType.Status);
                                            }
                                        }
                                    });
                                    // The loop stops after the first free name whether the rename
                                    // succeeded or failed, so a failed layer is not retried with
                                    // higher numbers.
                                    break;
                                }

                                addValue++;
                            }
                        }
                    }
                }
            }

            // The summary is shown even when no map or layer matched. It lists every distinct
            // known identifier, not only renamed ones, joined and passed to ShortStringMiddle with
            // a limit of 500.
            messageHandler.ShowMessage(string.Format(GlobalisationHelper.LocaliseString("CONNECTOR_LAYER_RENAMED", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName), map?.Name, StringHelper.ShortStringMiddle(string.Join(", ", layerIdentifiers.Distinct()), 500)), MessageType.Status);

        }

        /// <summary>
        /// Blocking counterpart of MakeLayersUniqueAsync with the same matching, numbering and
        /// failure handling; the calling thread waits for each rename to finish.
        /// </summary>
        public void MakeLayersUnique(IMessageHandler messageHandler, ArcGisApi.Model.Map map, List<Map> proMapCache, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            proMapCache = new MapMapperService().GetProMaps(proMapCache);
            new List<string>();
            IList<Map> proMaps = proMapCache.Where(m => string.Equals(map.Name, m.Name)).ToList();
            foreach (Map proMap in proMaps)
            {
                foreach (var layerIdentifier in layerIdentifiersNotUnique)
                {
                    // Same matching rule as the async version: single-level paths compare by name,
                    // deeper paths by "top//leaf", and a layer whose path fails counts as a match.
                    IList<Layer> protorypeLayers = proMap.GetLayersAsFlattenedList().Where(proLayer =>
                    {
                        try
                        {

                            List<string> layerTotalPath = new LayerMapper().GetLayerTotalPath(proLayer);

                            if (layerTotalPath.Count == 1)
                            {
                                return
                                    StringHelper.CutAfterStarts(	layerTotalPath.FirstOrDefault().ToLower(), Configuration.FeatureLayerPostFix)
                                        .Equals(
                                            StringHelper.CutAfterStarts(layerIdentifier.ToLower(), Configuration.FeatureLayerPostFix));
                            }

                            if (layerTotalPath.Count >= 2)
                            {
                                return
                                    $"{StringHelper.CutAfterStarts(layerTotalPath.FirstOrDefault().ToLower(), Configuration.FeatureLayerPostFix)}//{StringHelper.CutAfterStarts(layerTotalPath.LastOrDefault().ToLower(), Configuration.FeatureLayerPostFix)}"
                                    .Equals(StringHelper.CutAfterStarts(layerIdentifier.ToLower(), Configuration.FeatureLayerPostFix));
                            }

                            throw new ApiException("No Layer Identifier");
                        }
                        catch (Exception ex)
                        {
                            messageHandler.ShowMessage("MakeLayersUnique(): " + ex.Message, MessageType.Warning);
                        }

                        return true;
                    }).Reverse().ToList();
                    _Logger.Debug($"MakeLayersUnique(): {layerIdentifier}: {protorypeLayers.Count}");

                    // Index 0 keeps its name; later entries get the first free number starting at
                    // their own index.
                    for (int i = 0; i < protorypeLayers.Count; i++)
                    {
                        if (i > 0)
                        {
                            int addValue = 0;
                            while (true)
                            {
                                string newName = $"{protorypeLayers[i].Name} ({i + addValue})";
                                List<string> layerTotalPath = new LayerMapper().GetLayerTotalPath(protorypeLayers[i]);
                                string searchName = layerTotalPath.Count == 1
                                    ? newName
                                    : $"{layerTotalPath.FirstOrDefault()}//{newName}";
                                if (!layerIdentifiers.Select(x => StringHelper.CutAfterStarts(x?.ToLower(), Configuration.FeatureLayerPostFix)).Contains(StringHelper.CutAfterStarts(searchName?.ToLower(), Configuration.FeatureLayerPostFix)))
                                {
                                    // GetAwaiter().GetResult() blocks until the queued rename
                                    // completes, so i and newName are still current inside the
                                    // lambda and exceptions other than NotSupportedException
                                    // surface here.
                                    QueuedTask.Run(() =>
                                    {
                                        try
                                        {
                                            _Logger.Debug("MakeLayersUnique(): " + protorypeLayers[i].Name + " to " +
                                                          newName);
                                            protorypeLayers[i].SetName(newName);
                                        }
                                        catch (System.NotSupportedException)
                                        {
                                            // Failures are recorded in the same per-instance
                                            // record the async version uses.
                                            if (!_FailedMakeLayersUnique.ContainsKey(map))
                                                _FailedMakeLayersUnique.Add(map, new List<Layer>());
                                            if (!_FailedMakeLayersUnique[map].Contains(protorypeLayers[i]))
                                            {
                                                _FailedMakeLayersUnique[map].Add(protorypeLayers[i]);
                                                messageHandler.ShowMessage(string.Format(GlobalisationHelper.LocaliseString("CONNECTOR_LAYER_RENAMED_FAILED", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName), protorypeLayers[i].Name), MessageType.Status);
                                            }
                                        }
                                    }).GetAwaiter().GetResult()
                                        ;
                                    break;
                                }

                                addValue++;
                            }
                        }
                    }
                }
            }

            // Same summary as the async version, sent even if nothing was renamed.
            messageHandler.ShowMessage(string.Format(GlobalisationHelper.LocaliseString("CONNECTOR_LAYER_RENAMED", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName), map?.Name, StringHelper.ShortStringMiddle(string.Join(", ", layerIdentifiers.Distinct()), 500)), MessageType.Status);

        }

        /// <summary>
        /// Forgets recorded rename failures for the given model map, so later failures on its
        /// layers are reported again.
        /// </summary>
        public void LayersAreUnique(Ixvetia.ArcGisApi.Model.Map map)
        {
            if (!_FailedMakeLayersUnique.ContainsKey(map))
                return;
            _FailedMakeLayersUnique.Remove(map);
        }
    }
}
