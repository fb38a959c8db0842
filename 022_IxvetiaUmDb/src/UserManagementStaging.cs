/*
 * Moves users and map services between user management instances, and removes maps, layers and
 * related items from the instance held by the injected connection. The members fall into two
 * groups. The delete, cleanup and lookup methods all work on UserManagementConnectionService and
 * commit or roll it back. The transfer methods log in fresh connections, built up through the
 * Unity container from configuration profiles. User sync reads every user of a source profile, can
 * dump the target, applies the users through SynchronizeUsersIntern and then commits; map service
 * export validates host and data source replacements, builds one GeoExportReplacements set and
 * lets staging export into the production connection.
 */
namespace Ixvetia.UmDb
{
    using bralemex.UserMgmt;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Exceptions;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.NotificationService;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixvetia.Shared.LoggerAdapter;
    using log4net;
    using Ixvetia.UmDb.GeoProjectAdapter;
    using Ixvetia.UmDb.Model;
    using Unity;
    using Ixvetia.UmDb.Resources;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Properties marked [Dependency] are filled by Unity property injection, so an instance must
    /// come from the container or from BuildUp before use; every method that touches an injected
    /// service fails with a null reference otherwise.
    /// </summary>
    public class UserManagementStaging : IUserManagementStaging
    {
        /// <summary>
        /// Static logger shared by all instances: CleanupMapService logs each error it swallows
        /// with its stack trace, and SynchroniseUsers writes an info entry when it starts.
        /// </summary>
        private static ILog log = new DefaultLoggerAdapter<UserManagementConnection>();

        /// <summary>
        /// The validators report duplicates through this service instead of throwing, and the
        /// transfer methods use it for their success and error notifications.
        /// </summary>
        [Dependency]
        public INotificationService NotificationService { get; set; }
        /// <summary>
        /// Used to BuildUp each new UserManagementConnection created in GetDataSources,
        /// GetServiceUrls, SetMapServicesDataSources and SynchroniseUsers, so those connections get
        /// their own injected dependencies before Login is called.
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }
        /// <summary>
        /// Shared connection that the cleanup, delete and lookup methods read through
        /// GeoUserManagement and that they commit or roll back; none of them logs in, so its
        /// GeoUserManagement must already be set.
        /// </summary>
        [Dependency]
        public IUserManagementConnection UserManagementConnectionService { get; set; }
        [Dependency]
        public IUserManagementImportExport UserManagementImportExportService { get; set; }
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        ///     When a connection is available the given users are synchronized
        /// </summary>
        /// <param name="connection">a valid connection to the user management</param>
        /// <param name="users">users which should be imported</param>
        /// <param name="isSynchronisedPassword"></param>
        /// <param name="isSynchronisedPasswordExpiration"></param>
        /// <param name="isSynchronisedLastname"></param>
        /// <param name="isSynchronisedFirstname"></param>
        /// <param name="isSynchronisedEmail"></param>
        /// <param name="isSynchronisedFax"></param>
        /// <param name="isSynchronisedPhone"></param>
        /// <param name="isSynchronisedCellphone"></param>
        /// <param name="statusChanged">delegate informing stepping</param>
        /// <returns>true if everything went well, false if something went wrong</returns>
        public bool SynchronizeUsersIntern(UserManagementConnection connection, UmdbUserData[] users, bool isSynchronisedPassword, bool isSynchronisedPasswordExpiration, bool isSynchronisedLastname, bool isSynchronisedFirstname, 
                                            bool isSynchronisedEmail, bool isSynchronisedFax, bool isSynchronisedPhone, bool isSynchronisedCellphone, Action<string> statusChanged)
        {
            // Precondition: the connection must hold a live inner connection; without it nothing
            // is read or written and the caller gets a localised not-logged-in error.
            if (connection.Connection == null)
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBNOTLOGGEDIN));
            }

            // A fresh adapter is built over the inner object on every call and stored on the
            // connection, replacing any earlier one, so every lookup and create below goes through
            // the same connection that the caller later commits.
            connection.GeoUserManagement = new GeoUserMgmtAdapter(new GeoUserMgmt(connection.Connection.InnerObject, true));

            if (connection.GeoUserManagement == null)
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBNOTAVAILABLE));
            }

            // statusChanged is invoked here and in the loop without a null check, so callers must
            // always pass a delegate.
            statusChanged.Invoke(string.Format(GlobalisationHelper.LocaliseString(Resource.UMDBUSERSIMPORTNUM), users.Length));
            foreach (var user in users)
            {
                statusChanged.Invoke(string.Format(GlobalisationHelper.LocaliseString(Resource.UMDBUSERIMPORT), user.Info));
                // Users are matched by login only, and the number of matches decides between
                // creating, updating and failing.
                var geoUsers = connection.GeoUserManagement.FindUsers(null, user.Login);

                // No match: the user is created and every field is copied, including the encrypted
                // password, its salt and the password timestamp, whatever the isSynchronised flags
                // say; the flags only govern updates of users that already exist.
                if (geoUsers.Length == 0)
                {
                    var geoUser = connection.GeoUserManagement.CreateUser(user.Info, user.Login, null);
                    geoUser.Name = user.Info;
                    geoUser.Firstname = user.FirstName;
                    geoUser.Lastname = user.LastName;
                    geoUser.Phone = user.Phone;
                    geoUser.Email = user.Email;
                    geoUser.Fax = user.Fax;
                    geoUser.SetEncryptedPassword(user.PwdEncrypted, user.PwdSalt);
                    geoUser.Cellphone = user.Mobilephone;
                    geoUser.PwdTimestamp = user.PwdTimestamp;

                    connection.AddActionLog(new ActionLog.UserAddedActionLog(user.Info));
                }
                else if (geoUsers.Length == 1)
                {
                    // Exactly one match: only fields whose flag is set are overwritten. For
                    // example, with only isSynchronisedEmail true, an existing user keeps its
                    // password, names and phone numbers and receives only the source email.
                    if (isSynchronisedPassword)
                    {
                        geoUsers[0].SetEncryptedPassword(user.PwdEncrypted, user.PwdSalt);
                    }
                    if (isSynchronisedPasswordExpiration)
                    {
                        geoUsers[0].PwdTimestamp = user.PwdTimestamp;
                    }
                    if (isSynchronisedLastname)
                    {
                        geoUsers[0].Lastname = user.LastName;
                    }
                    if (isSynchronisedFirstname)
                    {
                        geoUsers[0].Firstname = user.FirstName;
                    }
                    if (isSynchronisedEmail)
                    {
                        geoUsers[0].Email = user.Email;
                    }
                    if (isSynchronisedFax)
                    {
                        geoUsers[0].Fax = user.Fax;
                    }
                    if (isSynchronisedCellphone)
                    {
                        geoUsers[0].Cellphone = user.Mobilephone;
                    }

                    if (isSynchronisedPhone)
                    {
                        geoUsers[0].Phone = user.Phone;
                    }

                    connection.AddActionLog(new ActionLog.UserPasswordChangedActionLog(user.Info));
                }
                else
                {
                    // More than one match for a login aborts the whole run with an exception;
                    // users handled before it remain uncommitted changes on the connection, which
                    // SynchroniseUsers then rolls back.
                    if (geoUsers.Length > 1)
                    {
                        throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBMULTIPLEUSERS));
                    }
                    // should never go here
                    throw new UmDbException(Resource.UMDBNOUSER);
                }
            }
            // The result is always true; every failure leaves this method through an exception
            // instead.
            return true;
        }


        /// <summary>
        /// Cleanup the map service
        /// </summary>
        /// <param name="maps"></param>
        /// <param name="layers"></param>
        /// <param name="sketchsym"></param>
        /// <param name="dataSources"></param>
        /// <param name="statusChanged"></param>
        /// <param name="statusInfoChanged">delegate informing about the item which is deleted</param>
        internal void CleanupMapService(ObservableCollection<IGeoMap> maps, ObservableCollection<IGeoLayer> layers, ObservableCollection<IGeoNamed> sketchsym, ObservableCollection<IGeoTable> dataSources, Action<string> statusChanged, Action<string> statusInfoChanged)
        {
            // Items are removed in four passes (data sources, sketch symbols, layers, maps), each
            // over a ToList snapshot so the loop does not depend on the live collection. Every
            // item has its own try block: a failure is logged, reported through statusChanged, and
            // the pass goes on with the next item, so one bad item never stops the cleanup.
            dataSources.ToList().ForEach(sl =>
            {
                try
                {
                    // Both callbacks are optional here and are checked for null before each use.
                    if (statusInfoChanged != null)
                        statusInfoChanged(GlobalisationHelper.LocaliseString(Resource.ITEMDELETE) + sl.Name);
                    sl.Delete();
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message + System.Environment.NewLine + ex.StackTrace);
                    if (statusChanged != null)
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.ERR), String.Format(Resource.ERRSERVICE, ex.Message, sl.Name)));
                }
            });

            sketchsym.ToList().ForEach(nl =>
            {
                try
                {
                    // Before a sketch item is deleted, every group configuration of every project
                    // is scanned, and a default map view whose GUID equals the item's GUID is
                    // cleared, so no project configuration keeps pointing at the deleted item. The
                    // project list is fetched again for each item.
                    foreach (var projectItem in Ixvetia.Shared.Helper.CollectionHelper.ToList(UserManagementConnectionService.GeoUserManagement.FindProjects()))
                    {
                        foreach (GeoGroup group in projectItem.GeoProject.Groups)
                        {
                            var projectConfig = projectItem.GeoProject.ProjectConfiguration(group);
                            var defaultMapView = projectConfig.MapView;
                            if (defaultMapView != null && defaultMapView.GUID == nl.GUID)
                            {
                                projectConfig.MapView = null;
                            }
                        }
                    }

                    if (statusInfoChanged != null)
                        statusInfoChanged(GlobalisationHelper.LocaliseString(Resource.ITEMSKETCHDELETE) + nl.Name);
                    nl.Delete();
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message + System.Environment.NewLine + ex.StackTrace);
                    if (statusChanged != null)
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.ERR), String.Format(Resource.ERRSERVICE, ex.Message, nl.Name)));
                }
            });

            layers.ToList().ForEach(ll =>
            {
                try
                {
                    // Layers without a map are skipped silently; deletion goes through the owning
                    // map's DeleteLayer, not through the layer itself.
                    if (ll.Map != null)
                    {
                        if (statusInfoChanged != null)
                            statusInfoChanged(GlobalisationHelper.LocaliseString(Resource.ITEMLAYERDELETE) + ll.Name);
                        ll.Map.DeleteLayer(ll);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message + System.Environment.NewLine + ex.StackTrace);
                    if (statusChanged != null)
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.ERR), String.Format(Resource.ERRSERVICE, ex.Message, ll.Name)));
                }
            });

            maps.ToList().ForEach(ml =>
            {
                try
                {
                    if(statusInfoChanged != null)
                        statusInfoChanged(GlobalisationHelper.LocaliseString(Resource.ITEMMAPDELETE) + ml.Name);
                    // A map's dependents go first (permissions, templates, its layers), then the
                    // map is detached from each project, and only then is the map deleted. An
                    // exception at any of these steps skips the remaining steps for that map only.
                    Ixvetia.Shared.Helper.CollectionHelper.ToList(ml.Permissions).ForEach(p => p.Delete());
                    Ixvetia.Shared.Helper.CollectionHelper.ToList(ml.Templates).ForEach(t => t.Delete());
                    ml.Layers.ForEach(l => l.Map.DeleteLayer(l));
                    Ixvetia.Shared.Helper.CollectionHelper.ToList(ml.Projects).ForEach(p => p.RemoveMap(ml));
                    ml.Delete();
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message + System.Environment.NewLine + ex.StackTrace);
                    if (statusChanged != null)
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.ERR), String.Format(Resource.ERRSERVICE, ex.Message, ml.Name)));
                }
            });

            // A single commit covers all four passes, so everything that succeeded is committed
            // together, including the parts of a map removed before a later step for that map
            // failed.
            UserManagementConnectionService.Commit(true);

        }

        /// <summary>
        ///     Deletes the given layers of a map in a user management instance
        /// </summary>
        /// <param name="selectedConfigurationProfile">Profile which should be used</param>
        /// <param name="mapGUID">The GUID of the map whose layers should be deleted.</param>
        /// <param name="layerIndexes">Indexes of the layers which should be deleted</param>
        /// <param name="statusChanged">delegate for status changed</param>
        /// <param name="preview">true to only report, false to delete</param>
        internal void DeleteLayersOfMap(ConfigurationProfile selectedConfigurationProfile, String mapGUID, List<String> layerIndexes, Action<string> statusChanged, bool preview)
        {
            try
            {
                // The map is looked up by GUID, while layerIndexes holds index values that are
                // resolved through LayerByIndex.
                var map = UserManagementConnectionService.GeoUserManagement.FindMapByGUID(mapGUID);
                // With an empty index list only the cleanup message is reported; nothing is
                // deleted and no commit happens.
                if (layerIndexes.IsEmpty())
                {
                    if (statusChanged != null)
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.BUILDGENERALCLEANUPMAPSERVICE), map.Name));
                    return;
                }
                if (statusChanged != null)
                    statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.BUILDGENERALDELETELAYERS), map.Name));

                // preview is passed as DeleteLayer's cleanup flag, so in preview each layer is
                // only reported, not removed.
                foreach (var layerIndex in layerIndexes)
                {
                    var layer = map.LayerByIndex(layerIndex);
                    DeleteLayer(selectedConfigurationProfile, map, layer, statusChanged, preview);
                }

                // One commit after all layers; in preview nothing was changed, so no commit is
                // made.
                if (!preview)
                    UserManagementConnectionService.Commit(true);
            }
            catch (GeoException gpe)
            {
                // Any failure rolls back the shared connection and is rethrown as UmDbException.
                // An UmDbException thrown by DeleteLayer lands in the general handler below, so
                // the connection is rolled back a second time and the error is wrapped once more.
                UserManagementConnectionService.Rollback();
                throw new UmDbException(Resource.ERRLAYERSDELETE + mapGUID + Resource.U17 + gpe.Message + Resource.ERRPROJDELETE2, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                UserManagementConnectionService.Rollback();
                throw new UmDbException(Resource.ERRLAYERSDELETE + mapGUID + Resource.ERR + e.Message + Resource.ERRPROJDELETE2, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        /// Returns the layers of the first map matching the given name.
        /// </summary>
        /// <param name="mapName"></param>
        /// <returns></returns>
        /// <exception cref="UmDbException"></exception>
        internal List<IGeoLayer> GetLayersOfMapService(string mapName)
        {
            try
            {
                // Only the first map returned for the name is used and further matches are
                // ignored; the result is null, not an empty list, when no map matches.
                var map = UserManagementConnectionService.GeoUserManagement.FindMaps(mapName, "%").FirstOrDefault();
                var res = map == null ? null : map.Layers.ToList();
                return res;
            }
            catch (GeoException gpe)
            {
                throw new UmDbException(Resource.COULDNTRETRIEVELAYERS + gpe.Message, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                throw new UmDbException(Resource.COULDNOTRETRIEVEMAPS + e.Message, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        /// Returns all layers of the user management.
        /// </summary>
        /// <param name="projectNameLike">OPTIONAL - Searchstring which runs againts the project name - default = "%"</param>
        /// <returns></returns>
        /// <exception cref="UmDbException"></exception>
        internal List<IGeoLayer> GetLayersOfServiceProject(String projectNameLike)
        {
            try
            {
                // A null name becomes "%", the same value passed as the second argument; the
                // layers of all maps of the matching projects are flattened, and Distinct drops a
                // layer met more than once under the equality its type defines.
                return UserManagementConnectionService.GeoUserManagement.FindProjects(projectNameLike ?? "%", "%").ToArray().SelectMany(p => p.Maps.SelectMany(m => m?.Layers)).Distinct().ToList();
            }
            catch (GeoException gpe)
            {
                throw new UmDbException(Resource.COULDNTRETRIEVELAYERS + gpe.Message, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                throw new UmDbException(Resource.COULDNOTRETRIEVEMAPS + e.Message, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        /// Returns the layers of all maps of the user management.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="UmDbException"></exception>
        internal List<IGeoLayer> GetAllLayers()
        {
            try
            {
                // FindMaps is called without arguments here, and the layers of every returned map
                // are flattened into one list with no removal of duplicates.
                return UserManagementConnectionService.GeoUserManagement.FindMaps().SelectMany(m => m.Layers).ToList();
            }
            catch (GeoException gpe)
            {
                throw new UmDbException(Resource.COULDNTRETRIEVELAYERS + gpe.Message, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                throw new UmDbException(Resource.COULDNOTRETRIEVEMAPS + e.Message, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        ///     Deletes map in a user management instance
        /// </summary>
        /// <param name="selectedConfigurationProfile">Profile which should be used</param>
        /// <param name="mapGUID">The GUID of the map which should be deleted.</param>
        /// <param name="cleanup">true to leave the map untouched while it still holds layers which are not kept</param>
        /// <param name="statusChanged">delegate for status changed</param>
        /// <param name="preview">true to only report, false to delete</param>
        /// <param name="layerGUIDs">Indexes of the layers which are kept</param>
        /// <returns>true if everything went well, false if something went wrong</returns>
        internal bool DeleteMap(ConfigurationProfile selectedConfigurationProfile, String mapGUID, bool cleanup, Action<string> statusChanged, bool preview, List<String> layerGUIDs)
        {
            try
            {
                var map = UserManagementConnectionService.GeoUserManagement.FindMapByGUID(mapGUID);
                var layersToKeep = layerGUIDs;
                // condLeave selects the layers whose Index is not in layerGUIDs, so the list holds
                // index values of layers to keep. Example: layers with indexes 0, 1 and 2 and a
                // keep list of 0 and 1 leave one layer, index 2.
                Func < IGeoLayer, bool> condLeave = lay => !(layersToKeep.Contains(lay.Index));

                var layers = map.Layers.Where(condLeave).ToArray();
                // In cleanup mode the map is only deleted when every layer is in the keep list;
                // any other layer makes the method return true at once, with no change and no
                // message. In the example above, layer 2 keeps the map alive.
                if (cleanup)
                {
                    if(layers.Length != 0)
                    {
                        return true;
                    }
                }
                else if (statusChanged != null)
                    statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.BUILDGENERALDELETEMAP), map.Name));

                // Outside cleanup mode the layers that are not kept are deleted one by one; in
                // cleanup mode this array is always empty when this point is reached.
                foreach (var layer in layers)
                {
                    DeleteLayer(selectedConfigurationProfile, map, layer, statusChanged, preview);
                }


                // Projects are copied to a list first, so detaching works from a fixed set; each
                // project is reported whether or not it is actually detached.
                var projects = map.Projects.ToList();
                foreach (var prj in projects)
                {
                    if (!preview)
                        prj.RemoveMap(map);
                    if (statusChanged != null)
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.BUILDGENERALMAPREMOVEMAP), map.Name));
                }

                // Templates are only reported here; none of them is removed explicitly.
                foreach (GeoTemplate tmpl in map.Templates)
                {
                    if (statusChanged != null)
                        statusChanged(Resource.BUILDGENERALMAPREMOVE + tmpl.Name);
                }

                // Deletion and commit happen only outside preview, while preview still sends every
                // status message, so a caller can show the full plan without changing anything.
                if (!preview)
                    map.Delete();
                if (statusChanged != null)
                    statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.BUILDGENERALMAPCOMPLETE), map.Name));
                if (!preview)
                    UserManagementConnectionService.Commit(true);
                return true;
            }
            catch (GeoException gpe)
            {
                // Any failure rolls back the shared connection and is rethrown as UmDbException
                // carrying the map GUID and the original message.
                UserManagementConnectionService.Rollback();
                throw new UmDbException(Resource.ERRPROJDELETE + mapGUID + Resource.U17 + gpe.Message + Resource.ERRPROJDELETE2, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                UserManagementConnectionService.Rollback();
                throw new UmDbException(Resource.ERRPROJDELETE + mapGUID + Resource.ERR + e.Message + Resource.ERRPROJDELETE2, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        ///     Deletes the layer of a users management instance
        /// </summary>
        /// <param name="selectedConfigurationProfile"></param>
        /// <param name="geoMap"></param>
        /// <param name="geoLayer"></param>
        /// <param name="statusChanged"></param>
        /// <param name="cleanup">true to only report, false to delete</param>
        private void DeleteLayer(ConfigurationProfile selectedConfigurationProfile, IGeoMap geoMap, IGeoLayer geoLayer, Action<string> statusChanged, bool cleanup)
        {
            try
            {
                // The flag named cleanup means report-only here, because callers pass their
                // preview flag; the success message with the layer's Index is sent in both cases.
                if (!cleanup)
                {
                    geoMap.DeleteLayer(geoLayer);
                }
                if (statusChanged != null)
                    statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.MAPREMOVEDSUCCESS), geoLayer.Index));
            }
            catch (GeoException gpe)
            {
                // On failure the shared connection is rolled back at once, before the calling
                // method sees the error, so earlier uncommitted work of the same run is rolled
                // back as well.
                UserManagementConnectionService.Rollback();
                throw new UmDbException(Resource.ERRDELETETABLE + geoLayer.GUID + Resource.U17 + gpe.Message + Resource.ERRPROJDELETE2, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                UserManagementConnectionService.Rollback();
                throw new UmDbException(Resource.ERRDELETETABLE + geoLayer.GUID + Resource.ERR + e.Message + Resource.ERRPROJDELETE2, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        ///     Gets all base maps of the projects matching the given name
        /// </summary>
        /// <param name="mapNameLike">Searchstring which runs againts the project name</param>
        /// <returns></returns>
        internal List<IGeoBaseMap> GetAllBaseMapIds(string mapNameLike = null)
        {
            // The name is handed on unchanged, null included, unlike GetLayersOfServiceProject,
            // which replaces null by "%"; errors are not wrapped and reach the caller as thrown.
            return UserManagementConnectionService.GeoUserManagement.FindProjects(mapNameLike, "%").SelectMany(p => p.BaseMaps).ToList();
        }

        /// <summary>
        ///     Gets all map Views of given connection profile
        /// </summary>
        /// <returns></returns>
        internal List<IGeoMapView> GetAllMapViews(string mapNameLike = null)
        {
            // Same project lookup as GetAllBaseMapIds, collecting map views instead of base maps.
            return UserManagementConnectionService.GeoUserManagement.FindProjects(mapNameLike, "%").SelectMany(p => p.MapViews).ToList();
        }

        /// <summary>
        ///     Gets the id of the first map matching the given name
        /// </summary>
        /// <param name="SearchValue"></param>
        /// <returns></returns>
        internal string GetMapIdByName(string SearchValue)
        {
            try
            {
                // Returns the GUID of the first map found for the name, or null when there is
                // none; further matches are ignored.
                var theMap = UserManagementConnectionService.GeoUserManagement.FindMaps(SearchValue, "%").FirstOrDefault();
                string theId = theMap?.GUID;
                return theId;
            }
            catch (GeoException gpe)
            {
                throw new UmDbException(Resource.GETMAPIDBYNAMEERR + gpe.Message, Resource.UMDBAPIERROR, gpe);
            }
            catch (Exception e)
            {
                throw new UmDbException(Resource.ERRMAPIDBYNAME + e.Message, Resource.UMDBAPIERROR, e);
            }
        }

        /// <summary>
        /// Logs into the given profile with a new connection built up through the container, then
        /// turns each SDE or JDBC data source into a DatasourceParameter whose production fields
        /// start as copies of the staging ones; other data source types are skipped. Because
        /// ReplaceDataSources only adds a rule where staging and production differ, a row the user
        /// leaves unchanged produces no replacement.
        /// </summary>
        public List<DatasourceParameter> GetDataSources(ConfigurationProfile selectedConfigurationProfileStaging)
        {
            // GET DATA SOURCES
            var userMgmtStaging = new UserManagementConnection();
            UnityContainer.BuildUp(userMgmtStaging);
            userMgmtStaging.Login(selectedConfigurationProfileStaging);

            if (userMgmtStaging.GeoUserManagement == null)
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBNOTAVAILABLE));
            }

            var returnList = new List<DatasourceParameter>();
            var stagingDataSources = userMgmtStaging.GeoUserManagement.FindDataSources(null);
            foreach (var stagingDataSource in stagingDataSources)
            {
                if (stagingDataSource.InnerObject is GeoDataSourceSDE)
                {
                    var ds = new DatasourceParameter();
                    var dataSource = stagingDataSource.InnerObject as GeoDataSourceSDE;
                    if (dataSource != null)
                    {
                        ds.ServerStaging = dataSource.Server;
                        ds.InstanceStaging = dataSource.Instance;
                        ds.DatabaseStaging = dataSource.Database;
                        ds.UserStaging = dataSource.Username;
                        ds.NameStaging = dataSource.Name;
                        ds.ServerProduction = ds.ServerStaging;
                        ds.InstanceProduction = ds.InstanceStaging;
                        ds.DatabaseProduction = ds.DatabaseStaging;
                        ds.UserProduction = ds.UserStaging;
                        ds.NameProduction = ds.NameStaging;
                        returnList.Add(ds);
                    }
                }
                else if (stagingDataSource.InnerObject is GeoDataSourceJDBC)
                {
                    var ds = new DatasourceParameter();
                    var dataSource = stagingDataSource.InnerObject as GeoDataSourceJDBC;
                    if (dataSource != null)
                    {
                        // A JDBC source has a URL instead of server, instance and database, so the
                        // URL fills the server slot and instance and database are set to empty
                        // strings.
                        ds.ServerStaging = dataSource.URL;
                        ds.InstanceStaging = "";
                        ds.DatabaseStaging = "";
                        ds.UserStaging = dataSource.Username;
                        ds.NameStaging = dataSource.Name;
                        ds.ServerProduction = ds.ServerStaging;
                        ds.InstanceProduction = ds.InstanceStaging;
                        ds.DatabaseProduction = ds.DatabaseStaging;
                        ds.UserProduction = ds.UserStaging;
                        ds.NameProduction = ds.NameStaging;
                        returnList.Add(ds);
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        ///     Gets all maps of given connection profile
        /// </summary>
        /// <param name="SearchValue"></param>
        /// <returns></returns>
        internal List<IGeoMap> GetMapIds(ConfigurationProfile configurationProfile, String SearchValue)
        {
            // Without a search value all maps are returned; otherwise the maps of each project
            // whose name matches, so the search applies to project names, and a map found in two
            // matching projects appears twice.
            if (String.IsNullOrEmpty(SearchValue))
                return Shared.Helper.CollectionHelper.ToList(UserManagementConnectionService.GeoUserManagement.FindMaps("%", "%"));
            else
                return UserManagementConnectionService.GeoUserManagement.FindProjects(SearchValue, "%").SelectMany(p => p.Maps).ToList();
        }

        /// <summary>
        /// Uses its own login to the given profile and logs it out before returning on the normal
        /// path. Each entry is one map's HostName, so repeated hosts stay in the list; with a
        /// project filter only the maps of matching projects are used.
        /// </summary>
        public List<string> GetServiceUrls(ConfigurationProfile selectedConfigurationProfileStaging, string filterByProjectName = null)
        {
            var userMgmtProduction = new UserManagementConnection();
            UnityContainer.BuildUp(userMgmtProduction);
            userMgmtProduction.Login(selectedConfigurationProfileStaging);

            if (userMgmtProduction.GeoUserManagement == null)
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBNOTAVAILABLE));
            }

            List<String> serviceUrls;
            if (String.IsNullOrEmpty(filterByProjectName))
                serviceUrls = userMgmtProduction.GeoUserManagement.FindMaps("%", "%").Select(p => p.HostName).ToList();
            else
                serviceUrls = userMgmtProduction.GeoUserManagement.FindProjects(filterByProjectName, "%").SelectMany(p => p.Maps.Select(x => x.HostName)).ToList();
            userMgmtProduction.Logout(true);
            return serviceUrls;
        }

        /// <summary>
        /// Returns a sorted, de-duplicated set of services together with the unfiltered URL list
        /// from GetServiceUrls, which is the form that ValidateReplaceHostNames takes as its
        /// staging service list.
        /// </summary>
        public Tuple<SortedList<string, string>, List<string>> GetServices(ConfigurationProfile selectedConfigurationProfileStaging, Boolean onlyHostnames, string filterByProjectName = null)
        {
            var listServices = new SortedList<string, string>();
            var serviceUrls = GetServiceUrls(selectedConfigurationProfileStaging, filterByProjectName);
            foreach (var serviceUrl in serviceUrls)
            {
                if (onlyHostnames)
                {
                    // With onlyHostnames each value is split on '|'. Entries whose first part is
                    // ftp are skipped. If the second part starts with http or wfs, it is split on
                    // '/' and the third piece is taken, the text between "//" and the next '/',
                    // since "WFS:http:" and an empty piece come first. Any other second part is
                    // used whole. A value without '|' leaves host empty, so the empty string is
                    // added once as a key.
                    var host = "";
                    var hostSplit = serviceUrl.Split('|');
                    if (hostSplit.Length > 1)
                    {
                        if (hostSplit[0].ToLower() == "ftp")
                            continue;
                        if (hostSplit.Length > 1 && (hostSplit[1].ToLower().StartsWith("http") || hostSplit[1].ToLower().StartsWith("wfs")))
                        {
                            hostSplit = hostSplit[1].Split('/');
                            if (hostSplit.Length > 2)
                            {
                                host = hostSplit[2];
                            }
                        }
                        else
                            host = hostSplit[1];
                    }
                    // SortedList keys must be unique, so repeated hosts are added only once; only
                    // the full-URL branch also skips null or empty values.
                    if (!listServices.ContainsKey(host))
                        listServices.Add(host, host);
                }
                else
                    if (!string.IsNullOrEmpty(serviceUrl) && !listServices.ContainsKey(serviceUrl))
                listServices.Add(serviceUrl, serviceUrl);
            }
            return new Tuple<SortedList<string, string>, List<string>>(listServices, serviceUrls);
        }

        /// <summary>
        /// Host name replacements are checked first and a failure returns false before data sources
        /// are checked, so at most one error notification is shown per call.
        /// </summary>
        public bool ValidateMapServicesDataSources(ConfigurationProfile selectedConfigurationProfileStaging, ObservableCollection<MapServiceParameter> mapserviceParameters, ObservableCollection<DatasourceParameter> datasourceParameters, List<string> serviceUrls)
        {
            // validate
            var temp1 = ValidateReplaceHostNames(mapserviceParameters.ToList(), serviceUrls);
            if (!temp1) return false;

            var temp2 = ValidateReplaceDataSources(datasourceParameters.ToList());
            if (!temp2) return false;

            return true;
        }

        /// <summary>
        ///     exports the map services of staging into production, replacing host names and data sources
        /// </summary>
        /// <param name="selectedConfigurationProfileStaging">the staging connection profile</param>
        /// <param name="selectedConfigurationProfileProduction">the production connection profile</param>
        /// <param name="mapserviceParameters">list of replace names</param>
        /// <param name="datasourceParameters">list of datasources parameters</param>
        /// <param name="serviceUrls">list of staging services urls</param>
        /// <param name="statusChanged">delagte for status changed</param>
        /// <param name="makeDump">dump mapservice before import</param>
        /// <returns></returns>
        public bool SetMapServicesDataSources(ConfigurationProfile selectedConfigurationProfileStaging, ConfigurationProfile selectedConfigurationProfileProduction, 
                                    ObservableCollection<MapServiceParameter> mapserviceParameters, ObservableCollection<DatasourceParameter> datasourceParameters,
                                        List<string> serviceUrls, Action<string> statusChanged, bool makeDump = true)
        {
            // A validation failure returns false; the validators have already shown their own
            // error notification.
            if (!ValidateMapServicesDataSources(selectedConfigurationProfileStaging, mapserviceParameters, datasourceParameters, serviceUrls))
                return false;

            // Both connections are created before the try block so the catch block can roll back
            // production.
            var userMgmtProduction = new UserManagementConnection();
            var userMgmtStaging = new UserManagementConnection();
            try
            {
                statusChanged(string.Format(GlobalisationHelper.LocaliseString(Resource.ACTION), selectedConfigurationProfileStaging.Name, selectedConfigurationProfileProduction.Name));
                // connect production for import later and switch back
                UnityContainer.BuildUp(userMgmtProduction);
                // Production is logged in first and stays open while staging logs in; the export
                // writes through production's Connection, so both must be live at the same time.
                userMgmtProduction.Login(selectedConfigurationProfileProduction);

                if (userMgmtProduction.GeoUserManagement == null)
                {
                    throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBNOTAVAILABLE));
                }
                
                // connect staging to do export
                UnityContainer.BuildUp(userMgmtStaging);
                userMgmtStaging.Login(selectedConfigurationProfileStaging);

                if (userMgmtStaging.GeoUserManagement == null)
                {
                    throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.UMDBNOTAVAILABLE));
                }
                // With makeDump, production is written to a file through ExportToFile before
                // anything changes; a null file name stops the run with an error notification and
                // false, before any replacement or export.
                if (makeDump)
                {
                    statusChanged(GlobalisationHelper.LocaliseString(Resource.EXPORTDUMPSERVICES));
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Info, Resource.EXPORTDUMPSERVICES);

                    var dumpedMapServiceFilename = UserManagementImportExportService.ExportToFile(null, null, userMgmtProduction);
                    if (dumpedMapServiceFilename == null)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, String.Format(Resource.ERRORWHILEEXPORT, GlobalisationHelper.LocaliseString(Resource.ERRORORMCNFRETRMAPSER)), false);
                        return false;
                    }
                }
                // Replacement rules from host names, then from data sources, go into one
                // GeoExportReplacements; their boolean results are ignored, so an empty list
                // simply adds no rules.
                var exportReplacements = new GeoExportReplacements();
                SetReplaceMapService(mapserviceParameters.ToList(), exportReplacements);
                ReplaceDataSources(datasourceParameters.ToList(), exportReplacements);
                // Export copies staging content into the production connection applying the
                // replacements and reports progress through ExportUsermanagement_GeoProcessing to
                // statusChanged; only the production connection is committed.
                userMgmtStaging.GeoUserManagement.Export(userMgmtProduction.Connection, exportReplacements, (arg) => UserManagementImportExport.ExportUsermanagement_GeoProcessing(arg, statusChanged));
                userMgmtProduction.Commit(true);
                userMgmtProduction.Logout();
                userMgmtStaging.Logout();
                NotificationService.ShowNotificationByMessageKey(NotificationType.Success, Resource.IDS_MSG_MAPSERVICESIMPORTED);
                statusChanged(GlobalisationHelper.LocaliseString(Resource.IDS_MSG_MAPSERVICESIMPORTED));
                return true;
            }
            catch (GeoException gpe)
            {
                // Rollback errors are ignored so the original GeoException is the one that
                // surfaces. Error number 9901 becomes an UmDbException with the trimmed message,
                // other GeoExceptions are thrown on, and exceptions of other types are not caught
                // here, so no rollback happens for them.
                try
                {
                    userMgmtProduction.Rollback();
                }
                catch (Exception)
                {

                }
                if (gpe.Number == 9901)
                {
                    throw new UmDbException(TrimMessage(gpe?.Message) ?? "");
                }
                else
                    throw gpe;
                //showmessage not necesssary since the exceptions are shown in the main exception handler
            }
        }

        /// <summary>
        /// Strip not necessary prefix from error messages
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static string TrimMessage(string message)
        {
            // Null yields an empty string. Only a ": " found at index 4 or 5 counts as a removable
            // prefix; at any other position, or when it is missing, the message is returned
            // unchanged.
            if (message == null) return "";
            var idx = message.IndexOf(": ");
            if (idx > 3 && idx < 6)
                message = message.Substring(idx + 3);
            return message;
        }

        /// <summary>
        /// Replaces Map-Services uris
        /// </summary>
        /// <param name="hostNames"></param>
        /// <param name="exportReplacements"></param>
        /// <returns></returns>
        internal static bool SetReplaceMapService(List<MapServiceParameter> hostNames, GeoExportReplacements exportReplacements)
        {
            // A null or empty list returns false without adding anything. Each host pair expands
            // into three URL forms through GetMapServices, and a rule is added only where the
            // staging and production text differ, so a pair with the same host on both sides adds
            // nothing.
            if (hostNames == null || hostNames.Count == 0)
                return false;

            // HOSTNAMES
            foreach (var hostName in hostNames)
            {
                var addReplacements = GetMapServices(hostName.ServerStaging, hostName.ServerProduction);
                foreach (var addReplacement in addReplacements)
                {
                    if (!String.Equals(addReplacement.ServerStaging, addReplacement.ServerProduction))
                    {
                        exportReplacements.Add(addReplacement.ServerStaging, addReplacement.ServerProduction, GeoExportReplacementItem.GeoExportReplacementType.UM_SERVICE_NAME, true);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the staging and production urls of a map service host
        /// </summary>
        /// <param name="hostNameStaging"></param>
        /// <param name="hostNameProduction"></param>
        /// <returns></returns>
        private static List<MapServiceParameter> GetMapServices(string hostNameStaging, string hostNameProduction)
        {
            return new List<MapServiceParameter>()
            {
                new MapServiceParameter() { ServerStaging = $"//{hostNameStaging}/", ServerProduction = $"//{hostNameProduction}/" },
                new MapServiceParameter() { ServerStaging = $"WFS:http://{hostNameStaging}", ServerProduction = $"WFS:http://{hostNameProduction}" },
                new MapServiceParameter() { ServerStaging = $"http://{hostNameStaging}", ServerProduction = $"http://{hostNameProduction}" },
            };
        }

        /// <summary>
        /// An entry is a duplicate when another entry has the same production name ignoring case,
        /// and two null names count as equal. Distinct then works on the original spelling, so
        /// "Prod" and "prod" are both listed. On any duplicate an error notification lists them and
        /// false is returned.
        /// </summary>
        public bool ValidateReplaceDataSources(List<DatasourceParameter> hostNames)
        {
            // validate duplicates
            var duplicatesProduction = hostNames.Where(x => hostNames.Count(y => String.Equals(y.NameProduction?.ToLower(), x.NameProduction?.ToLower())) > 1).Select(x => x.NameProduction).Distinct().ToList();
            if (!duplicatesProduction.IsEmpty())
            {
                var duplicatesListProduction = string.Concat(Resource.PRODUCTIONWERE, String.Join(", ", duplicatesProduction), Resource.DOTINSTRING);
                NotificationService.ShowNotificationByMessage(NotificationType.Error, String.Format(GlobalisationHelper.LocaliseString(Resource.ERRORDATASOURCESNOTUNIQUE), duplicatesListProduction), false);
                // failed
                return false;
            }


            return true;
        }

        public bool ValidateReplaceHostNames(List<MapServiceParameter> hostNames, List<string> servicesStaging)
        {
            // validate
            var urlFind = new Dictionary<string, List<string>>();
            // Every staging URL is rewritten with every pattern of every host pair, lowercased,
            // and mapped to the set of original URLs that produce it. A pattern that does not
            // match leaves the URL as it is, so the lowercased URL itself also becomes a key.
            foreach (var service in servicesStaging)
            {
                foreach (var hostName in hostNames)
                {
                    var addReplacements = GetMapServices(hostName.ServerStaging, hostName.ServerProduction);
                    foreach (var addReplacement in addReplacements)
                    {
                        var urlRep = (service.Replace(addReplacement.ServerStaging, addReplacement.ServerProduction))?.ToLower();
                        if (!urlFind.ContainsKey(urlRep))
                            urlFind[urlRep] = new List<string>();
                        if (!urlFind[urlRep].Any(x => String.Equals(service, x)))
                        {
                            urlFind[urlRep].Add(service);
                        }
                    }
                }

            }

            // check if two or more services have the same production name
            List<string> duplicates = urlFind.Keys.Where(x => urlFind[x].Count > 1).ToList();
            // A key reached from more than one staging URL means two services would end with one
            // production URL. Example: with pairs a to c and b to c, services with the same path
            // on hosts a and b both become the c form; a service already on c also collides with
            // one moved from a to c, and URLs differing only in case collide because keys are
            // lowercased.
            if (duplicates.Count > 0)
            {
                var duplicateList = String.Join(", ", duplicates.Select(x => Resource.STAGINGWERE + String.Join(", ", urlFind[x]) + Resource.STAGINGTOPRODUCTION + x + Resource.DOTINSTRING)) ?? "";
                NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString(Resource.ERRORMAPSERVICESNOTUNIQUE), duplicateList), false);
                // failed
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Replaces data sources in a user management instance
        /// </summary>
        /// <param name="dataSources">Data sources for replacement</param>
        /// <param name="exportReplacements">GeoExportRepacements object instance</param>
        /// <returns></returns>
        public static bool ReplaceDataSources(List<DatasourceParameter> dataSources, GeoExportReplacements exportReplacements)
        {
            // A null or empty list returns false. Each of the five fields adds a rule of its own
            // type only when staging and production differ under ordinal, case-sensitive
            // comparison, so a change of case alone also produces a rule; the last argument is
            // false here, unlike for the host name rules.
            if(dataSources == null || dataSources.Count == 0)
                return false;

            // HOSTNAME
            foreach (var dataSource in dataSources)
            {
                if (!(string.Equals(dataSource.ServerStaging, dataSource.ServerProduction)))
                {
                    exportReplacements.Add(dataSource.ServerStaging, dataSource.ServerProduction, GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_SERVER, false);
                }
                if (!(string.Equals(dataSource.InstanceStaging, dataSource.InstanceProduction)))
                {
                    exportReplacements.Add(dataSource.InstanceStaging, dataSource.InstanceProduction, GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_INSTANCE, false);
                }
                if (!(string.Equals(dataSource.DatabaseStaging, dataSource.DatabaseProduction)))
                {
                    exportReplacements.Add(dataSource.DatabaseStaging, dataSource.DatabaseProduction, GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_DATABASENAME, false);
                }
                if (!(string.Equals(dataSource.UserStaging, dataSource.UserProduction)))
                {
                    exportReplacements.Add(dataSource.UserStaging, dataSource.UserProduction, GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_USERNAME, false);
                }
                if (!(string.Equals(dataSource.NameStaging, dataSource.NameProduction)))
                {
                    exportReplacements.Add(dataSource.NameStaging, dataSource.NameProduction, GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_NAME, false);
                }
            }

            return true;
        }

        /// <summary>
        ///     Copies all user relationships (users, groups) from one connection profile to another
        /// </summary>
        /// <param name="configurationProfileSource">Source connection profile</param>
        /// <param name="configurationProfileTarget">Target connection profile</param>
        /// <param name="isSynchronisedPassword"></param>
        /// <param name="isSynchronisedPasswordExpiration"></param>
        /// <param name="isSynchronisedLastname"></param>
        /// <param name="isSynchronisedFirstname"></param>
        /// <param name="isSynchronisedEmail"></param>
        /// <param name="isSynchronisedFax"></param>
        /// <param name="isSynchronisedPhone"></param>
        /// <param name="isSynchronisedCellphone"></param>
        /// <param name="statusChanged">delegate to add status changed</param>
        /// <returns></returns>
        public bool SynchroniseUsers(ConfigurationProfile configurationProfileSource, ConfigurationProfile configurationProfileTarget,
                                        bool isSynchronisedPassword, bool isSynchronisedPasswordExpiration, bool isSynchronisedLastname, bool isSynchronisedFirstname,
                                            bool isSynchronisedEmail, bool isSynchronisedFax, bool isSynchronisedPhone, bool isSynchronisedCellphone, 
                                                Action<string> statusChanged, bool makeDump)
        {
            // Holds the most recently created connection, so each catch block rolls back the one
            // in use when the error happened: the source while users are read, the target once it
            // has been created.
            UserManagementConnection temporaryUserManagementConnection = null;

            try
            {
                statusChanged(string.Format(GlobalisationHelper.LocaliseString(Resource.ACTION3), configurationProfileSource.Name, configurationProfileTarget.Name));

                log.Info(Resource.SYNC);
                //loading all users
                var userManagementConnectionProductionUsersImport = new UserManagementConnection();
                UnityContainer.BuildUp(userManagementConnectionProductionUsersImport);
                temporaryUserManagementConnection = userManagementConnectionProductionUsersImport;
                // A failed login to the source reports and notifies the error, rolls back the
                // source connection and returns false.
                if (!userManagementConnectionProductionUsersImport.Login(configurationProfileSource))
                {
                    var msg = configurationProfileSource.Name + Resource.SYNCFAILED2 + configurationProfileTarget.Name + Resource.SYNCFAILEDSEPARATOR + GlobalisationHelper.LocaliseString(Resource.UMDBCONNECTIONPROFILENOTEXISTING) + Resource.SYNCFAILED;
                    statusChanged(msg);
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false);
                    userManagementConnectionProductionUsersImport.Rollback();
                    return false;
                }
                // All source users are read into memory before the target is touched; a source
                // with no users throws and ends the run through the UmDbException handler.
                var sourceUsers = GetProductionUsersImport(userManagementConnectionProductionUsersImport);
                statusChanged(GlobalisationHelper.LocaliseString(Resource.USERGATHERED));

                // connect to target
                var userManagementConnectionStagingUsersExport = new UserManagementConnection();
                UnityContainer.BuildUp(userManagementConnectionStagingUsersExport);
                temporaryUserManagementConnection = userManagementConnectionStagingUsersExport;
                // A failed login to the target logs out the source and returns false; nothing has
                // been written at this point.
                if (!userManagementConnectionStagingUsersExport.Login(configurationProfileTarget))
                {
                    var msg = configurationProfileSource.Name + Resource.SYNCFAILED2 + configurationProfileTarget.Name + Resource.SYNCFAILEDSEPARATOR + GlobalisationHelper.LocaliseString(Resource.UMDBCONNECTIONPROFILENOTEXISTING) + Resource.SYNCFAILEDTARGET;
                    statusChanged(msg);
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false);
                    userManagementConnectionProductionUsersImport.Logout();
                    return false;
                }

                // create dump from target
                if (makeDump)
                {
                    string dumpedMapServiceFilename = UserManagementImportExportService.ExportToFile(null, statusChanged, userManagementConnectionStagingUsersExport);
                    if (dumpedMapServiceFilename == null)
                    {
                        var msg = configurationProfileSource.Name + Resource.SYNCFAILED2 + configurationProfileTarget.Name + Resource.SYNCFAILEDSEPARATOR + GlobalisationHelper.LocaliseString(Resource.UMDBCONNECTIONPROFILENOTEXISTING) + Resource.SYNCFAILEDCOMPLETE;
                        statusChanged(msg);
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false);
                        return false;
                    }
                    else
                        statusChanged(String.Format(GlobalisationHelper.LocaliseString(Resource.EXPORTUSERPROF), dumpedMapServiceFilename));
                }

                // SynchronizeUsersIntern returns true or throws, so commit and both logouts run
                // whenever it returns, and the success message below is sent on every normal
                // return.
                if (SynchronizeUsersIntern(userManagementConnectionStagingUsersExport, sourceUsers,
                    isSynchronisedPassword, isSynchronisedPasswordExpiration,
                    isSynchronisedLastname, isSynchronisedFirstname, isSynchronisedEmail, isSynchronisedFax, isSynchronisedPhone, isSynchronisedCellphone,
                    statusChanged))
                {
                    userManagementConnectionStagingUsersExport.Commit(true);
                    userManagementConnectionStagingUsersExport.Logout();
                    userManagementConnectionProductionUsersImport.Logout();
                }
                statusChanged(GlobalisationHelper.LocaliseString(Resource.SYNCNOFAILED2));
                return true;
            }
            catch (GeoException gpe)
            {
                // Error numbers 4005, 6005 and 7501 each map to their own localised message shown
                // as a warning; any other number is shown as an error with the raw message. Every
                // handler ends with a rollback of the connection in use, and the method then
                // returns false.
                if (gpe.Number == 4005)
                {
                    var msg = GlobalisationHelper.LocaliseString(Resource.UMDBAPIGEOERROR4005);
                    statusChanged(msg);
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, msg, false);
                }
                else if (gpe.Number == 6005)
                {
                    var msg = GlobalisationHelper.LocaliseString(Resource.UMDBAPIGEOERROR6005);
                    statusChanged(msg);
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, msg, false);
                }
                else if (gpe.Number == 7501)
                {
                    var msg = GlobalisationHelper.LocaliseString(Resource.UMDBAPIGEOERROR7501);
                    statusChanged(msg);
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, msg, false);
                }
                else
                {
                    var msg = Resource.UMDBAPIERROR + gpe.Message;
                    statusChanged(msg);
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false);
                }
                if (temporaryUserManagementConnection != null)
                    temporaryUserManagementConnection.Rollback();
            }
            catch (UmDbException umDbex)
            {
                var msg = umDbex.Message ?? "";
                statusChanged(msg);
                NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false);
                if (temporaryUserManagementConnection != null)
                    temporaryUserManagementConnection.Rollback();
            }
            catch (Exception ex)
            {
                var msg = Resource.ERRGEOCOPY + ex.Message;
                statusChanged(msg);
                NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false);
                if (temporaryUserManagementConnection != null)
                    temporaryUserManagementConnection.Rollback();
            }
            return false;
        }

        /// <summary>
        /// Requires a connection whose GeoUserManagement is set. Both search arguments are null
        /// here, and an empty result is an error, not an empty array. Every user is copied with all
        /// its fields, including encrypted password, salt and both password timestamp values, so
        /// passwords move in encrypted form together with their salt.
        /// </summary>
        private UmdbUserData[] GetProductionUsersImport(UserManagementConnection userManagementProduction)
        {
            var userList = new List<UmdbUserData>();
            if (userManagementProduction.GeoUserManagement == null)
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.STUSERMANAGER));
            }
            var geoProductionUsers = userManagementProduction.GeoUserManagement.FindUsers(null, null);
            if (geoProductionUsers.Length == 0)
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(Resource.NOPRODUSERFOUND));
            }

            foreach (var geoUser in geoProductionUsers)
            {
                var umdbUser = new UmdbUserData();
                umdbUser.Login = geoUser.Login;
                umdbUser.FirstName = geoUser.Firstname;
                umdbUser.LastName = geoUser.Lastname;
                umdbUser.Phone = geoUser.Phone;
                umdbUser.PwdEncrypted = geoUser.EncryptedPassword;
                umdbUser.PwdSalt = geoUser.PasswordSalt;
                umdbUser.Email = geoUser.Email;
                umdbUser.Fax = geoUser.Fax;
                umdbUser.Info = geoUser.Name;
                umdbUser.Mobilephone = geoUser.Cellphone;
                umdbUser.PwdTimestampDate = geoUser.PwdTimestampDate;
                umdbUser.PwdTimestamp = geoUser.PwdTimestamp;
                userList.Add(umdbUser);
            }

            return userList.ToArray();
        }
    }
}
