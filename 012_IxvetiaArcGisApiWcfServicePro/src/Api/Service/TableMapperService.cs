/*
 * Builds a StandaloneTableLayer model from an ArcGIS Pro standalone table on the queued worker
 * thread. It comes in an awaitable form and a blocking form that do the same mapping. The model
 * gets its names, data source, field info and service table ID, and its Id comes from the caller's
 * getIDByUri callback, keyed by the table's path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
    public class TableMapperService
    {
        public async Task<BaseLayer> GetTableAsync(StandaloneTable st, Func<string, Guid> getIDByUri)
        {
            var layer = new StandaloneTableLayer();
            await QueuedTask.Run(() =>
            {
                // The path holds only the table name, so the key joined for getIDByUri is just
                // st.Name, since one element gives no comma.
                var totalPath = new List<string>
                {
                    st.Name
                };

                var definition = st.GetDefinition();
                ArcGIS.Core.Data.Table arcGisProTable = null;
                // If GetTable throws, arcGisProTable stays null and the mapping goes on with
                // fallbacks: DisplayName uses st.Name, TableName becomes null and field info is
                // skipped.
                try
                {
                    arcGisProTable = st.GetTable();
                }
                catch (Exception)
                {
                }

                layer.DisplayName = arcGisProTable == null ? st.Name : arcGisProTable.GetName();
                layer.AliasName = st.Name;
                // Standalone tables are always mapped as not visible.
                layer.Visibility = false;
                layer.TotalPath = totalPath;
                // The data source string is the table name followed by a semicolon, so a table
                // named Roads gives "Roads;".
                layer.DataSource = $"{st.Name};";
                layer.TableName = arcGisProTable?.GetName();
                new DataSourceMapperService().SetDataSource(layer, st.GetDataConnection());

                var tableDefinition = arcGisProTable?.GetDefinition();
                if (tableDefinition != null)
                {
                    // Field info is filled only when the underlying table and its definition could
                    // be read.
                    new FieldMapperService().SetFieldInfo(layer, tableDefinition.GetFields(), st.GetFieldDescriptions(), st, null, st);
                }

                layer.Uri = st.Name;
                layer.Id = getIDByUri(string.Join(",", totalPath));
                // Takes the same ServiceTableID that ServiceLayerIdService assigns and checks.
                layer.ServiceLayerId = definition.ServiceTableID;
                layer.MapName = st.Map.Name;
            });
            // The layer is returned only after the awaited task has filled it in.
            return layer;
        }

        public BaseLayer GetTable(StandaloneTable st, Func<string, Guid> getIDByUri)
        {
            var layer = new StandaloneTableLayer();
            // Blocks until the queued task finishes, so the returned layer is fully filled in.
            QueuedTask.Run(() =>
            {
                var totalPath = new List<string>
                {
                    st.Name
                };

                var definition = st.GetDefinition();
                ArcGIS.Core.Data.Table arcGisProTable = null;
                try
                {
                    arcGisProTable = st.GetTable();
                }
                catch (Exception)
                {
                }
                
                layer.DisplayName = arcGisProTable == null ? st.Name : arcGisProTable.GetName();
                layer.AliasName = st.Name;
                layer.Visibility = false;
                layer.TotalPath = totalPath;
                layer.DataSource = $"{st.Name};";
                layer.TableName = arcGisProTable?.GetName();
                new DataSourceMapperService().SetDataSource(layer, st.GetDataConnection());

                var tableDefinition = arcGisProTable?.GetDefinition();
                if (tableDefinition != null)
                {
                    new FieldMapperService().SetFieldInfo(layer, tableDefinition.GetFields(), st.GetFieldDescriptions(), st, null, st);
                }

                layer.Uri = st.Name;
                layer.Id = getIDByUri(string.Join(",", totalPath));
                layer.ServiceLayerId = definition.ServiceTableID;
                layer.MapName = st.Map.Name;
            }).GetAwaiter().GetResult();
            return layer;
        }
    }
}
