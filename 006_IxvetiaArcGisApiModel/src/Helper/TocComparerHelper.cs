/*
 * Compares two snapshots of a table of contents, given as lists of Map with their layers, and
 * turns the differences into events. GetMapChangedEvents matches maps by Id to report removed,
 * added and renamed maps. GetTocMapContentChangedEvent takes each map present in both snapshots
 * and matches its layers by TotalPath; it calls GetContentChangedEvents for every matched pair to
 * detect alias changes. No state is kept between calls: the caller passes the previous and current
 * lists each time and gets back a new event list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.Shared.Helper;

namespace Ixvetia.ArcGisApi.Model.Helper
{
    public static class TocComparerHelper
    {
        /// <summary>
        /// The result lists all removed events first, then added or renamed events in modelAfter
        /// order. A null modelBefore gives an empty list, so the first snapshot produces no added
        /// events.
        /// </summary>
        public static List<MapStateChangedEvent> GetMapChangedEvents(Guid connectorInstanceId, List<Map> modelBefore, List<Map> modelAfter)
        {
            var result = new List<MapStateChangedEvent>();
            if (modelBefore == null)
            {
                return result;
            }

            foreach (var mb in modelBefore)
            {
                // Callers must pass a non-null modelAfter, because only modelBefore is checked
                // above. A map whose Id is missing from modelAfter is reported as removed and
                // carries the old map.
                if (modelAfter.Where(m => m.Id == mb.Id).FirstOrDefault() == null)
                {
                    result.Add(new MapRemovedEvent(connectorInstanceId, mb));
                }
            }

            foreach (var ma in modelAfter)
            {
                var mapOld = modelBefore.Where(m => m.Id == ma.Id).FirstOrDefault();
                if (mapOld == null)
                {
                    result.Add(new MapAddedEvent(connectorInstanceId, ma));
                }
                
                // A rename needs a non-empty new name that differs from the old one under
                // case-sensitive ordinal Equals. For example, "Roads" to "roads" counts as a
                // rename, while a new name that is empty is not reported.
                if (!string.IsNullOrEmpty(ma.Name))
                {
                    if (mapOld != null && !ma.Name.Equals(mapOld.Name))
                    { 
                        result.Add(new MapRenamedEvent(connectorInstanceId, ma, mapOld));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Compares one before/after layer pair that shares a path and returns zero, one or two
        /// events: a layer alias change for feature layers and a field alias change for layers that
        /// expose fields.
        /// </summary>
        public static List<Event> GetContentChangedEvents(Guid connectorInstanceId, Map mapAfter, BaseLayer layerBefore, BaseLayer layerAfter)
        {
            var result = new List<Event>();

            if (layerBefore is FeatureLayer && layerAfter is FeatureLayer)
            {
                FeatureLayer flBefore = (FeatureLayer)layerBefore;
                FeatureLayer flAfter = (FeatureLayer)layerAfter;
                // When either alias is null, an event fires only if exactly one of them is null;
                // two null aliases count as unchanged.
                if (flBefore.AliasName == null || flAfter.AliasName == null)
                {
                    if (flBefore.AliasName != flAfter.AliasName)
                    {
                        result.Add(new LayerContentChangedEvent(connectorInstanceId, mapAfter, layerAfter, ContentChangedType.LayerAliasNameChanged, new List<string> { flAfter.AliasName }));
                    }
                }
                else
                {
                    if (!flBefore.AliasName.Equals(flAfter.AliasName))
                    {
                        result.Add(new LayerContentChangedEvent(connectorInstanceId, mapAfter, layerAfter, ContentChangedType.LayerAliasNameChanged, new List<string> { flAfter.AliasName }));
                    }
                }
            }

            // This check is independent of the FeatureLayer check above, so a layer that satisfies
            // both can yield both events.
            if (layerBefore is IFieldLayer && layerAfter is IFieldLayer)
            {
                IFieldLayer ifieldLayerBefore = (IFieldLayer)layerBefore;
                IFieldLayer ifieldLayerAfterwWithday = (IFieldLayer)layerAfter;

                if (ifieldLayerBefore.Fields == null || ifieldLayerAfterwWithday.Fields == null)
                {
                    // If Fields is null on either side, reference inequality decides: both null
                    // means no change, one null means a change. This event carries the map but not
                    // the layer.
                    if (ifieldLayerBefore.Fields != ifieldLayerAfterwWithday.Fields)
                    {
                        result.Add(new LayerContentChangedEvent(connectorInstanceId, mapAfter, ContentChangedType.FieldAliasNameChanged));
                    }
                }
                else
                {
                    // Only non-empty aliases are kept, sorted and concatenated, so reordering
                    // fields or adding a field without an alias raises nothing. For example, the
                    // aliases Zone, Area and an empty alias give "AreaZone" in any order.
                    var displayNameJoined1 = string.Join("", ifieldLayerBefore.Fields.Where(f => !string.IsNullOrEmpty(f.Alias)).OrderBy(f => f.Alias).Select(f => f.Alias));
                    var displayNameJoined2 = string.Join("", ifieldLayerAfterwWithday.Fields.Where(f => !string.IsNullOrEmpty(f.Alias)).OrderBy(f => f.Alias).Select(f => f.Alias));

                    if (!string.Equals(displayNameJoined1, displayNameJoined2))
                    {
                        result.Add(new LayerContentChangedEvent(connectorInstanceId, mapAfter, ContentChangedType.FieldAliasNameChanged));
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Create Events which are triggered since last Update of TOC
        /// </summary>
        public static List<Event> GetTocMapContentChangedEvent(Guid connectorInstanceId, List<Map> modelBefore, List<Map> modelAfter)
        {
            var result = new List<Event>();
            // If either snapshot is missing, no events are produced. Maps present in only one
            // snapshot are skipped below, so their layers produce no events here.
            if (modelBefore == null || modelAfter == null)
            {
                return result;
            }

            foreach (var ma in modelAfter)
            {
                var mapBefore = modelBefore.Where(m => m.Id == ma.Id).FirstOrDefault();
                if (mapBefore != null)
                {
                    // layersWithChanges collects old layers that have no path match in the new
                    // map, and layersAdded collects new layers that have no match in the old one.
                    var layersWithChanges = new List<BaseLayer>();
                    var layersRemoved = new List<BaseLayer>();
                    var layersAdded = new List<BaseLayer>();

                    foreach (var layerBefore in mapBefore.Layers)
                    {
                        bool isInAfter = false;
                        foreach (var layerAfter in ma.Layers)
                        {
                            // Every new layer with an equal TotalPath is compared for content, so
                            // duplicate paths give one comparison per match.
                            if (StringHelper.IsPathEqual(layerAfter.TotalPath, layerBefore.TotalPath))
                            {
                                GetContentChangedEvents(connectorInstanceId, ma, layerBefore, layerAfter).ForEach(e => result.Add(e));
                                isInAfter = true;
                            }
                        }
                        if (!isInAfter)
                        {
                            layersWithChanges.Add(layerBefore);
                        }
                    }
                    
                    foreach (var layerAfter in ma.Layers)
                    {
                        bool isInBefore = false;
                        foreach (var layerBefore in mapBefore.Layers)
                        {
                            if (StringHelper.IsPathEqual(layerAfter.TotalPath, layerBefore.TotalPath))
                            {
                                isInBefore = true;
                            }
                        }
                        if (!isInBefore)
                        {
                            layersAdded.Add(layerAfter);
                        }
                    }

                    // Sorting by path depth makes shallower layers pair up first; for example, an
                    // unmatched layer at depth 1 is tried before one at depth 3.
                    var layersAddedSorted = layersAdded.OrderBy(o => o.TotalPath.Count).ToList();
                    var layersWithChangesSorted = layersWithChanges.OrderBy(o => o.TotalPath.Count).ToList();

                    // In the first pass, an unmatched old layer and an unmatched new layer under
                    // an equal DirectoryPath count as a rename. For example, if old P and Q and
                    // new R are left unmatched and R's DirectoryPath equals P's, P is reported as
                    // renamed under its old Id, R is used up, and Q remains.
                    foreach (var layerBefore in layersWithChangesSorted)
                    {
                        foreach (var layerAfter in layersAddedSorted)
                        {
                            if (StringHelper.IsPathEqual(layerAfter.DirectoryPath, layerBefore.DirectoryPath))
                            {
                                result.Add(new LayerRenamedEvent(connectorInstanceId, ma, layerBefore.Id, layerBefore, layerAfter));
                                // Removing the pair from the working lists and the sorted list
                                // keeps it out of later passes. The break is required because
                                // layersAddedSorted is being enumerated and would throw on the
                                // next step after a removal.
                                layersAdded.Remove(layerAfter);
                                layersAddedSorted.Remove(layerAfter);
                                layersWithChanges.Remove(layerBefore);

                                break;
                            }
                        }
                    }

                    // In the second pass, old layers not paired as renames are matched to a
                    // remaining new layer with an equal last TotalPath element and reported as
                    // moved.
                    foreach (var layerBefore in layersWithChangesSorted)
                    {
                        // layersWithChangesSorted still contains layers used up in the first pass,
                        // so the working list decides which ones are left.
                        if (!layersWithChanges.Contains(layerBefore))
                        {
                            continue;
                        }
                        foreach (var layerAfter in layersAddedSorted)
                        {
                            if (layerAfter.TotalPath.Last().Equals(layerBefore.TotalPath.Last()))
                            {
                                result.Add(new LayerMovedEvent(connectorInstanceId, ma, layerBefore.Id, layerBefore, layerAfter));
                                layersAdded.Remove(layerAfter);
                                layersAddedSorted.Remove(layerAfter);
                                layersWithChanges.Remove(layerBefore);

                                break;
                            }
                        }
                    }

                    //Remaining as Removed
                    foreach (var layerBefore in layersWithChanges)
                    {
                        result.Add(new LayerRemovedEvent(connectorInstanceId, ma, layerBefore.Id, layerBefore));
                    }

                    //Mabye added
                    foreach (var layerAfter in layersAdded)
                    {
                        // Each leftover new layer yields both a LayerAddedEvent and a map-level
                        // FieldAliasNameChanged event.
                        result.Add(new LayerAddedEvent(connectorInstanceId, ma, layerAfter.Id, layerAfter));
                        result.Add(new LayerContentChangedEvent(connectorInstanceId, ma, ContentChangedType.FieldAliasNameChanged));
                    }
                }

            }

            return result;
        }


    }
}
