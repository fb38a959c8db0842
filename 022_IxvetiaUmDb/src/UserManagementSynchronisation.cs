/*
 * Brings a user management database in line with a loaded project configuration. SynchroniseDB
 * runs these stages in order: roles and access flags, map extents, the project with its services
 * and layers, data sources and feature classes, map views and base maps, search tool tables, and a
 * default print profile. It commits through the injected connection service after each stage. Each
 * stage looks records up by name and creates only what is missing, logging each creation as an
 * action log entry. Most stages catch their own exceptions, notify and call Rollback without
 * rethrowing, so later stages still run.
 */
using bralemex.UserMgmt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.UmDb.ActionLog;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.Model;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Service;
using Unity;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// Behandelt de synchronisatie van het geo user management met de Ixvetia applicatie.
    /// </summary>
    public class UserManagementSynchronisation
    {
        /// <summary>
        /// Logging via log4net.
        /// </summary>
        private static log4net.ILog _log = new DefaultLoggerAdapter<UserManagementConnection>();

        /// <summary>
        /// Boodschappenservice.
        /// </summary>
        private INotificationService _notificationService;

        /// <summary>
        /// Injecteer de notificatieservice.
        /// </summary>
        [Dependency]
        public INotificationService NotificationService
        {
            // Set by Unity property injection through the Dependency attribute. Every error path
            // below reports through this service, so it must be set before any method runs, or the
            // catch blocks themselves throw.
            get { return _notificationService; }
            set { _notificationService = value; }
        }

        /// <summary>
        /// Unity container met alle services.
        /// </summary>
        private IUnityContainer _unityContainer;

        /// <summary>
        /// Injecteer de Unity container.
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer
        {
            // Filled by Unity property injection when the instance is resolved or built up through
            // the container, like the other dependency properties here.
            get { return _unityContainer; }
            set { _unityContainer = value; }
        }

        /// <summary>
        /// Verbindingsservice naar user management.
        /// </summary>
        private IUserManagementConnection _userManagementConnectionService;

        /// <summary>
        /// Injecteer verbindingsservice.
        /// </summary>
        [Dependency]
        public IUserManagementConnection UserManagementConnectionService
        {
            // Supplies GeoUserManagement for every lookup and creation, plus Commit, Rollback,
            // AddActionLog and the extent change flags. Every method here uses it except
            // DeleteUmdbProject, which works on the connection of the service it is given.
            get { return _userManagementConnectionService; }
            set { _userManagementConnectionService = value; }
        }

        /// <summary>
        /// Importeer / exporteer service voor user management (XML).
        /// </summary>
        private IUserManagementImportExport _userManagementImportExportService;

        /// <summary>
        /// Injecteer de configuratie service voor het importeren en exporteren van users management gegevens
        /// </summary>
        [Dependency]
        public IUserManagementImportExport UserManagementImportExportService
        {
            get { return _userManagementImportExportService; }
            set { _userManagementImportExportService = value; }
        }

        /// <summary>
        /// Configuratieprofiel.
        /// </summary>
        private ConfigurationProfile _configurationProfile;

        /// <summary>
        /// Injecteer het configuratieprofiel.
        /// </summary>
        [Dependency]
        public ConfigurationProfile ConfigurationProfile
        {
            // ProjectLanguage from this profile selects the project description in CreateProject
            // and the map view texts in CreateNotebook, so the profile must be injected before
            // SynchroniseDB runs.
            get { return _configurationProfile; }
            set { _configurationProfile = value; }
        }

        /// <summary>
        /// Verwijder een project.
        /// </summary>
        /// <param name="userManagementService">User management service</param>
        /// <param name="projectId">Id of the woa project to remove</param>
        /// <returns>Bij succes (<c>true</c>), anders (<c>false</c>).</returns>
        internal bool DeleteUmdbProject(UserManagementService userManagementService, string projectId)
        {
            // Looks the project up by id on the given service's connection, strips its maps, map
            // views and base maps, deletes it, then logs, writes an action log entry and commits.
            try
            {
                var lProjects = userManagementService.ConnectionService.GeoUserManagement.FindProjects(projectId, null);
                // No project with this id means there is nothing to delete, so the call reports
                // success without committing or rolling back.
                if (lProjects.Length == 0)
                    return true;
                // Only the first match is removed; any further projects returned for the same id
                // are left in place.
                var proj = lProjects[0];
                foreach (var item in proj.Maps)
                {
                    proj.RemoveMap(item);
                }
                proj.DeleteAllMapViews();
                proj.DeleteAllBaseMaps();
                // GUID and Name are read before Delete so the action log entry can still identify
                // the removed project.
                var id = proj.GUID;
                var name = proj.Name;
                proj.Delete();

                // The log message is formatted with the requested project id, not with the deleted
                // project's name.
                _log.Info(string.Format(Ixvetia.Globalisation.Constants.Synchronisation, projectId));

                userManagementService.ConnectionService.AddActionLog(new DeleteProjectActionLog(id, name));
                // Commit is the last step, so a throw anywhere above skips it and lands in a catch
                // block that rolls back instead.
                userManagementService.ConnectionService.Commit(true);

                return true;
            }
            catch (GeoException gexc)
            {
                // Error number 2008 gets a fixed localised warning. Any other GeoException number
                // is formatted, exception text included, into a second warning message.
                if (gexc.Number == 2008)
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.TheUserManagementDbDoesNotContainTableConfiguredInToolref), false, false, null);
                else
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(Ixvetia.Globalisation.Constants.TheUserManagementDbDoesNotContainTableConfiguredInToolrefError, gexc), false, false, null);
                // Both failure paths roll back and return false, so a caller can tell a failed
                // deletion from a project that was simply absent (true).
                userManagementService.ConnectionService.Rollback();
                return false;
            }
            catch (Exception exc)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                // Any other exception is shown with its message and stack trace, then handled the
                // same way as a GeoException.
                userManagementService.ConnectionService.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Creëer de standaard rollen.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        private void CreateDefaultRoles(IProjectConfiguration projectConfiguration)
        {
            // Finds or creates the search application, its view and edit roles, the search and
            // report profiles, and the notebook application with its viewer role. It then commits
            // and passes all of these objects to CreateAccessFlagsFromSchema.
            try
            {
                // Default rollen
                IGeoApplicationRole geoApplicationNotebookViewer = null;
                // These flags start true and are cleared when the matching role or profile already
                // existed. Below they decide whether a role still has to be appended to a profile.
                var createRoleBralemexToolSearchView = true;
                var createRoleBralemexToolReport = true;
                var createApplicationProfileBralemexToolSearch = true;
                var createApplicationProfileBralemexToolReport = true;

                // Applications are matched by name; the first one found is reused.
                var geoApplications = UserManagementConnectionService.GeoUserManagement.FindApplications(Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearch);
                IGeoApplication geoApplicationBralemexToolSearch;
                // Only when no application has this name is one created, given its description and
                // recorded in the action log.
                if (geoApplications.Length == 0)
                {
                    geoApplicationBralemexToolSearch = UserManagementConnectionService.GeoUserManagement.CreateApplication(Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearch);
                    geoApplicationBralemexToolSearch.Description = Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearchDescription;

                    UserManagementConnectionService.AddActionLog(new CreateApplicationActionLog(Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearch));
                }
                else
                    geoApplicationBralemexToolSearch = geoApplications[0];

                IGeoApplicationRole geoApplicationRoleBralemexToolSearchView = null;
                // The lookup takes only the role name and is made on GeoUserManagement, not on the
                // application. The first role of that name found is reused.
                var geoAppRoles = UserManagementConnectionService.GeoUserManagement.FindApplicationRoles(Ixvetia.Globalisation.Constants.RoleBralemexToolSearchView);
                if (geoAppRoles.Length == 0)
                {
                    geoApplicationRoleBralemexToolSearchView = geoApplicationBralemexToolSearch.AddRole(Ixvetia.Globalisation.Constants.RoleBralemexToolSearchView, Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearchRoleViewDescription);

                    UserManagementConnectionService.AddActionLog(new CreateRoleActionLog(Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearch, Ixvetia.Globalisation.Constants.RoleBralemexToolSearchView));
                }
                else
                {
                    geoApplicationRoleBralemexToolSearchView = geoAppRoles[0];
                    createRoleBralemexToolSearchView = false;
                }

                IGeoApplicationRole geoApplicationRoleBralemexToolSearchEdit = null;
                geoAppRoles = UserManagementConnectionService.GeoUserManagement.FindApplicationRoles(Ixvetia.Globalisation.Constants.RoleBralemexToolSearchEdit);
                if (geoAppRoles.Length == 0)
                {
                    geoApplicationRoleBralemexToolSearchEdit = geoApplicationBralemexToolSearch.AddRole(Ixvetia.Globalisation.Constants.RoleBralemexToolSearchEdit, Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearchRoleViewDescription);

                    UserManagementConnectionService.AddActionLog(new CreateRoleActionLog(Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearch, Ixvetia.Globalisation.Constants.RoleBralemexToolSearchEdit));
                }
                else
                {
                    geoApplicationRoleBralemexToolSearchEdit = geoAppRoles[0];
                    // An existing edit role clears the report flag, because the edit role is the
                    // one appended to the report profile below.
                    createRoleBralemexToolReport = false;
                }

                IGeoApplicationProfile geoApplicationProfileSearch = null;
                // Profiles follow the same find-or-create pattern; an existing profile clears its
                // flag so no append is forced for it alone.
                IGeoApplicationProfile[] geoApps = UserManagementConnectionService.GeoUserManagement.FindApplicationProfiles(Ixvetia.Globalisation.Constants.SearchProfileName);
                if (geoApps.Length == 0)
                {
                    geoApplicationProfileSearch = UserManagementConnectionService.GeoUserManagement.CreateApplicationProfile(Ixvetia.Globalisation.Constants.SearchProfileName, Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearchRoleViewDescription);

                    UserManagementConnectionService.AddActionLog(new CreateApplicationProfileActionLog(Ixvetia.Globalisation.Constants.SearchProfileName));
                }
                else
                {
                    geoApplicationProfileSearch = geoApps[0];
                    createApplicationProfileBralemexToolSearch = false;
                }

                IGeoApplicationProfile geoApplicationProfileReport = null;
                geoApps = UserManagementConnectionService.GeoUserManagement.FindApplicationProfiles(Ixvetia.Globalisation.Constants.ReportProfileName);
                if (geoApps.Length == 0)
                {
                    geoApplicationProfileReport = UserManagementConnectionService.GeoUserManagement.CreateApplicationProfile(Ixvetia.Globalisation.Constants.ReportProfileName, Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearchRoleViewDescription);

                    UserManagementConnectionService.AddActionLog(new CreateApplicationProfileActionLog(Ixvetia.Globalisation.Constants.ReportProfileName));
                }
                else
                {
                    geoApplicationProfileReport = geoApps[0];
                    createApplicationProfileBralemexToolReport = false;
                }

                // Example: the search profile already exists (flag false) but the view role was
                // just created (flag true), so the role is appended. When both existed, no append
                // is made and the existing links are left as they are.
                if (createApplicationProfileBralemexToolSearch || createRoleBralemexToolSearchView)
                    geoApplicationProfileSearch.AppendApplicationRole(geoApplicationRoleBralemexToolSearchView);

                // The report profile receives the edit role under the same rule: the role is
                // appended when either the profile or the edit role is new.
                if (createApplicationProfileBralemexToolReport || createRoleBralemexToolReport)
                    geoApplicationProfileReport.AppendApplicationRole(geoApplicationRoleBralemexToolSearchEdit);

                // Applicatie voor het koppelen van de gebruikers aan het notebook.
                geoApplications = UserManagementConnectionService.GeoUserManagement.FindApplications(Ixvetia.Globalisation.Constants.ApplicationNotebook);
                IGeoApplication geoApplicationNotebook;
                // The notebook application is found or created the same way. Here
                // CreateApplication receives the application name in both arguments.
                if (geoApplications.Length == 0)
                {
                    geoApplicationNotebook = UserManagementConnectionService.GeoUserManagement.CreateApplication(Ixvetia.Globalisation.Constants.ApplicationNotebook, Ixvetia.Globalisation.Constants.ApplicationNotebook);

                    UserManagementConnectionService.AddActionLog(new CreateApplicationActionLog(Ixvetia.Globalisation.Constants.ApplicationNotebook));
                }
                else
                    geoApplicationNotebook = geoApplications[0];

                // The notebook viewer role is not appended to any profile here. It only receives
                // the notebook access flags in CreateAccessFlagsFromSchema.
                geoAppRoles = UserManagementConnectionService.GeoUserManagement.FindApplicationRoles(Ixvetia.Globalisation.Constants.RoleNotebookViewer);
                if (geoAppRoles.Length == 0)
                {
                    geoApplicationNotebookViewer = geoApplicationNotebook.AddRole(Ixvetia.Globalisation.Constants.RoleNotebookViewer, Ixvetia.Globalisation.Constants.ApplicationBralemexToolSearchRoleViewDescription);

                    UserManagementConnectionService.AddActionLog(new CreateApplicationActionLog(Ixvetia.Globalisation.Constants.RoleNotebookViewer));
                }
                else
                    geoApplicationNotebookViewer = geoAppRoles[0];

                // Commit is called before any access flag is added, so the Rollback in
                // CreateAccessFlagsFromSchema's error path comes after the roles and profiles were
                // committed.
                UserManagementConnectionService.Commit(true);

                _log.Info(Ixvetia.Globalisation.Constants.RolesCreated);

                // Every object passed on was either found or created earlier in this call, so
                // flags attach to the same application and role instances resolved above.
                CreateAccessFlagsFromSchema(projectConfiguration, geoApplicationBralemexToolSearch, geoApplicationNotebook,
                    geoApplicationRoleBralemexToolSearchView, geoApplicationRoleBralemexToolSearchEdit, geoApplicationNotebookViewer);
            }
            catch (Exception exc)
            {
                // A failure above is shown as an error and rolled back but not rethrown, so
                // SynchroniseDB goes on with the next stage.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.DefaultRolesError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// Creëer de toegangsflags van het schema.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="geoApplicationBralemexToolSearch">Toepassing</param>
        /// <param name="geoApplicationNotebook">Notebook</param>
        /// <param name="geoApplicationRoleBralemexToolSearchView">Rol toepassing alleen viewer</param>
        /// <param name="geoApplicationRoleBralemexToolSearchEdit">Rol toepassing editor</param>
        /// <param name="geoApplicationNotebookViewer">Rol log viewer</param>
        private void CreateAccessFlagsFromSchema(IProjectConfiguration projectConfiguration, IGeoApplication geoApplicationBralemexToolSearch, IGeoApplication geoApplicationNotebook,
                    IGeoApplicationRole geoApplicationRoleBralemexToolSearchView, IGeoApplicationRole geoApplicationRoleBralemexToolSearchEdit, IGeoApplicationRole geoApplicationNotebookViewer)
        {
            // Adds one access flag per schema tool element name to the search application, and one
            // per export output file type to the notebook application. Names that already have a
            // flag are skipped.
            try
            {
                var found = false;
                // Toegangsflags toepassingen toevoegen op alle controls
                var elements = projectConfiguration.BralemexSchema.GetToolElementNames();
                // The search application's flag collection is read once, before the loop, and
                // every element name is checked against it.
                var accessFlags = geoApplicationBralemexToolSearch.AccessFlags;
                foreach (var e in elements)
                {
                    // A null element name ends the loop, so names listed after it get no flag in
                    // this run.
                    if (e == null)
                        break;

                    found = false;
                    // Matching is an exact, case-sensitive comparison of the flag name with the
                    // element name.
                    foreach (var a in accessFlags)
                    {
                        if (a.Name == e)
                        {
                            found = true;
                            break;
                        }
                    }
                    // Only newly created flags are handed to roles. Flags that already existed
                    // keep whatever role links they have.
                    if (!found)
                    {
                        _log.Info(Ixvetia.Globalisation.Constants.FunctionalityAdded + e);
                        // The flag label is the element's annotation text in the current
                        // globalisation language, found through the XSD model by element name.
                        var geoAppAccessFlagBralemexToolSearch = geoApplicationBralemexToolSearch.AddAccessFlag(e, projectConfiguration.BralemexSchema.GetNodeNameByAnnotation(projectConfiguration.XsdModel.GetSchemaElementByName(e), Ixvetia.Globalisation.Settings.GlobalisationSettings.Instance.Language));
                        UserManagementConnectionService.AddActionLog(new CreateAccessFlagActionLog(geoApplicationBralemexToolSearch.GUID, geoApplicationBralemexToolSearch.Name, e));
                        // The search-edit element is compared ignoring case and is never given to
                        // the view role; every new flag goes to the edit role.
                        geoApplicationRoleBralemexToolSearchEdit.AppendAccessFlag(geoAppAccessFlagBralemexToolSearch);
                        UserManagementConnectionService.AddActionLog(new AppendAccessFlagActionLog(geoApplicationRoleBralemexToolSearchEdit.GUID, geoApplicationRoleBralemexToolSearchEdit.Name, e));
                        if (!string.Equals(geoAppAccessFlagBralemexToolSearch.Name, BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_EDIT, StringComparison.OrdinalIgnoreCase))
                        {
                            geoApplicationRoleBralemexToolSearchView.AppendAccessFlag(geoAppAccessFlagBralemexToolSearch);
                            UserManagementConnectionService.AddActionLog(new AppendAccessFlagActionLog(geoApplicationRoleBralemexToolSearchView.GUID, geoApplicationRoleBralemexToolSearchView.Name, e));
                        }
                        // The end-of-functionality log line is written once per newly added
                        // element, after all of its role appends.
                        _log.Info(Ixvetia.Globalisation.Constants.FunctionalityAddedEnd);
                    }
                }

                // Toegangsflags notebook toevoegen
                foreach (var report in projectConfiguration.BralemexSchema.GetExportOutputFileTypeList())
                {
                    found = false;
                    // The notebook application's AccessFlags is read on every pass of the outer
                    // loop, so each report name is checked against the current flags.
                    foreach (var a in geoApplicationNotebook.AccessFlags)
                    {
                        if (a.Name == report)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        _log.Info(Ixvetia.Globalisation.Constants.NotebookFunctionalityAdded + report);

                        // The report name is used both as the flag name and as its label, and the
                        // new flag goes to the notebook viewer role only.
                        var geoAppAccessFlagNotebook = geoApplicationNotebook.AddAccessFlag(report, report);
                        geoApplicationNotebookViewer.AppendAccessFlag(geoAppAccessFlagNotebook);
                        UserManagementConnectionService.AddActionLog(new Ixvetia.UmDb.ActionLog.AppendAccessFlagActionLog(geoApplicationNotebookViewer.GUID, geoApplicationNotebookViewer.Name, report));
                    }
                }

            }
            catch (Exception exc)
            {
                // Nothing in this method commits. Flags added here are committed by the Commit
                // that SynchroniseDB calls after CreateDefaultRoles returns, while an error here
                // is rolled back and reported without rethrowing.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.CreateAccessFlagsFromSchemaError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// Synchroniseer de gemigreerde umdb met de geladen configuratie.
        /// Het is alleen mogelijk een umdb te synchroniseren als het in Ixvetia geconfigureerde projectID overeenkomt met een projectID in de umdb
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="getDefaultFullExtent">Functie om de standaard volledige extent op te halen als deze niet aanwezig is.</param>
        /// <param name="saveRestServices"><code>true</code> opslaan xml koppelingen naar UmDb</param>
        /// <param name="saveRestServiceLayers"><code>true</code> opslaan xml koppelingen layers naar UmDb</param> 
        /// <param name="isServiceAvailable">Functie om te kijken of een service beschibaar is</param>
        /// <param name="getLayersFromConnector">Functie om layers op te halen via de connector</param>
        /// <param name="refreshElementEvent">Event om de verwijzing naar umdb (xml) in het xml model bij te werken (indien aangegeven).</param>
        public bool SynchroniseDB(IProjectConfiguration projectConfiguration, Func<double[]> getDefaultFullExtent,
            bool saveRestServices, bool saveRestServiceLayers, Func<string, string, bool, bool> isServiceAvailable,
            Func<string, string, bool, Dictionary<string, LayerInformationForUserManagement>> getLayersFromConnector, Action<IXmlElement> refreshElementEvent)
        {
            // Runs the stages in a fixed order and commits after each one. A null configuration or
            // a missing GeoUserManagement stops the run before anything is written.
            try
            {
                // Without a project configuration there is no project id or schema to synchronise
                // from, so the method returns false after an error notice.
                if (projectConfiguration == null)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ThereIsNoProjectConfigurationForSynchroniseUmdb, false, false, null);
                    return false;
                }
                // Every stage reaches the database through GeoUserManagement, so a null value is
                // reported as an inconsistent database and nothing runs.
                if (this.UserManagementConnectionService.GeoUserManagement == null)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.TheUmdbIsInconsistentError, false, false, null);
                    return false;
                }

                _log.Info(Ixvetia.Globalisation.Constants.AccountManagementSynchronisationBegin);

                // Zorg ervoor dat alle service-/tabelnamen voor de umdb met lowercase afgesloten worden.
                new UserManagementMigrationLowerCase().MakeServiceLayerAndTableNamesLowerCase(this.UserManagementConnectionService);
                // WOProjectID is the key used later for the project lookup and for the extent
                // filter ids.
                _log.Info(Ixvetia.Globalisation.Constants.ConfiguredProjectIdForSynchroniseUmdb + projectConfiguration.WOProjectID);

                // Indicator voor FullExtent wijzigingen opzetten. Bij wijzigingen in de full extent moet een actielog-event worden opgezet
                this.UserManagementConnectionService.HasXmlProjectFullExtentChanges = false;

                // Rollen migreren
                this.CreateDefaultRoles(projectConfiguration);

                // Stage methods do not rethrow, so these commits also run after a stage has
                // reported an error and rolled back its own changes.
                this.UserManagementConnectionService.Commit(true);

                // Extenten migreren, deze moeten voor layers gemigreerd worden!
                this.SetMapExtents(projectConfiguration, getDefaultFullExtent, true, refreshElementEvent);

                // SetMapExtents is called with updateExtentAlways true, so both extents are
                // processed on every run. SetExtent itself never commits, so this commit saves the
                // extent filters.
                this.UserManagementConnectionService.Commit(true);

                // Projecten en rest services migreren
                this.CreateProject(projectConfiguration, saveRestServices, saveRestServiceLayers, isServiceAvailable, getLayersFromConnector);

                // Besides CreateProject's own commits, this one saves the data sources and tables
                // from SetNotebooksForBralemexToolSearch, which has no commit of its own.
                this.UserManagementConnectionService.Commit(true);

                // Print profile migreren
                this.CreateDefaultPrintProfile();

                // CreateDefaultPrintProfile does not commit, so a newly created print profile is
                // saved here.
                this.UserManagementConnectionService.Commit(true);

                _log.Info(Ixvetia.Globalisation.Constants.AccountManagementSynchronisationEnds);

                NotificationService.ShowNotificationByMessageKey(NotificationType.Info, Ixvetia.Globalisation.Constants.SynchroniseUmdbFinished, false, false, null);

                // True means the sequence ran to the end, not that every stage succeeded, because
                // stage failures are handled inside the stages.
                return true;
            }
            catch (GeoException mgexc)
            {
                // A GeoException from the checks or commits in this method is shown with its
                // message and rolled back. Other exceptions are shown with their stack trace; both
                // paths return false.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(Ixvetia.Globalisation.Constants.SynchroniseUmdbError, mgexc.Message), false, false, null);
                this.UserManagementConnectionService.Rollback();
                return false;
            }
            catch (Exception exc)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.CreateAccessFlagsFromSchemaError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                this.UserManagementConnectionService.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Zet de extent.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="getDefaultFullExtent">Functie om de standaard volledige extent op te halen als deze niet aanwezig is.</param>
        /// <param name="updateExtentAlways"><c>true</c> element altijd updaten (foto server)</param>
        /// <param name="refreshElementEvent">Event om de verwijzing naar umdb (xml) in het xml model bij te werken (indien aangegeven).</param>
        private void SetMapExtents(IProjectConfiguration projectConfiguration, Func<double[]> getDefaultFullExtent, bool updateExtentAlways, Action<IXmlElement> refreshElementEvent)
        {
            // Each extent is written when its change flag on the connection service is set, or
            // when updateExtentAlways forces it.
            if (this.UserManagementConnectionService.HasXmlProjectFullExtentChanges || updateExtentAlways)
            {
                this.SetExtent(projectConfiguration, true, getDefaultFullExtent, refreshElementEvent);
            }
            if (this.UserManagementConnectionService.HasXmlProjectInitialExtentChanges || updateExtentAlways)
            {
                this.SetExtent(projectConfiguration, false, getDefaultFullExtent, refreshElementEvent);
            }

            // Both flags are cleared after the SetExtent calls so the next call starts with no
            // pending changes, whichever branches ran.
            this.UserManagementConnectionService.HasXmlProjectFullExtentChanges = false;
            this.UserManagementConnectionService.HasXmlProjectInitialExtentChanges = false;
        }

        /// <summary>
        ///  Zet de extent.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="fullExtent"><c>true</c> gebruik de FullExtent van de Xml, <c>false</c> gebruik InitialExtent van de Xml</param>
        /// <param name="getDefaultFullExtent">Functie om de standaard volledige extent op te halen als deze niet aanwezig is.</param>
        /// <param name="refreshElementEvent">Event om de verwijzing naar umdb (xml) in het xml model bij te werken (indien aangegeven).</param>
        private void SetExtent(IProjectConfiguration projectConfiguration, bool fullExtent, Func<double[]> getDefaultFullExtent, Action<IXmlElement> refreshElementEvent)
        {
            // Copies the full or initial extent from the XML configuration into an extent filter
            // whose id is the project id plus a full or initial suffix. The filter is created when
            // none exists.
            try
            {
                string extentId = null;
                // Example: project id P with fullExtent true gives the filter id P followed by the
                // full-extent suffix constant; with false, the initial-extent suffix is used.
                if (fullExtent)
                    extentId = projectConfiguration.WOProjectID + Ixvetia.Globalisation.Constants.ExtentFilterFull;
                else
                    extentId = projectConfiguration.WOProjectID + Ixvetia.Globalisation.Constants.ExtentFilterInitial;

                var elementExtentService = new BralemexSchemaExtentService();
                var elementExtentName = BralemexSchemaConstants.ELEMENT_SEARCH_FULL_EXTENT;
                // The schema element read below follows the same choice: the full-extent element
                // when fullExtent is true, otherwise the initial-extent element.
                if (!fullExtent)
                    elementExtentName = BralemexSchemaConstants.ELEMENT_SEARCH_INITIAL_EXTENT;

                var extent = elementExtentService.GetExtent(projectConfiguration, elementExtentName);

                // A missing initial extent is skipped without touching any filter. A missing full
                // extent is taken from getDefaultFullExtent and written back into the XML, with
                // refreshElementEvent passed on for the XML model.
                if (extent == null)
                {
                    // Extent niet aanwezig is de xml
                    if (!fullExtent)
                        return;

                    // De full extent is niet aanwezig, deze dient toegevoegd te worden  aan de xml
                    extent = getDefaultFullExtent();
                    _log.Info(string.Format(Ixvetia.Globalisation.Constants.DefaultFullExtent, extent));
                    new BralemexSchemaExtentService().SetFullExtent(projectConfiguration?.BralemexSchema, projectConfiguration?.XmlModel, extent, refreshElementEvent);
                    // The full-extent change flag is cleared after the default has been written
                    // into the XML.
                    this.UserManagementConnectionService.HasXmlProjectFullExtentChanges = false;
                    // If the default function also returns null, no filter is created or changed.
                    if (extent == null)
                        return;
                }
                // Filters are found by the composed id, so each project has at most one
                // full-extent id and one initial-extent id to look up.
                var filters = this.UserManagementConnectionService.GeoUserManagement.FindExtentFilters(extentId);
                GeoProjectAdapter.IGeoExtentFilter extf = null;
                if (filters.Length == 0)
                {
                    extf = this.UserManagementConnectionService.GeoUserManagement.CreateFilterExtent(extentId);

                    this.UserManagementConnectionService.AddActionLog(new CreateFilterExtentActionLog(extentId));
                    _log.Info(string.Format(Ixvetia.Globalisation.Constants.CreateFilterExtent + extentId));
                }
                else
                {
                    // When several filters share this id, only the first is updated.
                    extf = filters.FirstOrDefault();
                    _log.Info(string.Format(Ixvetia.Globalisation.Constants.FilterExtentFound + extentId));
                }

                // The array is read as MinX, MaxX, MinY, MaxY. For example, {100, 500, 200, 600}
                // gives MinX 100, MaxX 500, MinY 200 and MaxY 600; fewer than four values throw
                // and end in the catch below.
                extf.MinX = extent[0];
                extf.MaxX = extent[1];
                extf.MinY = extent[2];
                extf.MaxY = extent[3];
            }
            catch (Exception exc)
            {
                // A failure is shown and rolled back without rethrowing, so SynchroniseDB still
                // goes on to CreateProject.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileSetExtentError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                this.UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// Creëeer een project.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="saveRestServices"><c>true</c> opslaan xml koppelingen naar UmDb</param>
        /// <param name="saveRestServiceLayers"><c>true</c> opslaan xml koppelingen layers naar UmDb</param>
        /// <param name="isServiceAvailable">Functie om te kijken of een service beschibaar is</param>
         /// <param name="getLayersFromConnector">Functie om layers op te halen via de connector</param>
        private void CreateProject(IProjectConfiguration projectConfiguration, bool saveRestServices, bool saveRestServiceLayers, Func<string, string, bool, bool> isServiceAvailable, Func<string, string, bool, Dictionary<string, LayerInformationForUserManagement>> getLayersFromConnector)
        {
            // Finds the project by its configured id or creates it. It then links the REST
            // services and layers when asked, and finally adds map views, base maps and search
            // tool tables.
            try
            {
                var lProjects = UserManagementConnectionService.GeoUserManagement.FindProjects(projectConfiguration.WOProjectID, null);

                IGeoProject geoProject = null;
                // An existing project only gets its description refreshed in the profile's project
                // language; its name and path are not changed here.
                if (lProjects.Length != 0)
                {
                    geoProject = lProjects[0];
                    geoProject.Description = projectConfiguration.GetProjectName(this.ConfigurationProfile.ProjectLanguage);

                    this.UserManagementConnectionService.AddActionLog(new SetProjectDescriptionActionLog(geoProject.GUID, geoProject.Name));
                }
                else
                {
                    // A new project gets the configured id as its name, the localised project name
                    // as its description and the configuration's absolute path.
                    geoProject = UserManagementConnectionService.GeoUserManagement.CreateProject(projectConfiguration.WOProjectID, projectConfiguration.GetProjectName(this.ConfigurationProfile.ProjectLanguage), projectConfiguration.AbsolutePath);
                    _log.Info(Ixvetia.Globalisation.Constants.ProjectCreatedForSynchroniseUmdb + projectConfiguration.WOProjectID);

                    this.UserManagementConnectionService.AddActionLog(new CreateProjectActionLog(geoProject.GUID, geoProject.Name));

                    // A new project is committed right after creation, before any service or
                    // notebook work begins.
                    this.UserManagementConnectionService.Commit(true);
                }

                if (saveRestServices)
                {
                    // When SetRestServices returns false, this method returns too, so map views,
                    // base maps and search tool tables are not handled in this run.
                    if (!this.SetRestServices(projectConfiguration,geoProject, true, saveRestServiceLayers, isServiceAvailable, getLayersFromConnector))
                        return;
                }

                // Map views (notebookBase false) are added before base maps (true). Each call
                // commits with true on its own.
                this.CreateNotebook(projectConfiguration, geoProject, false, true);
                this.CreateNotebook(projectConfiguration, geoProject, true, true);
                // The search tool tables are created without a commit here; SynchroniseDB commits
                // them after this method returns.
                this.SetNotebooksForBralemexToolSearch(projectConfiguration);
            }
            catch (Exception exc)
            {
                // CreateNotebook has no catch of its own, so its exceptions are reported and
                // rolled back here.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileCreateProjectError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// Encodeer een rest service url conform de umdb synoniem spellijst.
        /// </summary>
        /// <param name="nameServiceOrig">Volledige naam van een rest service.</param>
        /// <returns>Geëncodeerde rest service naam.</returns>
        public static string EncodeServiceUrlForUmdb(string nameServiceOrig)
        {
            // Encodes the name with UrlHelper against the allowed character set from the
            // constants. Callers lower-case the result before using it as a map name.
            return UrlHelper.EncodeUmdbString(nameServiceOrig, true, Ixvetia.Globalisation.Constants.EncodeServiceUrlForUmdbValidChars);
        }

        /// <summary>
        /// Zet de gegevens voor de rest services.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="geoProject">Geladen project</param>
        /// <param name="commit">Metgegeven sql-commit</param>
        /// <param name="saveRestServiceLayers"><c>true</c> opslaan xml koppelingen layers naar UmDb</param>
        /// <param name="isServiceAvailable">Functie om te kijken of een service beschibaar is</param>
        /// <param name="getLayersFromConnector">Functie om layers op te halen via de connector</param>
        /// <returns>Bij succes <value>true</value>, bij mislukking <value>false</value></returns>
        private bool SetRestServices(IProjectConfiguration projectConfiguration, IGeoProject geoProject, bool commit, bool saveRestServiceLayers, Func<string, string, bool, bool> isServiceAvailable,
            Func<string, string, bool, Dictionary<string, LayerInformationForUserManagement>> getLayersFromConnector)
        {
            // Makes sure each XML service has a map in the database and that the map is attached
            // to the project. It then commits with the given flag and runs SetRestServiceLayers
            // over the same list.
            try
            {
                IGeoMap map = null;

                // The main service id is only checked for null here; it is not used further in
                // this method.
                var mainServiceId = new BralemexSchemaGisServicesService().GetMainServiceId(projectConfiguration.XmlModel.XMLDocument);
                var xmlRestServices = new BralemexSchemaGisServicesService().GetXmlServicesListForUmdb(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel.XMLDocument, true, true, true);
                // A missing service list or a missing main service id returns false without a
                // notification, which makes CreateProject skip the rest of its work.
                if (xmlRestServices == null || mainServiceId == null)
                    return false;

                // The project's map list is read again after each append, so a service that
                // appears twice in the XML list is attached only once.
                var restServices = geoProject.Maps;
                foreach (var xmlRestService in xmlRestServices)
                {
                    // rest service ophalen en aan umdb koppelen
                    var mapName = xmlRestService.ServiceNameUmdb;
                    // Maps are keyed by the encoded name in lower case, and the same key is used
                    // for lookup and creation, so a later run finds the map created earlier.
                    var mapNameUmdb = EncodeServiceUrlForUmdb(mapName)?.ToLower();
                    var maps = UserManagementConnectionService.GeoUserManagement.FindMaps(mapNameUmdb, Ixvetia.Globalisation.Constants.GenericMapName);
                    if (maps.Length != 0)
                    {
                        // The first map found under this key is reused without changes.
                        map = maps[0];
                        _log.Debug(Ixvetia.Globalisation.Constants.ServiceFoundWithName + mapName);
                    }
                    else
                    {
                        map = UserManagementConnectionService.GeoUserManagement.CreateMap(mapNameUmdb?.ToLower(), Ixvetia.Globalisation.Constants.GenericMapName);
                        this.UserManagementConnectionService.AddActionLog(new CreateServiceActionLog(map.GUID, map.Name));

                        _log.Info(Ixvetia.Globalisation.Constants.CreateServiceWithName + mapName);

                        if (mapName.ToLower().StartsWith(Ixvetia.Globalisation.Constants.ServerServicesPath) || mapName.ToLower().StartsWith(Ixvetia.Globalisation.Constants.ServerHostedPath))
                        {
                            // Onjuiste path, nieuwe build
                            var newPath = mapName;
                            var poo = mapName.LastIndexOf('|');
                            if (poo > 0)
                            {
                                newPath = newPath.Substring(poo + 1);
                            }
                            _log.Debug(Ixvetia.Globalisation.Constants.NewPath + newPath);
                        }

                    }

                    var isPresent = false;
                    foreach (var rs in restServices)
                    {
                        // Presence in the project is tested by map name, ignoring case, not by
                        // GUID.
                        if (rs.Name.ToLower() == map.Name.ToLower())
                        {
                            isPresent = true;
                            break;
                        }
                    }
                    if (!isPresent)
                    {
                        geoProject.AppendMap(map);

                        this.UserManagementConnectionService.AddActionLog(new AppendServiceToProjectActionLog(geoProject.GUID, geoProject.Name, map.GUID, map.Name));

                        restServices = geoProject.Maps;
                    }
                }

                // The caller's commit flag is passed through before the layer pass begins.
                this.UserManagementConnectionService.Commit(commit);
                // SetRestServiceLayers catches its own errors, so this method returns true even
                // when the layer pass failed and was rolled back.
                this.SetRestServiceLayers(projectConfiguration, geoProject, xmlRestServices, isServiceAvailable, getLayersFromConnector, saveRestServiceLayers);
                return true;
            }
            catch (InvalidOperationException exc)
            {
                // The exception message is matched on two fixed fragments. Either one gives a
                // localised notice that services are missing from the database, plus a full log
                // entry; any other message gets the generic error text.
                if  (exc.Message?.Contains(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbNotInUmdb) == true || exc.Message?.Contains(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbUnknownOWS) == true)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbOneOrMoreServicesNotInUmdb), false, false, null);
                    _log.Error(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbWithError + exc.Message + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, exc);
                    this.UserManagementConnectionService.Rollback();
                    return false;

                }
                else
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileSetRestServicesError + exc.Message +
                   Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                    this.UserManagementConnectionService.Rollback();
                    return false;
                }

            }
            catch (Exception exc)
            {
                // All other exceptions are shown with their stack trace, rolled back, and turned
                // into false for CreateProject.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileSetRestServicesError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                this.UserManagementConnectionService.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Zet de layers, datasources en feature classes van de rest services.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="geoProject">Geladen project</param>
        /// <param name="xmlRestServices">Rest services uit de xml</param>
        /// <param name="isServiceAvailable">Functie om te kijken of een service beschibaar is</param>
        /// <param name="getLayersFromConnector">Functie om layers op te halen via de connector</param>
        /// <param name="saveRestServiceLayers"><c>true</c> opslaan xml koppelingen layers naar UmDb</param>
        private void SetRestServiceLayers(IProjectConfiguration projectConfiguration, IGeoProject geoProject, List<ServiceData> xmlRestServices, Func<string, string, bool, bool> isServiceAvailable,
            Func<string, string, bool, Dictionary<string, LayerInformationForUserManagement>> getLayersFromConnector, bool saveRestServiceLayers)
        {
            // For each XML service that carries layers and is reachable, compares the XML layer
            // ids with the connector's layers and warns about differences. It then inserts or
            // updates the layers on the service's map and links them to data sources and feature
            // classes.
            try
            {
                foreach (var xmlRestService in xmlRestServices)
                {
                    // Services zonder layers overslaan
                    var servicePath = xmlRestService.ServicePath;
                    // A service is skipped when its path equals one of the listed service element
                    // names, or ends with the separator followed by one. It is also skipped when
                    // the lower-cased path contains an excluded fragment, or when it equals the
                    // overview path of the on-premise service.
                    if (servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR_SERVICE || servicePath.EndsWith(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR_SERVICE)
                        || servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE || servicePath.EndsWith(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE)
                        || servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE || servicePath.EndsWith(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE)
                        || servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE || servicePath.EndsWith(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE)
                        || servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS || servicePath.EndsWith(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS)
                        || servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE || servicePath.EndsWith(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE)
                        || servicePath.ToLower().Contains(Ixvetia.Globalisation.Constants.ExcludedServicePathPartFirst)
                        || servicePath.ToLower().Contains(Ixvetia.Globalisation.Constants.ExcludedServicePathPartSecond)
                        || servicePath.ToLower().Contains(Ixvetia.Globalisation.Constants.ExcludedServicePathPartThird)
                        || servicePath == BralemexSchemaConstants.ELEMENT_SEARCH_OVERVIEW + Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE)
                        continue;

                    // A path with the overview element between two separators, or a database name
                    // containing either excluded name part, is skipped as well.
                    if (servicePath?.Contains(Ixvetia.Globalisation.Constants.ServicePathSeparator + BralemexSchemaConstants.ELEMENT_SEARCH_OVERVIEW + Ixvetia.Globalisation.Constants.ServicePathSeparator) == true
                        || xmlRestService.ServiceNameUmdb.ToLower().Contains(Ixvetia.Globalisation.Constants.ExcludedServiceNamePartFirst)
                        || xmlRestService.ServiceNameUmdb.ToLower().Contains(Ixvetia.Globalisation.Constants.ExcludedServiceNamePartSecond))
                        continue;

                    // Naam van de service bepalen
                    var mapName = xmlRestService.ServiceNameUmdb;
                    string serviceName = null;
                    // Example, with E as the end marker and S as the separator: for a name of the
                    // form xSnameEy, the text before the last E is xSname, and the part after its
                    // last S, name, is URL-decoded. With no separator, the whole part before E is
                    // decoded.
                    var pos = mapName.LastIndexOf(Ixvetia.Globalisation.Constants.ServiceNameEndMarker);
                    if (pos > 0)
                    {
                        var servicePart = mapName.Substring(0, pos);
                        pos = servicePart.LastIndexOf(Ixvetia.Globalisation.Constants.ServicePathSeparator);
                        if (pos > 0)
                        {
                            serviceName = servicePart.Substring(pos + 1);
                            serviceName = UrlHelper.UrlDecode(serviceName);
                        }
                        else
                        {
                            serviceName = UrlHelper.UrlDecode(servicePart);
                        }
                    }
                    // An end marker that is missing or at position 0, or a name that decodes to
                    // empty, leaves nothing to check, so the service is skipped.
                    if (string.IsNullOrEmpty(serviceName))
                        continue;

                    var serviceLabel = xmlRestService.ServiceNameUmdb;
                    // The label starts at the start marker when that marker appears after the
                    // first character; otherwise the full database name is used. Either way, the
                    // localised service label is put in front.
                    pos = serviceLabel.IndexOf(Ixvetia.Globalisation.Constants.ServiceNameStartMarker);
                    if (pos > 0)
                    {
                        serviceLabel = serviceLabel.Substring(pos);
                    }
                    serviceLabel = GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ServiceLabel) + Ixvetia.Globalisation.Constants.ServiceLabelSeparator + serviceLabel + Environment.NewLine;

                    IGeoMap map = null;
                    // Availability is checked with the last '|' segment of the name in lower case,
                    // for example "a|B" gives "b". When that fails, a second check with the full
                    // name and true only decides which warning is shown, and the service is
                    // skipped either way.
                    if (!isServiceAvailable(serviceName, mapName?.Split('|').LastOrDefault().ToLower(), saveRestServiceLayers))
                    {
                        if (isServiceAvailable(serviceName, mapName, true))
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ServiceNotAvailableForLayers), xmlRestService.ServiceNameUmdb), true, false, null);
                        else
                            NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ServiceNotAvailable), xmlRestService.ServiceNameUmdb), false, false, null);
                        continue;
                    }

                    // The lookup key is built the same way as in SetRestServices (encoded, then
                    // lower-cased below), so it finds the map created there.
                    var mapNameUmdb = EncodeServiceUrlForUmdb(xmlRestService.ServiceNameUmdb);
                    // A missing encoded name or service id skips this service; later services are
                    // still processed.
                    if (mapNameUmdb == null || string.IsNullOrEmpty(xmlRestService.ServiceId))
                        continue;

                    var maps = UserManagementConnectionService.GeoUserManagement.FindMaps(mapNameUmdb?.ToLower(), Ixvetia.Globalisation.Constants.GenericMapName);
                    if (maps.Length != 0)
                        map = maps[0];
                    // Only a map that already exists is used; this pass never creates maps.
                    if (map == null)
                        continue;

                    // The last argument tells the connector whether the name ends with the OSM
                    // search service id constant; a null name gives false.
                    var connectorLayers = getLayersFromConnector(serviceName, mapName?.Split('|').LastOrDefault().ToLower(), mapName?.EndsWith(Ixvetia.Globalisation.Constants.SpecialServiceOsmSearchServiceId) ?? false);

                    var xmlLayerNames = new BralemexSchemaGisServicesService().GetXmlLayerIdentifiers(projectConfiguration.XmlModel?.XMLDocument, xmlRestService.ServiceId);
                    // The connector dictionary is fetched once and reused below, so the comparison
                    // and the layer loop work on the same result.
                    var missing = this.UserManagementDataList(xmlLayerNames, () =>
                    {
                        return connectorLayers;
                    });

                    // At most ten entries are listed. The counter is increased before the test, so
                    // with twelve missing layers, entries one to ten are added and the eleventh
                    // adds the "more" line and stops the listing.
                    if (missing != null && missing.Count > 0)
                    {
                        var loop = 0;
                        string msg = serviceLabel + Environment.NewLine;
                        msg += GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbBecauseLayerNotInMapServer) + Environment.NewLine + Environment.NewLine;
                        foreach (var mess in missing)
                        {
                            if (++loop > 10)
                            {
                                msg += Environment.NewLine + GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbBecauseLayerNotInMapServerMore);
                                break;
                            }

                            msg += mess + Environment.NewLine;
                        }
                        NotificationService.ShowNotificationByMessage(NotificationType.Warning, msg, false, false, null);

                        // The warning is also logged with the service name. Layers are still
                        // processed afterwards, so differences do not block the sync.
                        _log.Warn(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbBecauseLayerNotInMapServerLogging + serviceName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbBecauseLayerNotInMapServerLoggingEndWith);
                    }

                    // Data sources resolved for this service are cached by name, so layers that
                    // share a source look it up in the database only once. The cache starts empty
                    // for every service.
                    var dataSources = new Dictionary<string, IGeoDataSource>();
                    // Standalone tables are left out; every other connector entry becomes or
                    // updates a layer on the map.
                    foreach (var connectorLayer in connectorLayers.Values.Where(p => p?.IsStandaloneTable != true))
                    {
                        var lyrIdentifier = connectorLayer.LayerIdentifier?.ToLower();
                        var isGroupLayer = connectorLayer.IsGrouplayer;

                        // Controleer of de laag bestaat, anders toevoegen
                        IGeoLayer geoLayer = null;
                        // Existing layers are matched by their Index in lower case against the
                        // lower-cased identifier.
                        foreach (var lay in map.Layers)
                        {
                            if (string.Equals(lay.Index?.ToLower(), lyrIdentifier?.ToLower()))
                            {
                                geoLayer = lay;
                                // A layer counts as a group layer only when the connector marks it
                                // so and it is not an annotation sublayer. The flag is rewritten
                                // on existing layers too.
                                geoLayer.IsGroupLayer = connectorLayer?.IsGrouplayer == true && connectorLayer?.IsAnnotationSubLayer != true;
                                _log.Debug(string.Format(Ixvetia.Globalisation.Constants.UmbdLayerUpdatingExistingLayerWithIndentifierAndIsgroupLayer, lyrIdentifier, connectorLayer?.IsGrouplayer));
                                break;
                            }
                        }
                        if (geoLayer == null)
                        {
                            _log.Debug(string.Format(Ixvetia.Globalisation.Constants.UmbdLayerAddingLayerWithIndentifierAndIsgroupLayer, lyrIdentifier, connectorLayer?.IsGrouplayer));

                            // A new layer is inserted with the lower-cased identifier and recorded
                            // in the action log against the map.
                            geoLayer = map.InsertLayer(lyrIdentifier?.ToLower(), lyrIdentifier, Ixvetia.Globalisation.Constants.GenericMapName);
                            geoLayer.IsGroupLayer = connectorLayer?.IsGrouplayer == true && connectorLayer?.IsAnnotationSubLayer != true;
                            this.UserManagementConnectionService.AddActionLog(new InsertLayerActionLog(lyrIdentifier, map.GUID, map.Name));

                            _log.Info(Ixvetia.Globalisation.Constants.LayerAdded + lyrIdentifier);
                        }

                        // Laag koppelen aan datasource (en feature class) als de xml dat bevat.
                        if (!string.IsNullOrEmpty(connectorLayer.DataSource))
                        {
                            // Controleer de datasource
                            var datasource = Ixvetia.Globalisation.Constants.GenericMapName;
                            var databaseName = Ixvetia.Globalisation.Constants.GenericMapName;
                            var datasetName = Ixvetia.Globalisation.Constants.GenericMapName;
                            var datasetObjectName = Ixvetia.Globalisation.Constants.GenericMapName;
                            var hostName = Ixvetia.Globalisation.Constants.GenericMapName;
                            var objectOwner = Ixvetia.Globalisation.Constants.GenericMapName;
                            // The connector data source string is split on ';'. For
                            // "fc;db;ds;obj;own" that gives datasource fc, database db, dataset
                            // ds, dataset object obj and owner own, with hostName also taken from
                            // the fourth field.
                            var split = connectorLayer.DataSource.Split(';');
                            if (split.Length >= 5)
                            {
                                datasource = split[0];
                                databaseName = split[1];
                                datasetName = split[2];
                                datasetObjectName = split[3];
                                hostName = split[3];
                                objectOwner = split[4];

                                // An empty first field skips the data source link for this layer;
                                // the layer itself was already inserted or updated above.
                                if (string.IsNullOrEmpty(datasource))
                                    continue;
                            }
                            // With fewer than five fields, even a group layer gets no link,
                            // because the inner test also requires five fields.
                            if (split.Length >= 5 || isGroupLayer)
                            {
                                // Feature class updaten, geen lege featureclass toekennen.
                                // Name moet altijd leeg!
                                if (geoLayer != null && split.Length >= 5)
                                {
                                    IGeoDataSource geoDataSource = null;
                                    var dataSourceGeoName = Ixvetia.Globalisation.Constants.GenericMapName;
                                    // The data source name is the dataset object name for FGDB and
                                    // PGDB, a composed database, owner, dataset and host string
                                    // for SDE, and the generic name constant for any other type.
                                    if (string.Equals(connectorLayer.DataSourceType, Ixvetia.Globalisation.Constants.FGDB))
                                    {
                                        dataSourceGeoName = datasetObjectName;
                                    }
                                    else if (string.Equals(connectorLayer.DataSourceType, Ixvetia.Globalisation.Constants.PGDB))
                                    {
                                        dataSourceGeoName = datasetObjectName;
                                    }
                                    else if (string.Equals(connectorLayer.DataSourceType, Ixvetia.Globalisation.Constants.SDE))
                                    {
                                        dataSourceGeoName = databaseName + Ixvetia.Globalisation.Constants.SdeDataSourceNameOwnerSeparator + objectOwner + Ixvetia.Globalisation.Constants.SdeDataSourceNameDatasetSeparator + datasetName + Ixvetia.Globalisation.Constants.SdeDataSourceNameHostSeparator + hostName;
                                    }
                                    // The name is trimmed before use, so the cache and the
                                    // database lookup use the same key whatever whitespace the
                                    // source fields carry.
                                    dataSourceGeoName = dataSourceGeoName.Trim();

                                    _log.Debug(Ixvetia.Globalisation.Constants.BuildingDataSourceWithName + dataSourceGeoName);

                                    #region DataSource
                                    // Lookup order: this service's cache, then the database by
                                    // name, then creation by type.
                                    if (dataSources.ContainsKey(dataSourceGeoName))
                                    {
                                        geoDataSource = dataSources[dataSourceGeoName];
                                    }
                                    // Controleer of datasource bestaat
                                    if (geoDataSource == null)
                                    {
                                        var geoDataSources = UserManagementConnectionService.GeoUserManagement.FindDataSources(dataSourceGeoName);
                                        // A null result, an empty array or a null first entry all
                                        // count as not found.
                                        if (geoDataSources != null && geoDataSources.Length > 0 && geoDataSources[0] != null)
                                            geoDataSource = geoDataSources[0];
                                    }
                                    // datasource bestaat niet, dan toevoegen
                                    if (geoDataSource == null)
                                    {
                                        // Only the FGDB, PGDB and SDE types create a source. Any
                                        // other type leaves geoDataSource null, and the layer gets
                                        // no feature class.
                                        if (string.Equals(connectorLayer.DataSourceType, Ixvetia.Globalisation.Constants.FGDB))
                                        {
                                            geoDataSource = UserManagementConnectionService.GeoUserManagement.CreateDataSourceFGDB(dataSourceGeoName, datasetObjectName);
                                            UserManagementConnectionService.AddActionLog(new CreateDataSourceActionLog(Ixvetia.Globalisation.Constants.FGDBActionLogType, dataSourceGeoName, datasetObjectName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName));

                                            _log.Info(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbFileGDBWithName + dataSourceGeoName);
                                        }
                                        else if (string.Equals(connectorLayer.DataSourceType, Ixvetia.Globalisation.Constants.PGDB))
                                        {
                                            geoDataSource = UserManagementConnectionService.GeoUserManagement.CreateDataSourcePGDB(dataSourceGeoName, datasetObjectName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName);
                                            UserManagementConnectionService.AddActionLog(new CreateDataSourceActionLog(Ixvetia.Globalisation.Constants.PGDBActionLogType, dataSourceGeoName, datasetObjectName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName));

                                            _log.Info(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbPersonalGDBwithName + dataSourceGeoName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbPersonalGDBwithNameContains + datasetObjectName);
                                        }
                                        else if (string.Equals(connectorLayer.DataSourceType, Ixvetia.Globalisation.Constants.SDE))
                                        {
                                            // For SDE, fields that equal the generic name constant
                                            // after trimming are replaced with the null-string
                                            // constant before creation.
                                            if (datasetName.Trim() == Ixvetia.Globalisation.Constants.GenericMapName)
                                            {
                                                datasetName = Ixvetia.Globalisation.Constants.NullString;
                                            }
                                            if (databaseName.Trim() == Ixvetia.Globalisation.Constants.GenericMapName)
                                            {
                                                databaseName = Ixvetia.Globalisation.Constants.NullString;
                                            }
                                            if (objectOwner.Trim() == Ixvetia.Globalisation.Constants.GenericMapName)
                                            {
                                                objectOwner = Ixvetia.Globalisation.Constants.NullString;
                                            }
                                            geoDataSource = UserManagementConnectionService.GeoUserManagement.CreateDataSourceSDE(dataSourceGeoName, databaseName, datasetName, hostName, objectOwner, Ixvetia.Globalisation.Constants.NullString, Ixvetia.Globalisation.Constants.NullString);
                                            UserManagementConnectionService.AddActionLog(new CreateDataSourceActionLog(Ixvetia.Globalisation.Constants.PGDBActionLogType, dataSourceGeoName, datasetObjectName, datasetName, hostName, objectOwner));

                                            _log.Info(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbSDE + dataSourceGeoName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbPersonalGDBwithNameContains + databaseName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbPersonalGDBwithNameContains + datasetName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbPersonalGDBwithNameContains + hostName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbPersonalGDBwithNameContains + objectOwner);
                                        }
                                    }
                                    else
                                    {
                                        _log.Debug(Ixvetia.Globalisation.Constants.UpdatingFeatureclass);
                                    }
                                    // Whether found or created, the source is added to the cache
                                    // once, so later layers of this service reuse it.
                                    if (geoDataSource != null)
                                    {
                                        if (!dataSources.ContainsKey(dataSourceGeoName))
                                        {
                                            dataSources.Add(dataSourceGeoName, geoDataSource);
                                        }
                                        #endregion

                                        #region FeatureClass
                                        IGeoFeatureClass geoFeatureClass = null;
                                        // The feature class is looked up by the first data source
                                        // field within the resolved data source, and is created
                                        // when absent.
                                        var geoFeatureClasses = UserManagementConnectionService.GeoUserManagement.FindFeatureClasses(datasource, Ixvetia.Globalisation.Constants.GenericMapName, geoDataSource);
                                        if (geoFeatureClasses.Length == 0)
                                        {
                                            geoFeatureClass = UserManagementConnectionService.GeoUserManagement.CreateFeatureClass(datasource, Ixvetia.Globalisation.Constants.GenericMapName, geoDataSource);

                                            UserManagementConnectionService.AddActionLog(new CreateFeatureClassActionLog(datasource, geoDataSource.GUID));

                                            _log.Info(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbCreatingFeatureClass + datasource);
                                        }
                                        else
                                        {
                                            geoFeatureClass = geoFeatureClasses[0];
                                            _log.Debug(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbExistingFeatureClass + datasource);
                                        }

                                        // feature class zetten op de kaart
                                        geoLayer.SetFeatureClass(geoFeatureClass);

                                        // The layer is linked to the feature class on every run,
                                        // whether the class was new or existing, and each link is
                                        // recorded in the action log.
                                        this.UserManagementConnectionService.AddActionLog(new SetLayerFeatureClassActionLog(geoLayer.GUID, geoLayer.Name, geoFeatureClass.GUID, geoFeatureClass.Name));
                                        #endregion
                                    }
                                }
                            }
                        }
                    }
                }

                // A single commit follows all services. Any exception stops the remaining services
                // and is reported and rolled back without rethrowing.
                this.UserManagementConnectionService.Commit(true);
            }
            catch (Exception exc)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileSetRestServiceLayersError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                this.UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// For each XML data source whose URL, in lower case, contains the search tool marker,
        /// finds or creates a data source keyed by that URL. It then adds every table listed in the
        /// XML that this source lacks; nothing is committed here.
        /// </summary>
        private void SetNotebooksForBralemexToolSearch(IProjectConfiguration projectConfiguration)
        {
            try
            {
                _log.Info(Ixvetia.Globalisation.Constants.UmdbSynchroniseCheckingDataSources);
                foreach (var dataSource in new BralemexSchemaDbConnectService().GetXmlDataSourceList(projectConfiguration.XmlModel?.XMLDocument))
                {
                    if (dataSource.Url.ToLower().Contains(Ixvetia.Globalisation.Constants.BralemexToolSearchValue))
                    {
                        // Controleer of datasource bestaat
                        IGeoDataSource geoDataSource = null;
                        var geoDataSources = UserManagementConnectionService.GeoUserManagement.FindDataSources(dataSource.Url);
                        // A null or empty lookup result, or a null first entry, creates a JDBC
                        // source with the URL in the first two arguments and the configured user.
                        if (geoDataSources == null || geoDataSources.Length == 0 || geoDataSources[0] == null)
                        {
                            geoDataSource = UserManagementConnectionService.GeoUserManagement.CreateDataSourceJDBC(dataSource.Url, dataSource.Url, dataSource.User, Ixvetia.Globalisation.Constants.GenericMapName);
                            UserManagementConnectionService.AddActionLog(new CreateDataSourceActionLog(dataSource.Url, dataSource.Url, dataSource.User, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName, Ixvetia.Globalisation.Constants.GenericMapName));
                        }
                        else
                        {
                            geoDataSource = geoDataSources[0];
                        }
                        if (geoDataSource != null)
                        {
                            // Haal alle tabellen uit het xml (toolref) bestand
                            var storedTables = new BralemexSchemaDbConnectService().GetXmlTableTechnicalNames(projectConfiguration.XmlModel?.XMLDocument, dataSource.Id);
                            // A data source without a table list is logged as a warning and
                            // skipped; the other data sources are still processed.
                            if (storedTables == null)
                            {
                                _log.Warn(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbXmlLibraryDatasourceWithId + dataSource.Id + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbXmlLibraryDatasourceEndWith);
                                continue;
                            }

                            // Table names are lower-cased before lookup and creation, so tables
                            // are matched by lower-case name.
                            foreach (var storedTableName in storedTables.Select(p => p?.ToLower()))
                            {
                                // Controleer de tabel
                                var geoTables = (from geoTbl in UserManagementConnectionService.GeoUserManagement.FindTables(storedTableName, Ixvetia.Globalisation.Constants.GenericMapName)
                                                 where geoTbl.DataSource.GUID.Equals(geoDataSource.GUID)
                                                 select geoTbl).ToArray();
                                // Tables with the same name under another data source are filtered
                                // out by GUID, so each source gets its own table entry.
                                if (geoTables == null || geoTables.Length == 0 || geoTables[0] == null)
                                {
                                    _log.Info(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbMatchingTableAdded + storedTableName + Ixvetia.Globalisation.Constants.UmdbSynchroniseUsedNotebooksClosed);
                                    UserManagementConnectionService.GeoUserManagement.CreateTable(storedTableName, Ixvetia.Globalisation.Constants.GenericMapName, geoDataSource);
                                }
                                else
                                {
                                    _log.Info(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStoredTable + storedTableName + Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbMatchingTableCheck);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // An error stops the remaining sources and is shown and rolled back; the caller
                // receives no signal.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileSetNotebooksError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileSetNotebooksStackTrace + exc.StackTrace, false, false, null);
                UserManagementConnectionService.Rollback();
            }
        }

        /// <summary>
        /// Synchroniseer de user data omtrent de gekoppelde rest services of de layers.
        /// </summary>
        /// <param name="fromXml">De lagen die uit de xml komen.</param>
        /// <param name="fromUmdb">De lagen die uit de umdb komen.</param>
        /// <returns>Lijst met controle informatie. (<c>Null</c> indien alles ok is, <c>niet null</c> dan zijn er meldingen.)</returns>
        internal List<string> UserManagementDataList(List<string> fromXml, Func<Dictionary<string, LayerInformationForUserManagement>> fromUmdb)
        {
            // Compares the XML layer identifiers with the dictionary from the delegate in both
            // directions and returns one localised message per difference.
            try
            {
                var difference = new List<string>();
                // A null XML list gives a single "empty" message, and the delegate is never
                // called.
                if (fromXml == null)
                {
                    difference.Add(GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ServiceNotFoundInRestCacheEmpty));
                    return difference;
                }

                // afwijkende umdb layers
                var myLayersInUmdb = fromUmdb();
                // Example: XML {a, b} against keys {b, c}, where c is not an annotation sublayer,
                // yields one message that a is missing from the dictionary and one that c is
                // missing from the XML.
                foreach (var aLayer in fromXml)
                {
                    if (!myLayersInUmdb.ContainsKey(aLayer))
                        difference.Add(string.Format(GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ServiceNotFoundInRestCache), aLayer));
                }
                // The reverse check uses each value's LayerIdentifier, not its key, and skips
                // annotation sublayers.
                foreach (var aLayer in myLayersInUmdb.Values)
                {
                    if (!aLayer.IsAnnotationSubLayer && !fromXml.Contains(aLayer.LayerIdentifier))
                        difference.Add(string.Format(GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ServiceLayerFoundInRetCacheNotInUmdb), aLayer.LayerIdentifier));
                }

                // No differences returns null rather than an empty list, and the caller tests for
                // null or an empty count.
                if (difference == null || difference.Count == 0)
                    return null;

                return difference;
            }
            catch (Exception exc)
            {
                _log.Error(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbLayerListError + exc.Message, exc);
                NotificationService.ShowNotificationByMessage(NotificationType.Error, GlobalisationHelper.LocaliseString(Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbUpdatedLayerInfo), false, false, null);
                // A failure, such as a null dictionary, is logged and notified and also returns
                // null, so the caller sees it the same way as a clean comparison.
                return null;
            }
        }

        /// <summary>
        /// Creëer een notebook.
        /// </summary>
        /// <param name="projectConfiguration">Project informatie</param>
        /// <param name="geoProject">Geladen project</param>
        /// <param name="notebookBase">Gekoppelde bit van het notebook.</param>
        /// <param name="commit">Metgegeven sql-commit</param>
        private void CreateNotebook(IProjectConfiguration projectConfiguration, IGeoProject geoProject, bool notebookBase, bool commit)
        {
            // Adds base maps (notebookBase true) or map views (false) from the XML to the project
            // for each external call id not already used, then commits with the given flag.
            _log.Info(string.Format(Ixvetia.Globalisation.Constants.UmdbSynchroniseAddingNotebooks, notebookBase));

            var usedNames = Ixvetia.Globalisation.Constants.GenericMapName;
            var restViews = new BralemexMapViewService().GetXmlMapViews(projectConfiguration.XmlModel?.XMLDocument, this.ConfigurationProfile.ProjectLanguage, notebookBase);
            // When there are no views of the requested kind, the method returns before reading the
            // project and without committing.
            if (restViews == null || restViews.Count == 0)
                return;

            if (notebookBase)
            {
                foreach (var nb in geoProject.BaseMaps)
                {
                    // Names are collected into one string, each wrapped in the identifier
                    // constant. With D as the wrapper, names a and b give DaDDbD, so a test for
                    // DaD matches only the whole name a.
                    usedNames = usedNames + Ixvetia.Globalisation.Constants.NotebookIndentifier + nb.Name + Ixvetia.Globalisation.Constants.NotebookIndentifier;
                }
            }
            else
            {

                foreach (var nb in geoProject.MapViews)
                {
                    usedNames = usedNames + Ixvetia.Globalisation.Constants.NotebookIndentifier + nb.Name + Ixvetia.Globalisation.Constants.NotebookIndentifier;
                }
            }
            // The collected names are logged before any insert, which shows what the project held
            // at the start of this call.
            _log.Info(Ixvetia.Globalisation.Constants.UmdbSynchroniseUsedNotebooks + usedNames + Ixvetia.Globalisation.Constants.UmdbSynchroniseUsedNotebooksClosed);

            foreach (var restMapView in restViews)
            {
                // Views with an empty external call id are skipped. The used-name string is not
                // extended inside this loop, so only names present before it are excluded.
                if (!string.IsNullOrEmpty(restMapView.ExtCallId) && !usedNames.Contains(Ixvetia.Globalisation.Constants.NotebookIndentifier + restMapView.ExtCallId + Ixvetia.Globalisation.Constants.NotebookIndentifier))
                {
                    if (notebookBase)
                    {
                        _log.Info(Ixvetia.Globalisation.Constants.UmdbSynchroniseAddingNotebooksBitBase + restMapView.ExtCallId + Ixvetia.Globalisation.Constants.UmdbSynchroniseUsedNotebooksClosed);

                        // The external call id becomes the base map name and the view's
                        // description its text; the map view branch below does the same.
                        geoProject.InsertBaseMap(restMapView.ExtCallId, restMapView.Desc);
                        UserManagementConnectionService.AddActionLog(new InserBaseMapActionLog(restMapView.ExtCallId, restMapView.Desc, geoProject.GUID, geoProject.Name));
                    }
                    else
                    {
                        _log.Info(Ixvetia.Globalisation.Constants.UmdbSynchroniseAddingNotebooksBitMapView + restMapView.ExtCallId + Ixvetia.Globalisation.Constants.UmdbSynchroniseUsedNotebooksClosed);

                        geoProject.InsertMapView(restMapView.ExtCallId, restMapView.Desc);
                        UserManagementConnectionService.AddActionLog(new InsertMapViewActionLog(restMapView.ExtCallId, restMapView.Desc, geoProject.GUID, geoProject.Name));
                    }
                }
            }

            // There is no try/catch in this method, so an insert or commit failure propagates to
            // CreateProject's handler.
            UserManagementConnectionService.Commit(commit);
        }

        /// <summary>
        /// Creëer standaard print profiel.
        /// </summary>
        private void CreateDefaultPrintProfile()
        {
            try
            {
                // Print profiles are matched by the default profile name with a null second
                // argument.
                var printProfile = this.UserManagementConnectionService.GeoUserManagement.FindPrintProfiles(Ixvetia.Globalisation.Constants.DefaultPrintProfileName, null);

                // Any existing profile with the default name ends the method, so repeated runs
                // never create a second one.
                if (printProfile.Length != 0)
                {
                    _log.Info(Ixvetia.Globalisation.Constants.DefaultPrintProfileFound);
                    return;
                }

                _log.Info(Ixvetia.Globalisation.Constants.DefaultPrintProfileNotFound);

                // The new profile is not committed here; SynchroniseDB commits it right after this
                // method returns.
                this.UserManagementConnectionService.GeoUserManagement.CreatePrintProfile(Ixvetia.Globalisation.Constants.DefaultPrintProfileName, Ixvetia.Globalisation.Constants.GenericMapName);
                this.UserManagementConnectionService.AddActionLog(new CreatePrintProfileActionLog(Ixvetia.Globalisation.Constants.DefaultPrintProfileName));
            }
            catch (Exception exc)
            {
                // A failure is shown and rolled back but not rethrown, so SynchroniseDB still
                // reports the run as finished.
                this.NotificationService.ShowNotificationByMessage(NotificationType.Error, Ixvetia.Globalisation.Constants.ErrorWhileCreatePrintProfileError + exc.Message +
                    Ixvetia.Globalisation.Constants.ErrorWhileWritingUmdbStackTrace + exc.StackTrace, false, false, null);
                this.UserManagementConnectionService.Rollback();
            }
        }
    }
}
