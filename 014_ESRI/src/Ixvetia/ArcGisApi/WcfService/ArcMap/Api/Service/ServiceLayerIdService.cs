/*
 * Numbers a map's layers and standalone tables, stores each number in a server layer extension on
 * the object, and reads it back on request. The recursive setters draw numbers from one counter
 * passed by reference: each layer is numbered before its children, and tables are numbered after
 * all layers. Both setting and getting use the first IServerLayerExtension in the object's
 * extension list, and add a new one created from a fixed CLSID when none is found. Layers keep the
 * number under ServiceLayerID and tables under ServiceTableID.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using log4net;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service
{
    public class ServiceLayerIdService
    {
        private static readonly ILog _Logger = new DefaultLoggerAdapter<ServiceLayerIdService>();

        /// <summary>
        /// Layers are numbered first, depth-first, and then the standalone tables continue the same
        /// counter. Example: starting at layerId 0 with one layer whose children are A and B,
        /// followed by one table, the layer gets 1, A gets 2, B gets 3, the table gets 4, and
        /// layerId ends at 4.
        /// </summary>
        internal void SetServiceLayerIdsTableIdsRecursive(IMap map, ref int layerId)
        {
            //Layer
            foreach (ILayer layer in new LayerMapperService().GetLayersFromDataframe(map))
            {
                this.SetServiceLayerIdsRecursive(layer, ref layerId);
            }

            //StandaloneTable
            foreach (IStandaloneTable table in new LayerMapperService().GetStandaloneTablesFromDataframe(map))
            {
                // Tables go through the same SetServiceLayerId as layers; which key is written
                // depends on the extension interfaces the object implements.
                SetServiceLayerId(table, ++layerId);
            }
        }

        internal void SetServiceLayerIdsRecursive(ILayer layer, ref int layerId)
        {
            // The counter is incremented before the children are visited, so a parent always gets
            // a lower number than any of its descendants.
            this.SetServiceLayerId(layer, ++layerId);

            foreach (var childLayer in new LayerMapperService().GetChildrenFromLayer(layer))
            {
                this.SetServiceLayerIdsRecursive(childLayer, ref layerId);
            }
        }

        /// <summary>
        /// Writes id under ServiceLayerID into the first IServerLayerExtension among the layer's
        /// extensions and returns id. If none exists, it creates a new extension, writes the key
        /// and adds the extension; that path returns -1, as does any exception, which is logged.
        /// The caller ignores the return value.
        /// </summary>
        private int SetServiceLayerIdLayer(ILayerExtensions layerExtensions, int id)
        {
            try
            {
                for (int i = 0; i < layerExtensions.ExtensionCount; i++)
                {
                    object ext = layerExtensions.get_Extension(i);
                    IServerLayerExtension serverLayerExtension;

                    // A failing cast counts as no server extension, so the loop moves on to the
                    // next extension.
                    try
                    {
                        serverLayerExtension = ext as IServerLayerExtension;
                    }
                    catch (Exception)
                    {
                        serverLayerExtension = null;
                    }

                    if (serverLayerExtension != null)
                    {
                        // The property set is read, changed and assigned back, and the method
                        // stops at this first match, so later server extensions on the same layer
                        // are left untouched.
                        var serverProps = serverLayerExtension.ServerProperties;
                        serverProps.SetProperty("ServiceLayerID", id);
                        serverLayerExtension.ServerProperties = serverProps;
                        return id;
                    }
                }

                var serverExtension = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F7FD0EC9-F215-4E7F-B1F8-94BA0EB603B9"))) as IServerLayerExtension;
                var newLayerProps = serverExtension.ServerProperties ?? new PropertySetClass();
                newLayerProps.SetProperty("ServiceLayerID", id);
                serverExtension.ServerProperties = newLayerProps;
                layerExtensions.AddExtension(serverExtension);
            }
            catch (Exception ex)
            {
                _Logger.Error($"SetServiceLayerId(): {ex.Message}");
            }

            return -1;
        }

        /// <summary>
        /// Mirrors SetServiceLayerIdLayer for table extensions but writes the key ServiceTableID,
        /// with the same return values and logging.
        /// </summary>
        private int SetServiceLayerIdTable(ITableExtensions tableExtension, int id)
        {
            try
            {
                for (int i = 0; i < tableExtension.ExtensionCount; i++)
                {
                    object ext = tableExtension.get_Extension(i);
                    IServerLayerExtension serverLayerExtension;

                    try
                    {
                        serverLayerExtension = ext as IServerLayerExtension;
                    }
                    catch (Exception)
                    {
                        serverLayerExtension = null;
                    }

                    if (serverLayerExtension != null)
                    {
                        var serverProps = serverLayerExtension.ServerProperties;
                        serverProps.SetProperty("ServiceTableID", id);
                        serverLayerExtension.ServerProperties = serverProps;
                        return id;
                    }
                }

                var serverExtension = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F7FD0EC9-F215-4E7F-B1F8-94BA0EB603B9"))) as IServerLayerExtension;
                var newTableProps = serverExtension.ServerProperties ?? new PropertySetClass();
                newTableProps.SetProperty("ServiceTableID", id);
                serverExtension.ServerProperties = newTableProps;
                tableExtension.AddExtension(serverExtension);
            }
            catch (Exception ex)
            {
                _Logger.Error($"SetServiceLayerId(): {ex.Message}");
            }

            return -1;
        }

        /// <summary>
        /// Both casts are tried independently, so an object implementing both ILayerExtensions and
        /// ITableExtensions gets the id under both keys; an object implementing neither is left
        /// unchanged.
        /// </summary>
        private void SetServiceLayerId(object layerOrTable, int id)
        {
            var layerExtensions = layerOrTable as ILayerExtensions;
            var tableExtensions = layerOrTable as ITableExtensions;

            if (layerExtensions != null)
                this.SetServiceLayerIdLayer(layerExtensions, id);

            if (tableExtensions != null)
                this.SetServiceLayerIdTable(tableExtensions, id);
        }

        /// <summary>
        /// Reads ServiceTableID from the first IServerLayerExtension on the table and parses it to
        /// an int; a missing key gives -1. Any exception, including a value that int.Parse cannot
        /// read, is swallowed and gives -1.
        /// </summary>
        private int GetServiceLayerIdTable(ITableExtensions tableExtension)
        {
            try
            {
                for (int i = 0; i < tableExtension.ExtensionCount; i++)
                {
                    object ext = tableExtension.get_Extension(i);
                    IServerLayerExtension serverLayerExtension = null;

                    try
                    {
                        serverLayerExtension = ext as IServerLayerExtension;
                    }
                    catch (Exception)
                    {
                        serverLayerExtension = null;
                    }

                    if (serverLayerExtension != null)
                    {
                        var serverId = serverLayerExtension.ServerProperties.GetProperty("ServiceTableID");
                        if (serverId != null)
                            return int.Parse(serverId.ToString());
                        else
                            return -1;
                    }
                }

                // With no server extension present, one is added and the lookup is repeated
                // through GetServiceLayerId, so the second pass can find the new extension and
                // return its ServiceTableID, or -1 if that key is absent.
                var serverExtension = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F7FD0EC9-F215-4E7F-B1F8-94BA0EB603B9"))) as IServerLayerExtension;
                tableExtension.AddExtension(serverExtension);
                return this.GetServiceLayerId(tableExtension);
            }
            catch (Exception)
            {
            }

            return -1;
        }

        /// <summary>
        /// Performs the same lookup as GetServiceLayerIdTable but for ServiceLayerID. Here the cast
        /// is not wrapped in its own try, so a cast exception ends the whole lookup with -1 through
        /// the outer catch.
        /// </summary>
        private int GetServiceLayerIdLayer(ILayerExtensions layerExtensions)
        {
            try
            {
                for (int i = 0; i < layerExtensions.ExtensionCount; i++)
                {
                    IServerLayerExtension serverLayerExtension = layerExtensions.get_Extension(i) as IServerLayerExtension;
                    if (serverLayerExtension != null)
                    {
                        var serverId = serverLayerExtension.ServerProperties.GetProperty("ServiceLayerID");
                        if (serverId != null)
                            return int.Parse(serverId.ToString());
                        else
                            return -1;
                    }
                }

                var serverExtension = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("F7FD0EC9-F215-4E7F-B1F8-94BA0EB603B9"))) as IServerLayerExtension;
                layerExtensions.AddExtension(serverExtension);
                return this.GetServiceLayerId(layerExtensions);
            }
            catch (Exception)
            {
            }

            return -1;
        }

        /// <summary>
        /// Table extensions are checked before layer extensions, so an object implementing both
        /// reports its ServiceTableID. Example: a table with ServiceTableID 5 returns 5, and an
        /// object with neither interface returns -1. A lookup can add a server extension to an
        /// object that had none.
        /// </summary>
        public int GetServiceLayerId(object layerOrTable)
        {
            ITableExtensions tableExtensions = layerOrTable as ITableExtensions;
            ILayerExtensions layerExtensions = layerOrTable as ILayerExtensions;

            if (tableExtensions != null)
                return this.GetServiceLayerIdTable(tableExtensions);
           
            if (layerExtensions != null)
                return this.GetServiceLayerIdLayer(layerExtensions);

            return -1;
        }
    }
}
