/*
 * Renames duplicated layers across every map of an ArcMap document so that each layer identifier
 * names only one layer. For each identifier reported as not unique, the layers of all maps are
 * flattened with their group paths and filtered to those whose path matches the identifier. Paths
 * are compared case-insensitively after cutting at the feature-layer postfix. The matches are
 * reversed; the first keeps its name and every later one gets a numbered suffix. The caller's
 * layerIdentifiers list gets each new path, so later renames avoid names chosen earlier, and a
 * localised warning and a contents refresh follow.
 */
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api
{
    public class LayerIdentifierUniquenessEnforcer
    {
        public void LayersAreUnique(Map map)
        {
        }

        /// <summary>
        /// Does all its work synchronously on the calling thread and returns an already completed
        /// task; layerIdentifiers is modified in place.
        /// </summary>
        public Task MakeLayersUniqueAsync(IMessageHandler messageHandler, ESRI.ArcGIS.Framework.IDocument document, IMxDocument mxdDocument, Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            // With nothing to rename, returns before any message is shown or the document is
            // refreshed.
            if (layerIdentifiersNotUnique.Count <= 0)
            {
                return Task.FromResult<object>(null);
            }

            var mapMapperService = new MapMapperService();
            // All maps of the document are scanned, not only the map argument, which is used
            // solely for the warning text.
            var iMaps = mapMapperService.GetArcMapMaps(document, mxdDocument);
            foreach (var layerIdentifier in layerIdentifiersNotUnique)
            {
                var layers =
                    iMaps.SelectMany(m =>
                    {
                        var layerMapperService = new LayerMapperService();
                        var layersWithPath = layerMapperService.GetLayerWithPath(m);
                        return layersWithPath;
                    }).Where(l =>
                    {
                        // A top-level layer's path has one entry, compared directly; for nested
                        // layers only the first and last entries are joined with //, so
                        // intermediate groups are ignored: a path of Base, Sub, Roads matches the
                        // identifier base//roads.
                        if (l.Value.Count == 1)
                        {
                            return l.Value.FirstOrDefault().ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix).Equals(layerIdentifier?.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix));
                        }
                        if (l.Value.Count >= 2)
                        {
                            return
                                $"{l.Value.FirstOrDefault().ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)}//{l.Value.LastOrDefault().ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)}"
                                    .Equals(layerIdentifier.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix));
                        }

                        // A layer with an empty path aborts the whole call with ApiException when
                        // ToList evaluates the query, after any renames already made for earlier
                        // identifiers.
                        throw new ApiException("No Layer Identifier");
                    }).Reverse().ToList();
                for (var index = 0; index < layers.Count; index++)
                {
                    // Index 0 of the reversed list keeps its name; only the later matches are
                    // renamed.
                    if (index > 0)
                    {
                        var post = 0;
                        while (true)
                        {
                            // The suffix starts at the layer's index and rises by post until the
                            // path is free: if Roads (1) already exists, index 1 becomes Roads
                            // (2), so index 2 finds Roads (2) taken and becomes Roads (3).
                            var name = $"{layers[index].Key.Name} ({index + post})";
                            // For nested layers the candidate path is prefixed with the first path
                            // entry and //, the same form the filter above compares.
                            var path = layers[index].Value.Count == 1 ? name : $"{layers[index].Value.FirstOrDefault()}//{name}";
                            // Candidates are compared with the same lowercasing and postfix
                            // cutting as the filter, so names differing only in case or postfix
                            // tail count as taken.
                            if (!layerIdentifiers.Select(x => x?.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)).Contains(path?.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)))
                            {
                                // Recording the new path before the next candidate is built keeps
                                // two layers from receiving the same suffix.
                                layerIdentifiers.Add(path);
                                layers[index].Key.Name = name;
#pragma warning disable 168
                                var layerPath = layers[index].Key.Name;
#pragma warning restore 168
                                break;
                            }
                            post++;
                        }
                    }
                }
            }

            // Shown once per call, after every identifier has been processed.
            messageHandler.ShowMessage(
                string.Format(
                    GlobalisationHelper.LocaliseString("CONNECTOR_LAYER_RENAMED_SHORT", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName),
                    map?.Name
                ),
                MessageType.Warning
            );

            // Refreshes the ArcMap contents view so the new layer names appear.
            mxdDocument.UpdateContents();
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Performs the same steps as MakeLayersUniqueAsync without the Task wrapper, so a change
        /// to one normally has to be repeated in the other.
        /// </summary>
        public void MakeLayersUnique(IMessageHandler messageHandler, ESRI.ArcGIS.Framework.IDocument document, IMxDocument mxdDocument, Map map, List<string> layerIdentifiers, List<string> layerIdentifiersNotUnique)
        {
            if (layerIdentifiersNotUnique.Count <= 0)
            {
                return;
            }

            var mapMapperService = new MapMapperService();
            var iMaps = mapMapperService.GetArcMapMaps(document, mxdDocument);
            foreach (var layerIdentifier in layerIdentifiersNotUnique)
            {
                var layers =
                    iMaps.SelectMany(m =>
                    {
                        var layerMapperService = new LayerMapperService();
                        var layersWithPath = layerMapperService.GetLayerWithPath(m);
                        return layersWithPath;
                    }).Where(l =>
                    {
                        if (l.Value.Count == 1)
                        {
                            return l.Value.FirstOrDefault().ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix).Equals(layerIdentifier?.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix));
                        }
                        if (l.Value.Count >= 2)
                        {
                            return
                                $"{l.Value.FirstOrDefault().ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)}//{l.Value.LastOrDefault().ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)}"
                                    .Equals(layerIdentifier.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix));
                        }

                        throw new ApiException("No Layer Identifier");
                    }).Reverse().ToList();
                for (var index = 0; index < layers.Count; index++)
                {
                    if (index > 0)
                    {
                        var post = 0;
                        while (true)
                        {
                            var name = $"{layers[index].Key.Name} ({index + post})";
                            var path = layers[index].Value.Count == 1 ? name : $"{layers[index].Value.FirstOrDefault()}//{name}";
                            if (!layerIdentifiers.Select(x => x?.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)).Contains(path?.ToLower().CutAfterStarts(Configuration.FeatureLayerPostFix)))
                            {
                                layerIdentifiers.Add(path);
                                layers[index].Key.Name = name;
#pragma warning disable 168
                                var layerPath = layers[index].Key.Name;
#pragma warning restore 168
                                break;
                            }
                            post++;
                        }
                    }
                }
            }

            messageHandler.ShowMessage(
                string.Format(
                    GlobalisationHelper.LocaliseString("CONNECTOR_LAYER_RENAMED_SHORT", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName),
                    map?.Name
                ),
                MessageType.Warning
            );

            mxdDocument.UpdateContents();
        }
    }
}
