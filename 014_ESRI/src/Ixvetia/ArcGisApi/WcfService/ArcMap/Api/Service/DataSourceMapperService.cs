/*
 * Appends a description of a dataset's workspace connection to a DataSourceLayer and sets a
 * one-letter type code for it. File-system and local-database workspaces yield name;;path;; with
 * type E or P. Remote-database workspaces yield server;instance;database;user;version with type S,
 * and any other workspace type is only logged. A null dataset leaves the layer unchanged, and any
 * exception clears both fields.
 */
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service
{
    public class DataSourceMapperService
    {
        private static readonly ILog _Logger = new DefaultLoggerAdapter<DataSourceMapperService>();

        /// <summary>
        /// DataSource is appended to, not replaced, so calling this more than once for a layer
        /// concatenates the descriptions.
        /// </summary>
        public void SetDataSource(DataSourceLayer layer, IDataset dataset)
        {
            try
            {
                if (dataset != null)
                {
                    // The per-layer debug trace is written only when Configuration.IsDev is set.
                    if (Configuration.IsDev)
                    {
                        _Logger.Debug($"SetDataSource: {string.Join(",", layer.TotalPath)}: {layer.GetType()}"); ;
                    }
                    var workspace = dataset.Workspace;
                    // Names and values come back as two parallel arrays, matched by index in the
                    // loops below.
                    workspace.ConnectionProperties.GetAllProperties(out var vNames, out var vValues);
                    var vNameList = (Array)vNames;
                    var vValueList = (Array)vValues;
                    if (workspace.Type == esriWorkspaceType.esriFileSystemWorkspace ||
                        workspace.Type == esriWorkspaceType.esriLocalDatabaseWorkspace)
                    {
                        // Stays empty when no DATABASE property exists, giving Parcels;;;; for a
                        // dataset named Parcels.
                        var strPath = "";
                        for (var i = 0; i < vNameList.Length; i++)
                        {
                            // Property names are compared upper-cased, so database and Database
                            // also match; the first match wins.
                            if (vNameList.GetValue(i).ToString().ToUpper() == "DATABASE")
                            {
                                strPath = vValueList.GetValue(i).ToString();
                                break;
                            }
                        }
                        layer.DataSource += dataset.Name + ";;" + strPath + ";;";

                        // The workspace factory's class ID is compared upper-cased with one fixed
                        // GUID: a match gives type E, anything else P.
                        if ((workspace.WorkspaceFactory.GetClassID().Value.ToString().ToUpper() == "{71FE75F0-EA0C-4406-873E-B7D53748AE7E}"))
                        {
                            layer.DataSourceType = "E";
                        }
                        else
                        {
                            layer.DataSourceType = "P";
                        }
                    }
                    else if (workspace.Type == esriWorkspaceType.esriRemoteDatabaseWorkspace)
                    {
                        var strDB = "";
                        var strServer = "";
                        var strUser = "";
                        var strVersion = "";
                        var strInstance = "";
                        // Properties that are absent stay empty and a repeated name overwrites the
                        // earlier value, so a connection with only SERVER S1 and DATABASE D1 gives
                        // S1;;D1;;.
                        for (var i = 0; i < vNameList.Length; i++)
                        {
                            switch (vNameList.GetValue(i).ToString().ToUpper())
                            {
                                case "DATABASE":
                                    strDB = vValueList.GetValue(i).ToString();
                                    break;
                                case "SERVER":
                                    strServer = vValueList.GetValue(i).ToString();
                                    break;
                                case "USER":
                                    strUser = vValueList.GetValue(i).ToString();
                                    break;
                                case "VERSION":
                                    strVersion = vValueList.GetValue(i).ToString();
                                    break;
                                case "INSTANCE":
                                    strInstance = vValueList.GetValue(i).ToString();
                                    break;
                            }
                        }
                        layer.DataSource += strServer + ";" + strInstance + ";" + strDB + ";" + strUser + ";" + strVersion;
                        layer.DataSourceType = "S";
                    }
                    else
                    {
                        // Other workspace types leave DataSource and DataSourceType untouched.
                        _Logger.Error(
                            $"Invalid workspace: {string.Join(",", layer.TotalPath)}");
                    }
                }
            }
            catch (Exception)
            {
                layer.DataSourceType = null;
                layer.DataSource = "";
            }
        }
    }
}
