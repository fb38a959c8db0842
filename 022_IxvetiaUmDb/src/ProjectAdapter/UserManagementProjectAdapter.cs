/*
 * Forwards project, layer, user, import/export and session requests to the sub-services of a
 * UserManagementService or to an IUserManagementConnection, adding logging and a
 * ConnectionService.IsRunning check to many of them. The check behaves differently by method.
 * Deleting services or layers throws UmDbException, while saving, extent flags, project deletion
 * and layer rename or delete return silently. User synchronisation, export and threaded import
 * return false or null. Queries, cleanup, data source setting and validation, plain XML import,
 * login and rollback make no check. The class keeps no state of its own beyond one static logger.
 */
using Ixvetia.UmDb;
using log4net;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.Model;
using Ixvetia.UmDb.Model.InformationTree;
using Ixvetia.UmDb.Resources;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ixvetia.UmDb.ProjectAdapter
{
    public class UserManagementProjectAdapter
    {
        /// <summary>
        /// One logger shared by all instances; each message it writes is a resource format string
        /// filled with the connection's ToString text and call details.
        /// </summary>
        private static ILog log = new Shared.LoggerAdapter.DefaultLoggerAdapter<UserManagementProjectAdapter>();

        /// <summary>
        /// Reads the connection sub-service's state on every call; nothing is cached here.
        /// </summary>
        public bool IsRunning(UserManagementService umdbService)
        {
            return umdbService.ConnectionService.IsRunning;
        }

        public void Logout(IUserManagementConnection umdbService)
        {
            // The entry is written before Logout runs, so it is logged even if Logout throws.
            log.Info(string.Format(UmDbResources.UserManagement_Info7(), umdbService.ToString()));
            umdbService.Logout();            
        }

        public void DeleteService(ConfigurationProfile profile, string guidService, bool onlyDeleteWhenNoLayers, UserManagementService umdbService, Action<string> messageHandler, bool onlyShowMessages, System.Collections.Generic.List<string> ignoreLayers)
        {
            // flag is true for a stopped connection, which throws UmDbException before anything
            // reaches the staging service. The remaining arguments, including the ignore list and
            // the only-when-no-layers switch, go to DeleteMap unchanged.
            bool flag = !umdbService.ConnectionService.IsRunning;
            if (flag)
            {
                throw new UmDbException(UmDbResources.UmDbException_UmDb_Service_not_initialized());
            }

            UserManagementStaging usmSrv = umdbService.UserManagementStagingService;
            usmSrv.DeleteMap(profile,guidService,onlyDeleteWhenNoLayers, messageHandler, onlyShowMessages, ignoreLayers);
        }

        public void ShowInitialWarningWhenMultipleServicesWithSameName(Ixvetia.Shared.NotificationService.INotificationService notificationService, IUserManagementConnection userManagementService)
        {
            // A new migration helper is created on each call, and it decides whether a warning
            // about services sharing a name is shown through the given notification service.
            UserManagementMigrationLowerCase userManagementMigrationLowerCase = new UserManagementMigrationLowerCase();
            userManagementMigrationLowerCase.ShowInitialWarningWhenMultipleServicesWithSameName(notificationService, userManagementService);
        }

        public void DeleteLayers(ConfigurationProfile configurationProfile, UserManagementService userManagementService, string serviceGuid, List<string> layersToDelete, Action<string> messageHandler, bool onlyShowMessages)
        {
            // Same guard as DeleteService: a stopped connection throws UmDbException and
            // DeleteLayersOfMap is never reached.
            if (!userManagementService.ConnectionService.IsRunning)
            {
                throw new UmDbException(UmDbResources.UmDbException_UmDb_Service_not_initialized());
            }

            UserManagementStaging usmSrv = userManagementService.UserManagementStagingService;
            usmSrv.DeleteLayersOfMap(configurationProfile, serviceGuid, layersToDelete, messageHandler, onlyShowMessages);
        }

        /// <summary>
        /// This lookup and the layer queries below call the staging service directly, with no
        /// running check, and return its result as is.
        /// </summary>
        public string GetServiceGuid(UserManagementService umdbService, string serviceNormalized)
        {
            return umdbService.UserManagementStagingService.GetMapIdByName(serviceNormalized);
        }

        public List<IGeoLayer> GetLayersByService(UserManagementService userManagementService, string selectedService)
        {
            return userManagementService.UserManagementStagingService.GetLayersOfMapService(selectedService);
        }

        public List<IGeoLayer> GetLayersByProject(UserManagementService userManagementService, string projectId)
        {
            return userManagementService.UserManagementStagingService.GetLayersOfServiceProject(projectId);
        }

        public void Delete(UserManagementService userManagementService, ObservableCollection<IGeoMap> orphanedReferencesServices, ObservableCollection<IGeoLayer> orphanedReferencesLayers, ObservableCollection<IGeoNamed> orphanedReferencesMapViews, ObservableCollection<IGeoTable> orphanedReferencesTables, Action<string> messageHandler, Action<string> statusChanged)
        {
            // Hands the four orphaned collections, for services, layers, map views and tables, to
            // CleanupMapService with both callbacks; no running check comes first.
            userManagementService.UserManagementStagingService.CleanupMapService(orphanedReferencesServices, orphanedReferencesLayers, orphanedReferencesMapViews, orphanedReferencesTables, messageHandler, statusChanged);
        }

        public List<IGeoLayer> GetLayers(UserManagementService userManagementService)
        {
            return userManagementService.UserManagementStagingService.GetAllLayers();
        }

        /// <summary>
        /// Does nothing unless the connection is running and the configuration type is WOProject;
        /// no result tells the caller that the save was skipped.
        /// </summary>
        public void SaveProject(ConfigurationProfile profile, IProjectConfiguration configuration, UserManagementService umdbService, bool alwaysSynchroniseAlsoLayersFromHttpOnSave, Func<double[]> getDefaultFullExtent, Func<string, string, bool, bool> isServiceAvailable, Func<string, string, bool, Dictionary<string, LayerInformationForUserManagement>> getLayersFromConnector, Action<IXmlElement> refreshElementEvent, bool saveRestServices = true)
        {
            // flag is true for a stopped connection, so the body runs only while the connection is
            // running. flag2 below likewise lets only WOProject configurations through.
            bool flag = !umdbService.ConnectionService.IsRunning;
            if (!flag)
            {
                bool flag2 = configuration.ProjectconfigurationType != ProjectconfigurationType.WOProject;
                if (!flag2)
                {
                    log.Info(string.Format(UmDbResources.UserManagement_Info4(), umdbService.ConnectionService.ToString()));
                    // Pending work is committed, then the session is closed and opened again with
                    // the same profile before synchronising. If Login returns false, no
                    // notification, TOC commit or synchronisation follows, and the method still
                    // returns normally.
                    umdbService.ConnectionService.Commit();
                    umdbService.ConnectionService.Logout(true);
                    bool flag3 = umdbService.ConnectionService.Login(profile);
                    if (flag3)
                    {
                        umdbService.ConnectionService.NotificationService.ShowNotificationByMessageKey(NotificationType.Info, UmDbResources.UserManagement_Info_start_syncronisation());
                        umdbService.ConnectionService.CommitToc();

                        // Layers from HTTP are synchronised when either the caller's flag or the
                        // profile's IsUMSynchroniseAlsoLayersFromHttpOnSave is true, so false from
                        // the caller with true in the profile still passes true.
                        umdbService.SynchronisationService.SynchroniseDB(configuration, getDefaultFullExtent, saveRestServices, alwaysSynchroniseAlsoLayersFromHttpOnSave || profile.IsUMSynchroniseAlsoLayersFromHttpOnSave, isServiceAvailable, getLayersFromConnector, refreshElementEvent);
                    }
                }
            }
        }

        public string GetDllVersion()
        {
            // Uses a fresh UserManagementConnection, so the result does not depend on any
            // logged-in session.
            return new UserManagementConnection().GetDllVersion();
        }

        public void SetProjectFilterHasChanges(UserManagementService umdbService, bool changes, bool isFullExtent)
        {
            if(!umdbService.ConnectionService.IsRunning)
            {
                // Returns without logging when the connection is stopped, leaving both extent
                // flags untouched.
                return;
            }

            log.Info(string.Format(UmDbResources.MapServices_ProjectOverwriteCheck_HasArchiveXmlProjectExtentChange(), umdbService.ConnectionService.ToString(), changes, isFullExtent));

            // isFullExtent picks which flag receives changes. (changes true, isFullExtent true)
            // sets only HasXmlProjectFullExtentChanges, and isFullExtent false sets only
            // HasXmlProjectInitialExtentChanges. Each assignment is skipped when its
            // null-conditional chain yields null.
            if(isFullExtent && umdbService?.ConnectionService?.HasXmlProjectFullExtentChanges != null)
            {
                umdbService.ConnectionService.HasXmlProjectFullExtentChanges = changes;
            }

            if(!isFullExtent && umdbService?.ConnectionService?.HasXmlProjectInitialExtentChanges != null)
            {
                umdbService.ConnectionService.HasXmlProjectInitialExtentChanges = changes;
            }
        }

        public bool SynchroniseUsers(UserManagementService userManagementService, ConfigurationProfile selectedConfigurationProfileStaging, ConfigurationProfile selectedConfigurationProfileProduction, bool isSynchronisedPassword, bool isSynchronisedPasswordExpiration, bool isSynchronisedLastname, bool isSynchronisedFirstname, bool isSynchronisedEmail, bool isSynchronisedFax, bool isSynchronisedPhone, bool isSynchronisedCellphone, Action<string> statusChanged, bool makeDump)
        {
            // Returns false without logging for a stopped connection. Otherwise the staging
            // service's own result is returned, so false can come from either path.
            if (!userManagementService.ConnectionService.IsRunning)
            {
                return false;
            }

            log.Info(string.Format(UmDbResources.UserManagement_Info_synchro_user(), userManagementService.ConnectionService.ToString()));

            return userManagementService.UserManagementStagingService.SynchroniseUsers(selectedConfigurationProfileStaging, selectedConfigurationProfileProduction, isSynchronisedPassword, isSynchronisedPasswordExpiration, isSynchronisedLastname, isSynchronisedFirstname, isSynchronisedEmail, isSynchronisedFax, isSynchronisedPhone, isSynchronisedCellphone, statusChanged, makeDump);            
        }

        public async Task<string> ExportToFileThreadedAsync(UserManagementService umdbService, string filePath, Action<string> statusChanged)
        {
            // A stopped connection yields null. Otherwise one log entry is written before the
            // awaited export and one after it with the returned text.
            bool flag = !umdbService.ConnectionService.IsRunning;
            string result;
            if (flag)
            {
                result = null;
            }
            else
            {
                log.Info(string.Format(UmDbResources.UserManagement_Info_export_file(), umdbService.ConnectionService.ToString(), filePath));
                string exportToFileThreaded = await umdbService.ImportExportService.ExportToFileThreadedAsync(filePath, statusChanged);
                log.Info(string.Format(UmDbResources.UserManagement_Info_export_file_result(), umdbService.ConnectionService.ToString(), filePath, exportToFileThreaded));
                result = exportToFileThreaded;
            }
            return result;
        }

        /// <summary>
        /// Blocking counterpart of ExportToFileThreadedAsync, with the same null result for a
        /// stopped connection and the same two log entries around the export.
        /// </summary>
        public string ExportToFileThreaded(UserManagementService umdbService, string filePath, Action<string> statusChanged)
        {
            if (!umdbService.ConnectionService.IsRunning)
            {
                return null;
            }

            log.Info(string.Format(UmDbResources.UserManagement_Info_export_file(), umdbService.ConnectionService.ToString(), filePath));
            string exportToFileThreaded = umdbService.ImportExportService.ExportToFileThreaded(filePath, statusChanged);
            log.Info(string.Format(UmDbResources.UserManagement_Info_export_file_result(), umdbService.ConnectionService.ToString(), filePath, exportToFileThreaded));

            return exportToFileThreaded;            
        }

        public async Task<bool?> ImportXmlThreaded(UserManagementService umdbService, string filePath, Action<string> statusChanged)
        {
            // Returns null for a stopped connection. Unlike ImportXmlAsync, it writes no log
            // entries on the running path either.
            bool flag = !umdbService.ConnectionService.IsRunning;
            bool? result;
            if (flag)
            {
                result = null;
            }
            else
            {
                bool? importXmlThreaded = await umdbService.ImportExportService.ImportXmlThreadedAsync(filePath, statusChanged);
                result = importXmlThreaded;
            }
            return result;
        }

        public bool SetMapServicesDataSources(UserManagementService userManagementService, ConfigurationProfile selectedConfigurationProfileStaging, ConfigurationProfile selectedConfigurationProfileProduction, ObservableCollection<MapServiceParameter> mapserviceParameters, ObservableCollection<DatasourceParameter> datasourceParameters, List<string> serviceUrls, Action<string> statusChanged, bool makeDump = true)
        {
            // Forwards to the staging service without a running check; makeDump defaults to true
            // here.
            return userManagementService.UserManagementStagingService.SetMapServicesDataSources(selectedConfigurationProfileStaging, selectedConfigurationProfileProduction, mapserviceParameters, datasourceParameters, serviceUrls, statusChanged, makeDump);
        }

        public bool ValidateMapServicesDataSources(UserManagementService userManagementService, ConfigurationProfile selectedConfigurationProfileStaging, ObservableCollection<MapServiceParameter> mapserviceParameters, ObservableCollection<DatasourceParameter> datasourceParameters, List<string> serviceUrls)
        {
            // Validation takes only the staging profile, whereas SetMapServicesDataSources also
            // takes the production one.
            return userManagementService.UserManagementStagingService.ValidateMapServicesDataSources(selectedConfigurationProfileStaging, mapserviceParameters, datasourceParameters, serviceUrls);
        }

        public async Task<bool?> ImportXmlAsync(UserManagementService umdbService, string file, Action<string> statusChanged)
        {
            // Makes no running check before importing; the result, which may be null, is logged
            // and returned unchanged.
            log.Info(string.Format(UmDbResources.UserManagement_Info_import_xml_file(), umdbService.ConnectionService.ToString(), file));
            bool? importXmlThreaded = await umdbService.ImportExportService.ImportXmlThreadedAsync(file, statusChanged);
            log.Info(string.Format(UmDbResources.UserManagement_Info_import_xml_file_result(), umdbService.ConnectionService.ToString(), file, importXmlThreaded));
            return importXmlThreaded;      
        }

        public bool? ImportXml(UserManagementService umdbService, string file, Action<string> statusChanged)
        {
            // Blocking counterpart of ImportXmlAsync, with the same two log entries and no running
            // check.
            log.Info(string.Format(UmDbResources.UserManagement_Info_import_xml_file(), umdbService.ConnectionService.ToString(), file));
            bool? importXmlThreaded = umdbService.ImportExportService.ImportXmlThreaded(file, statusChanged);
            log.Info(string.Format(UmDbResources.UserManagement_Info_import_xml_file_result(), umdbService.ConnectionService.ToString(), file, importXmlThreaded));
            return importXmlThreaded;
        }

        public bool Login(IConfigurationProfileUmdbSettings profile, IUserManagementConnection umdbService)
        {
            // Login and GetVersion act on an IUserManagementConnection directly rather than on a
            // UserManagementService.
            return umdbService.Login(profile);
        }

        public string GetVersion(IUserManagementConnection umdbService)
        {
            return umdbService.GetVersion();
        }

        public Tuple<System.Collections.Generic.SortedList<string, string>, System.Collections.Generic.List<string>> GetServiceOrHostnames(UserManagementService umdbService, ConfigurationProfile selectedConfigurationProfileStaging, bool onlyHostnames, string filterByProjectName = null)
        {
            // Returns the staging service's pair of a sorted string map and a string list; a null
            // filterByProjectName is forwarded as null.
            return umdbService.UserManagementStagingService.GetServices(selectedConfigurationProfileStaging, onlyHostnames, filterByProjectName);
        }

        public List<IGeoMap> GetServices(UserManagementService userManagementService, ConfigurationProfile configurationProfile, string filterByProjectName = null)
        {
            return userManagementService.UserManagementStagingService.GetMapIds(configurationProfile, filterByProjectName);
        }

        public List<DatasourceParameter> GetDataSources(UserManagementService userManagementService, ConfigurationProfile selectedConfigurationProfileStaging)
        {
            return userManagementService.UserManagementStagingService.GetDataSources(selectedConfigurationProfileStaging);
        }

        public System.Collections.Generic.List<IGeoMapView> GetMapViewsFromUmdb(UserManagementService userManagementService, string filterByProjectName = null)
        {
            return userManagementService.UserManagementStagingService.GetAllMapViews(filterByProjectName);
        }

        public System.Collections.Generic.List<IGeoBaseMap> GetBaseMapssFromUmdb(UserManagementService userManagementService, string filterByProjectName = null)
        {
            return userManagementService.UserManagementStagingService.GetAllBaseMapIds(filterByProjectName);
        }

        public void DeleteProject(UserManagementService umdbService, string projectId)
        {
            // Silently does nothing for a stopped connection. Otherwise the service itself is
            // passed back into DeleteUmdbProject alongside the project id.
            if (!umdbService.ConnectionService.IsRunning)
            {
                return;
            }

            umdbService.SynchronisationService.DeleteUmdbProject(umdbService, projectId);
        }

        public void RenameLayer(string woProjectId, UserManagementService umdbService, System.Collections.Generic.List<ServiceData> services, string layerIdentifierOld, string layerIdentifierNew)
        {
            // Returns silently when the connection is stopped. Otherwise the layer service renames
            // the identifier across the given services, with a fixed false as the last argument.
            if (!umdbService.ConnectionService.IsRunning)
            {
                return;
            }

            umdbService.UserManagementLayerService.RenameLayer(woProjectId, services, layerIdentifierOld, layerIdentifierNew, false);
        }

        public void DeleteLayer(string woProjectId, UserManagementService umdbService, System.Collections.Generic.List<ServiceData> services, string layerIdentifierOld)
        {
            // Same silent guard as RenameLayer before the layer service deletes the identifier.
            if (!umdbService.ConnectionService.IsRunning)
            {
                return;
            }

            umdbService.UserManagementLayerService.DeleteLayer(woProjectId, services, layerIdentifierOld);
        }

        public System.Collections.Generic.IEnumerable<Project> GetProjectsData(UserManagementService userManagement)
        {
            // This and the next two queries read through UserManagementInformationService with no
            // running check.
            return userManagement.UserManagementInformationService.GetProjects();
        }

        public System.Collections.Generic.IEnumerable<Table> GetTablesData(UserManagementService userManagement)
        {
            return userManagement.UserManagementInformationService.GetTableData();
        }

        public System.Collections.Generic.IEnumerable<IGeoTable> GetTables(UserManagementService userManagement)
        {
            return userManagement.UserManagementInformationService.GetTables();
        }

        public void Rollback(UserManagementService userManagement)
        {
            // Rolls back on the connection sub-service without checking IsRunning.
            userManagement.ConnectionService.Rollback();
        }
    }
}
