/*
 * Builds a StandaloneTableLayer model from a map's standalone table, filling in its name, data
 * source, field info, id and service table number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service
{
    public class TableMapperService
    {
        public BaseLayer GetTable(IStandaloneTable standaloneTable, IMap map, Func<string, Guid> getIdByUri)
        {
            List<string> uri = new List<string>() { standaloneTable.Name };
            var table = new StandaloneTableLayer()
            {
                // Nur der Name des Layers
                DisplayName = standaloneTable.Name,
                Visibility = false,

                // Der gesammte Pfad mit Gruppenlayern
                TotalPath = uri,
            };

            IDataset pDataset = standaloneTable as IDataset;

            // DataSourceType is cleared when the table is invalid, has no dataset or has no
            // underlying ITable.
            if (!standaloneTable.Valid || pDataset == null || standaloneTable?.Table == null)
            {
                table.DataSourceType = null;
            }
            table.DataSource = pDataset == null ? null : pDataset.Name + ";";
            table.TableName = standaloneTable.Table == null ? null : standaloneTable.Name;

            if (standaloneTable.Table != null)
            {
                try
                {
                    // When the table exists, DataSource is replaced by the table's own name plus
                    // ";", falling back to the dataset name if reading the name throws.
                    table.DataSource = standaloneTable.Name + ";";
                }
                catch (Exception)
                {
                    pDataset = standaloneTable as IDataset;
                    table.DataSource = pDataset.Name + ";";
                }

                table.AliasName = standaloneTable.Name;
            }

            new FieldMapperService().SetFieldInfo(table, standaloneTable);

            // Innere Daten
            table.Uri = standaloneTable.Name;
            // The path list holds only the table name, so the id key is just that name; for
            // example, "Parcels" for a table named Parcels.
            table.Id = getIdByUri(String.Join(",", uri));
            table.MapName = map.Name;
            // This lookup can add a server extension to the table when it has none.
            table.ServiceLayerId = new ServiceLayerIdService().GetServiceLayerId(standaloneTable);
            return table;
        }
    }
}
