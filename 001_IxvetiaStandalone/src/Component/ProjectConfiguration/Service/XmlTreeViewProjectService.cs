/*
 * Saves a project configuration together with its user management database (UMDB).
 * SaveUmdbAndProjectConfiguration clears the read-only flag on the target file and synchronises
 * the UMDB through SynchroniseUmdb. It then creates the backups the project transformer asks for,
 * runs the ON_SAVE transformation, writes the XML and shows a success notice. SynchroniseUmdb
 * gives the user management adapter callbacks that read the tree view model's ESRI connections:
 * for the main service's extent, whether a service is connected, a service's layers, and
 * refreshing the tree node around a changed element. Without a tree view model the callbacks fall
 * back to null, false, an empty dictionary or no action.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.UmDb;
using Ixvetia.UmDb.Model;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class XmlTreeViewProjectService
    {
        /// <summary>
        /// Set only by the first constructor; stays null with the parameterless one, and then the
        /// callbacks in SynchroniseUmdb take their fallbacks.
        /// </summary>
        public XmlTreeViewModel XmlTreeViewModel { get; private set; }

        public XmlTreeViewProjectService(XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
        }

        /// <summary>
        /// Leaves XmlTreeViewModel null, so a UserManagementService must be passed to the save
        /// explicitly if one is needed.
        /// </summary>
        public XmlTreeViewProjectService()
        {
        }

        /// <summary>
        /// Saves <see cref="ProjectConfiguration"/> and <see cref="UserManagementService"/>
        /// 
        /// If <paramref name="userManagementService"/> is null, XmlTreeViewModel.UserManagementService is taken
        /// </summary>
        /// <param name="notificationService"></param>
        /// <param name="configurationProfile"></param>
        /// <param name="projectConfiguration"></param>
        /// <param name="fullPath"></param>
        /// <param name="userManagementService"></param>
        /// <returns>true if succeeded, false en error occured</returns>
        public bool SaveUmdbAndProjectConfiguration(INotificationService notificationService, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, bool saveRestServices, string fullPath = null, UserManagementService userManagementService = null, Action<Exception> errorCallback = null)
        {
            // projectConfiguration must not be null, since its XmlModel is read here whenever no
            // path is given.
            fullPath = fullPath ?? projectConfiguration.XmlModel.DocumentPath;
            // If neither source has a service, null is passed on to the synchronisation.
            userManagementService = userManagementService ?? XmlTreeViewModel?.UserManagementService;

            FileHelper.TrySetFileNotReadOnly(fullPath);
            // Runs before the try block, so an exception here is not caught by this method and
            // errorCallback is not invoked; false means layers from HTTP connections are not
            // forced to synchronise.
            SynchroniseUmdb(configurationProfile, userManagementService, projectConfiguration, false, saveRestServices);

            try
            {
                // Each backup the transformer requests for ON_SAVE gets its own BackupService,
                // built from its name under the project's absolute path; backups are requested
                // before the transformation runs.
                projectConfiguration.GetProjectTransformer().GetNeededBackup(configurationProfile, projectConfiguration, TransformTrigger.ON_SAVE)
                    .ForEach(
                        b =>
                            {
                                var backupService = new BackupService();
                                backupService.Init(XmlTreeViewModel);
                                backupService.CreateBackupFilePath(b.BackupName, false, projectConfiguration.AbsolutePath);
                            });

                // Every message produced by the transformation is sent to the notification
                // service.
                projectConfiguration.GetProjectTransformer().TransformToNew(configurationProfile, projectConfiguration, TransformTrigger.ON_SAVE)
                    .Messages.ForEach(m => m.Notify(notificationService));
            }
            catch (Exception ex)
            {
                // Any exception from the backups or the transformation ends the save: the file is
                // not written, the error is shown and false is returned.
                notificationService.ShowNotificationByMessage(NotificationType.Error, $"Error transforming configuration: {ex.Message}\n{ex.StackTrace}");
                errorCallback?.Invoke(ex);
                return false;
            }

            // Only reached when the transformation succeeded; exceptions from SaveAs are not
            // caught here.
            projectConfiguration.XmlModel.SaveAs(new UIThreadDispatcher(), notificationService, configurationProfile, projectConfiguration, fullPath, new BralemexValidationErrorFactory(configurationProfile, projectConfiguration));

            ShowSaveUmdbandProjectConfigurationSuccess(notificationService, projectConfiguration);

            return true;
        }

        /// <summary>
        /// Shows a success dialog. <paramref name="projectConfiguration"/> must not be null. <paramref name="notificationService"/> must not be null.
        /// </summary>
        /// <param name="notificationService"></param>
        /// <param name="projectConfiguration"></param>
        private void ShowSaveUmdbandProjectConfigurationSuccess(INotificationService notificationService, IProjectConfiguration projectConfiguration)
        {
            // Application configurations get a fixed text; every other type has its WOProjectID
            // formatted into the localised text.
            if (projectConfiguration.ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration)
            {
                notificationService.ShowNotificationByMessage(NotificationType.Success, GlobalisationHelper.LocaliseString("OPEN_PROJECT_APPLICATION_CONFIGURATION_SAVE_QUESTION_SUCCESSFULLY"));
            }
            else
            {
                notificationService.ShowNotificationByMessage(NotificationType.Success, string.Format(GlobalisationHelper.LocaliseString("OPEN_PROJECT_SAVE_QUESTION_SUCCESSFULLY"), projectConfiguration.WOProjectID));
            }
        }

        /// <summary>
        /// Synchronises the UMDB with the user name and groups found the the current configuration project
        /// </summary>
        /// <param name="configurationProfile"></param>
        /// <param name="userManagementService"></param>
        /// <param name="projectConfiguration"></param>
        public void SynchroniseUmdb(ConfigurationProfile configurationProfile, UserManagementService userManagementService, IProjectConfiguration projectConfiguration, bool alwaysSynchroniseAlsoLayersFromHttpOnSave, bool saveRestServices)
        {
            // Callbacks are passed in this order: main service extent, service connected check,
            // layer map, element refresh. The connected check is true when any connection matches
            // the service by REST name, or by MapUri compared case-insensitively with serviceUrl
            // when MapUri is longer than five characters; non-HTTP connections count always, HTTP
            // ones only when alsoRestServices is set and they have no error message.
            new UserManagementProjectAdapter().SaveProject(configurationProfile, projectConfiguration, userManagementService, alwaysSynchroniseAlsoLayersFromHttpOnSave,
                () =>
                {
                    string mainServiceId = new BralemexSchemaGisServicesService().GetMainMapServiceId(projectConfiguration?.XmlModel?.XMLDocument);
                    if (mainServiceId == null || XmlTreeViewModel == null)
                    {
                        return null;
                    }

                    // Get extent for the main service.
                    var mainEsriService = XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy.FirstOrDefault(e => string.Equals(e.ProjectServiceID, mainServiceId) && e.HasFullExtent);
                    if (mainEsriService == null)
                    {
                        // With no usable connection the user is asked for an extent; the dialog is
                        // reset first so earlier input is not reused.
                        if (XmlTreeViewModel?.ExtentDialogViewModel != null) 
                        { 
                            XmlTreeViewModel?.ExtentDialogViewModel.Reset();

                            // The busy state is lifted while the dialog is open and set back to
                            // true afterwards.
                            DispatcherHelper.SetWindowBusyState(false);
                            XmlTreeViewModel?.ExtentDialogViewModel.ShowDialog();
                            DispatcherHelper.SetWindowBusyState(true);

                            return XmlTreeViewModel?.ExtentDialogViewModel.GetExtent();
                        }

                        return null;
                    }

                    // The four extent values are copied in the order the connection holds them.
                    return new double[]
                    {
                        (double) mainEsriService.Extent[0].Value,
                        (double) mainEsriService.Extent[1].Value,
                        (double) mainEsriService.Extent[2].Value,
                        (double) mainEsriService.Extent[3].Value
                    };
                },
                (service, serviceUrl, alsoRestServices) => XmlTreeViewModel?.EsriConnectorProjectConnectionManager != null &&
                                              XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy
                                                  .Any(e => (e.WcfConnection.ConnectorType != ConnectorType.HTTP || (alsoRestServices && string.IsNullOrEmpty(e.ErrorMessage))) && (string.Equals(e.ProjectServiceNameRest, service) || (e.MapUri?.Length > 5 && string.Equals(e.MapUri?.ToLower(), serviceUrl?.ToLower())))),
                (service, serviceUrl, isFeatureService) => {
                    // Without a connection manager an empty dictionary is returned, while the null
                    // results below mean no matching service, mapping or layer list.
                    if (XmlTreeViewModel?.EsriConnectorProjectConnectionManager == null)
                    {
                        return new Dictionary<string, LayerInformationForUserManagement>();
                    }

                    // OrderBy on a bool puts non-HTTP connections first, so if a WCF and an HTTP
                    // connection both match, the WCF one is used; the feature service flag must
                    // also match.
                    var esriService = XmlTreeViewModel.EsriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy
                        .OrderBy(c => c.IsHttpConnection).FirstOrDefault(e => (string.Equals(e.ProjectServiceNameRest, service) || (e.MapUri?.Length > 5 && string.Equals(e.MapUri?.ToLower(), serviceUrl?.ToLower()))) && e.IsFeatureService == isFeatureService);
                    if (esriService == null)
                    {
                        return null;
                    }

                    var tocMapping = esriService.TocMapping;
                    if (tocMapping == null)
                    {
                        return null;
                    }

                    // The dictionary built below is keyed by LayerIdentifier, so each layer needs
                    // a distinct identifier; layers that are not DataSourceLayer get empty
                    // DataSource and DataSourceType, and annotation sublayers are recognised by an
                    // exact Type string.
                    var nestedLayers = tocMapping.GetConnectedEsriConnectorLayers();
                    if (nestedLayers == null)
                    {
                        return null;
                    }

                    // Create a dict <LayerIdentifier, Layer Information> based on the rest toc
                    return nestedLayers.ToDictionary(l => l.LayerIdentifier, v => new LayerInformationForUserManagement
                    {
                        LayerIdentifier = v.LayerIdentifier,
                        DataSource = v is DataSourceLayer ? (v as DataSourceLayer).DataSource : "",
                        DataSourceType = v is DataSourceLayer ? (v as DataSourceLayer).DataSourceType : "",
                        IsGrouplayer = v.IsGroupLayer,
                        IsStandaloneTable = v.IsStandaloneTable,
                        IsJdbcTable = v.IsJdbcTable,
                        IsAnnotationSubLayer = string.Equals(v.Type, "AnnotationSubLayer")
                    });
                },
                xmlElementToRefresh =>
                {
                    // The tree node of the changed element's parent is refreshed and revalidated
                    // asynchronously; nothing happens if there is no root or no such node.
                    if (XmlTreeViewModel?.RootElement != null)
                    {
                        XmlTreeModelElement container = XmlTreeViewModel?.RootElement.SearchXmlTreeModelElementByXmlElement(xmlElementToRefresh?.Parent, false);
                        if (container != null)
                        {
                            container.RefreshElementAndValidateDocumentAsync();
                        }
                    }
                }, saveRestServices);
        }
    }
}
