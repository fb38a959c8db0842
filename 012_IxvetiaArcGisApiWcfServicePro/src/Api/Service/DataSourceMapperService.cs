/*
 * Turns a CIM data connection into a layer's DataSource string and DataSourceType code.
 * SetDataSource picks the connection kind. Standard, feature dataset and SQL query connections all
 * hand their dataset name, workspace connection string and workspace factory to
 * SetDataSourceByConnectionWorkspace. That method parses the connection string into key/value
 * pairs and appends the parts the factory kind needs. Service, relationship query table and route
 * event connections are left alone, and any other kind raises ApiException.
 */
using ArcGIS.Core.CIM;
using log4net;
using System;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.LoggerAdapter;
namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
	public class DataSourceMapperService
	{
		private readonly ILog _Logger = new DefaultLoggerAdapter(typeof(DataSourceMapperService));

		/// <summary>
		/// The three handled branches differ only in the cast, and each reads the same three
		/// properties. dataConnection must not be null, because a null falls through to the final
		/// branch, which calls GetType on it.
		/// </summary>
		public void SetDataSource(DataSourceLayer layer, CIMDataConnection dataConnection)
		{
			if (dataConnection is CIMStandardDataConnection)
			{
				var cimstandarddataconnection = dataConnection as CIMStandardDataConnection;
				this.SetDataSourceByConnectionWorkspace(layer, cimstandarddataconnection.Dataset, cimstandarddataconnection.WorkspaceConnectionString, cimstandarddataconnection.WorkspaceFactory);
			}
			else if (dataConnection is CIMFeatureDatasetDataConnection)
			{
				var cimstandarddataconnection = dataConnection as CIMFeatureDatasetDataConnection;
				this.SetDataSourceByConnectionWorkspace(layer, cimstandarddataconnection.Dataset, cimstandarddataconnection.WorkspaceConnectionString, cimstandarddataconnection.WorkspaceFactory);
			}
			else if (dataConnection is CIMSqlQueryDataConnection)
			{
				var cimstandarddataconnection = dataConnection as CIMSqlQueryDataConnection;
				this.SetDataSourceByConnectionWorkspace(layer, cimstandarddataconnection.Dataset, cimstandarddataconnection.WorkspaceConnectionString, cimstandarddataconnection.WorkspaceFactory);
			}
			else if (dataConnection is CIMAGSServiceConnection || dataConnection is CIMRelQueryTableDataConnection || dataConnection is CIMRelQueryTableDataConnection || dataConnection is CIMRouteEventDataConnection)
			{
				// ignore
			}
			else
			{
				throw new ApiException($"Layer {layer.MapName} ({string.Join("/", layer.TotalPath)}): has dataconnection which is not supported yet: {dataConnection.GetType()}.");
			}
		}

		/// <summary>
		/// Appends to layer.DataSource rather than replacing it, so a second call on the same layer
		/// concatenates onto the earlier text.
		/// </summary>
		private void SetDataSourceByConnectionWorkspace(DataSourceLayer layer, string datasetName, string workspaceConnectionString, WorkspaceFactory type)
		{
			var connectionParameterValue = new Dictionary<string, string>();
			// Segments without '=' are skipped, and only the text between the first and second '='
			// becomes the value. Keys are matched exactly below, so lowercase keys are not
			// recognised.
			foreach (var parameterWithValue in workspaceConnectionString.Split(';'))
			{
				if (!parameterWithValue.Contains("=")) continue;

				var parameter = parameterWithValue.Split('=')[0];
				var value = parameterWithValue.Split('=')[1];

				// On duplicate keys the first occurrence wins.
				if (!connectionParameterValue.ContainsKey(parameter))
				{
					connectionParameterValue.Add(parameter, value);
				}
			}

			var database = "";
			var server = "";
			var username = "";
			var version = "";
			var instance = "";
			switch (type)
			{
				case WorkspaceFactory.FileGDB:
					layer.DataSourceType = "E";
					foreach (var keyValue in connectionParameterValue)
					{
						if (keyValue.Key == "DATABASE")
						{
							database = keyValue.Value;
						}
					}
					// For example, dataset Roads with DATABASE=db1 appends "Roads;;db1;;"; a
					// missing DATABASE leaves an empty slot between the separators.
					layer.DataSource = layer.DataSource + datasetName + ";;" + database + ";;";
					break;

				case WorkspaceFactory.SDE:
					layer.DataSourceType = "E";
					foreach (var keyValue in connectionParameterValue)
					{
						switch (keyValue.Key)
						{
							case "DATABASE":
								database = keyValue.Value;
								break;
							case "SERVER":
								server = keyValue.Value;
								break;
							case "USER":
								username = keyValue.Value;
								break;
							case "VERSION":
								version = keyValue.Value;
								break;
							case "INSTANCE":
								instance = keyValue.Value;
								break;
						}
					}
					// Five slots in fixed order, with absent keys left empty; e.g.
					// SERVER=s1;DATABASE=d1 with no other keys appends "s1;;d1;;".
					layer.DataSource = layer.DataSource + server + ";" + instance + ";" + database + ";" + username + ";" + version;

					// The SDE case ends with type S, replacing the E set at the start of the case.
					layer.DataSourceType = "S";
					break;

				default:
					// Any other factory leaves DataSource untouched, marks the type P and only
					// logs.
					layer.DataSourceType = "P";
					this._Logger.Error($"Invalid workspace: {string.Join(",", layer.TotalPath)}");
					break;
			}
		}
	}
}
