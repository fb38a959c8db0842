/*
 * Assigns and checks sequential service IDs for a map's layers and standalone tables, doing the
 * ArcGIS Pro work on the queued worker thread. Layers come first, in flattened order, and then the
 * standalone tables. One counter runs through both and is raised before each item, so a start
 * value of -1 gives IDs 0, 1, 2 and so on. The Set methods write an ID only where it differs and
 * hand back the last ID used, while the Check methods walk the same order and report false at the
 * first mismatch. Each operation has a blocking form and an awaitable form.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
    public class ServiceLayerIdService
    {
        /// <summary>
        ///     zum Probleme lösen
        /// </summary>
        public void SetServiceLayerIdsTableIdsRecursive(Map arcGisProMap, ref int layerId)
        {
            // A ref parameter cannot be captured by a lambda, so the counter runs in a local and
            // is copied back into layerId after the task.
            var lId = layerId;
            // Blocks the caller until the queued task has finished, so layerId is written back
            // only after every definition has been updated.
            QueuedTask.Run(() =>
            {
                foreach (var layer in arcGisProMap.GetLayersAsFlattenedList())
                {
                    var mapDefinition = layer.GetDefinition();
                    // The counter moves up even when the definition is null, so such an item still
                    // uses an ID. From -1 with three layers, the layers get 0, 1 and 2, and the
                    // first table gets 3.
                    lId++;
                    // Items that already hold the expected ID are left alone, so SetDefinition
                    // runs only for real changes.
                    if (mapDefinition != null && mapDefinition.ServiceLayerID != lId)
                    {
                        mapDefinition.ServiceLayerID = lId;
                        layer.SetDefinition(mapDefinition);
                    }
                }

                // Tables carry on from the last layer ID instead of starting again.
                foreach (var table in arcGisProMap.StandaloneTables)
                {
                    var mapDefinition = table.GetDefinition();
                    lId++;
                    if (mapDefinition != null && mapDefinition.ServiceTableID != lId)
                    {
                        mapDefinition.ServiceTableID = lId;
                        table.SetDefinition(mapDefinition);
                    } 
                }
            }).GetAwaiter().GetResult();

            // Holds the last ID assigned, or the start value when the map has no layers and no
            // tables.
            layerId = lId;
        }

        /// <summary>
        ///     zum Probleme lösen
        /// </summary>
        public async Task<int> SetServiceLayerIdsTableIdsRecursiveAsync(Map arcGisProMap, int layerId)
        {
            // layerId is a by-value copy here, so the caller sees the result only through the
            // returned value.
            var lId = layerId;
            await QueuedTask.Run(() =>
            {
                foreach (var layer in arcGisProMap.GetLayersAsFlattenedList())
                {
                    var mapDefinition = layer.GetDefinition();
                    lId++;
                    if (mapDefinition != null 
                        && mapDefinition.ServiceLayerID != lId)
                    {
                        mapDefinition.ServiceLayerID = lId;
                        layer.SetDefinition(mapDefinition);
                    }
                }

                foreach (var table in arcGisProMap.StandaloneTables)
                {
                    var mapDefinition = table.GetDefinition();
                    lId++;
                    if (mapDefinition != null
                        && mapDefinition.ServiceTableID != lId)
                    {
                        mapDefinition.ServiceTableID = lId;
                        table.SetDefinition(mapDefinition);
                    }
                }
            });

            // The returned value is the last ID consumed, which a caller can use to keep numbering
            // after this map.
            layerId = lId;
            return layerId;
        }

        /// <summary>
        ///     zum Probleme lösen
        /// </summary>
        public bool CheckServiceLayerIdsTableIdsRecursive(Map arcGisProMap, int layerId)
        {
            // Uses the same start value and counting as the Set methods and never writes, so it
            // returns true exactly when Set with that start would change nothing.
            var lId = layerId;
            var result = true;
            QueuedTask.Run(() =>
            {
                foreach (var layer in arcGisProMap.GetLayersAsFlattenedList())
                {
                    var mapDefinition = layer.GetDefinition();
                    lId++;
                    if (mapDefinition != null
                        && mapDefinition.ServiceLayerID != lId)
                    {
                        result = false;
                        // Stops at the first layer whose ID does not match. Items with a null
                        // definition still advance the counter but are never treated as a
                        // mismatch.
                        break;
                    }
                }

                // Tables are checked only if every layer matched.
                if (result)
                {
                    foreach (var table in arcGisProMap.StandaloneTables)
                    {
                        var mapDefinition = table.GetDefinition();
                        lId++;
                        if (mapDefinition != null
                            && mapDefinition.ServiceTableID != lId)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }).GetAwaiter().GetResult();

            // Returns true when every ID matches, which includes a map with no layers or tables.
            return result;
        }

        /// <summary>
        ///     zum Probleme lösen
        /// </summary>
        public async Task<bool> CheckServiceLayerIdsTableIdsRecursiveAsync(Map arcGisProMap, int layerId)
        {
            var lId = layerId;
            var result = true;

            await QueuedTask.Run(() =>
            {
                foreach (var layer in arcGisProMap.GetLayersAsFlattenedList())
                {
                    var mapDefinition = layer.GetDefinition();
                    lId++;
                    if (mapDefinition != null
                        && mapDefinition.ServiceLayerID != lId)
                    {
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    foreach (var table in arcGisProMap.StandaloneTables)
                    {
                        var mapDefinition = table.GetDefinition();
                        lId++;
                        if (mapDefinition != null
                            && mapDefinition.ServiceTableID != lId)
                        {
                            result = false;
                            break;
                        }
                    }
                }
            });

            return result;
        }
    }
}
