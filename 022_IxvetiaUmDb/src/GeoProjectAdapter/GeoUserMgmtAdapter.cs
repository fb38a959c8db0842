using System;
using System.Linq;
using System.Resources;
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    /// <summary>
    /// Userversion of GeoUserMgmt
    /// </summary>
    public class GeoUserMgmtAdapter : IGeoUserMgmt
    {
        #region Members

        /// <summary>
        /// Every member forwards to this instance; nothing here checks it for null, so a null
        /// passed to the constructor only fails on first use.
        /// </summary>
        private GeoUserMgmt _GeoUserMgmt;

        #endregion //Members


        #region .ctor

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="userManagement">Instance of <see cref="GeoUserMgmt"/></param>
        public GeoUserMgmtAdapter(GeoUserMgmt userManagement)
        {
            // The adapter does not copy or own a separate session; Dispose below disposes this
            // same instance, so the caller must not dispose it again or keep using it afterwards.
            _GeoUserMgmt = userManagement;
        }

        #endregion

        #region Interface IGeoUserMgmt

        /// <summary>
        /// Shows whether user management has data changed
        /// </summary>
        public bool DataChanged { get { return _GeoUserMgmt.DataChanged; } }

        /// <summary>
        /// Call instance to free memory and close session
        /// </summary>
        public void Dispose()
        {
            // After this call the wrapped instance is disposed, and any adapter returned earlier
            // from this class still points into it.
            _GeoUserMgmt.Dispose();
        }

        /// <summary>
        /// Resets all data changes not saved since last save operation
        /// </summary>
        public void Reset()
        {
            // Adapters handed out earlier keep wrapping the same underlying objects, so they
            // reflect whatever state the reset leaves behind.
            _GeoUserMgmt.Reset();
        }

        /// <summary>
        /// Saves all changed data in the user management
        /// </summary>
        public void Save()
        {
            // Objects created through the Create methods of this class are passed straight
            // through, so they are persisted only by this call.
            _GeoUserMgmt.Save();
        }

        /// <summary>
        /// Returns all users that contain <paramref name="pName"/> and <paramref name="pLogin"/> as part of the name and login name
        /// </summary>
        /// <param name="pName">Name of user</param>
        /// <param name="pLogin">Login name of user</param>
        /// <returns>All users which match the given criteria</returns>
        public IGeoUser[] FindUsers(string pName, string pLogin)
        {
            // Each result is wrapped in a new adapter on every call, so two calls return distinct
            // adapter instances even for the same user.
            var users = _GeoUserMgmt.FindUsers(pName, pLogin).Select(u => new GeoUserAdapter(u)).ToArray();
            return users;
        }

        /// <summary>
        /// Returns all users
        /// </summary>
        /// <returns>All users</returns>
        public IGeoUser[] FindUsers()
        {
            // Empty strings are passed for name and login to list all users, relying on the same
            // part-of-name matching as the filtered overload.
            var users = _GeoUserMgmt.FindUsers("", "").Select(u => new GeoUserAdapter(u)).ToArray();
            return users;
        }

        /// <summary>
        /// Creates a user with the given name and login.
        /// </summary>
        /// <param name="pName">Name of the user</param>
        /// <param name="pLogin">Login name of the user</param>
        /// <param name="pPassword">Password of the user</param>
        /// <returns>Instance of type <see cref="IGeoUser"/></returns>
        public IGeoUser CreateUser(string pName, string pLogin, string pPassword)
        {
            var user = _GeoUserMgmt.CreateUser(pName, pLogin, pPassword);
            return new GeoUserAdapter(user);
        }

        /// <summary>
        /// Returns all applications that contain <paramref name="pName"/> as part of the name
        /// </summary>
        /// <param name="pName">Name of application</param>
        /// <returns>All applications which match the given criteria</returns>
        public IGeoApplication[] FindApplications(string pName)
        {
            // The wrapper type here is GeoApplicationFacade, and the other application methods in
            // this class use the same type.
            var applications = _GeoUserMgmt.FindApplications(pName).Select(a => new GeoApplicationFacade(a)).ToArray();
            return applications;
        }

        /// <summary>
        /// Returns all applications
        /// </summary>
        /// <returns>All applications</returns>
        public IGeoApplication[] FindApplications()
        {
            // An empty name is passed as the filter to list all applications.
            var applications = _GeoUserMgmt.FindApplications("").Select(a => new GeoApplicationFacade(a)).ToArray();
            return applications;
        }

        /// <summary>
        /// Creates a application with the given name.
        /// </summary>
        /// <param name="pName">Name of the application</param>
        /// <returns>Instance of type <see cref="IGeoApplication"/></returns>
        public IGeoApplication CreateApplication(string pName)
        {
            var application = _GeoUserMgmt.CreateApplication(pName);
            return new GeoApplicationFacade(application);
        }

        /// <summary>
        /// Returns all application roles that contain <paramref name="pName"/> as part of the name
        /// </summary>
        /// <param name="pName">Name of application role</param>
        /// <returns>All application roles which match the given criteria</returns>
        public IGeoApplicationRole[] FindApplicationRoles(string pName)
        {
            var roles = _GeoUserMgmt.FindApplicationRoles(pName).Select(r => new GeoApplicationRoleAdapter(r)).ToArray();
            return roles;
        }

        /// <summary>
        /// Returns all application profiles that contain <paramref name="pName"/> as part of the name
        /// </summary>
        /// <param name="pName">Name of profile</param>
        /// <returns>All profiles which match the given criteria</returns>
        public IGeoApplicationProfile[] FindApplicationProfiles(string pName)
        {
            var profiles = _GeoUserMgmt.FindApplicationProfiles(pName).Select(p => new GeoApplicationProfileAdapter(p)).ToArray();
            return profiles;
        }

        /// <summary>
        /// Returns all application profiles
        /// </summary>
        /// <returns>All profiles</returns>
        public IGeoApplicationProfile[] FindApplicationProfiles()
        {
            // An empty name is passed as the filter to list all profiles.
            var profiles = _GeoUserMgmt.FindApplicationProfiles("").Select(p => new GeoApplicationProfileAdapter(p)).ToArray();
            return profiles;
        }

        /// <summary>
        /// Returns all configuration setting that matches category <paramref name="category"/> and <paramref name="configurationKey"/> as part of the name
        /// </summary>
        /// <param name="category">Category of configuration</param>
        /// <param name="configurationKey">Key of configuration</param>
        /// <returns>All configurations which match the given criteria</returns>
        public IGeoConfigurationItem[] FindConfigurationItems(string category, string configurationKey)
        {
            // The library method is called under its own spelling, FindConfigurationiItems, which
            // this line has to match exactly.
            var configs = _GeoUserMgmt.FindConfigurationiItems(category, configurationKey).Select(p => new GeoConfigurationItemAdapter(p)).ToArray();
            return configs;
        }

        /// <summary>
        /// Creates a configuration item with the given category and key name.
        /// </summary>
        /// <param name="category">Category of the configuration item to create</param>
        /// <param name="key">Key of the configuration item to create</param>
        /// <param name="value">Value of the configuration item to create</param>
        /// <returns>Instance of type <see cref="IGeoConfigurationItem"/></returns>
        public IGeoConfigurationItem CreateConfigurationItem(string category, string key, string value)
        {
            var config = _GeoUserMgmt.CreateConfigurationItem(category, key, value);
            return new GeoConfigurationItemAdapter(config);
        }

        /// <summary>
        /// Creates a application profile with the given name and description.
        /// </summary>
        /// <param name="pName">Name of the application profile</param>
        /// <param name="pDescription">Description of the application profile</param>
        /// <returns>Instance of type <see cref="IGeoApplicationProfile"/></returns>
        public IGeoApplicationProfile CreateApplicationProfile(string pName, string pDescription)
        {
            var profile = _GeoUserMgmt.CreateApplicationProfile(pName, pDescription);
            return new GeoApplicationProfileAdapter(profile);
        }

        /// <summary>
        /// Creates a application with the given name and description.
        /// </summary>
        /// <param name="pName">Name of the application</param>
        /// <param name="pDescription">Description of the application</param>
        /// <returns>Instance of type <see cref="IGeoApplication"/></returns>
        public IGeoApplication CreateApplication(string pName, string pDescription)
        {
            var application = _GeoUserMgmt.CreateApplication(pName, pDescription);
            return new GeoApplicationFacade(application);
        }

        /// <summary>
        /// Creates a extent filter with the given name inside user management filters scope
        /// </summary>
        /// <param name="pName">Name of the extent filter</param>
        /// <returns>Instance of type <see cref="IGeoExtentFilter"/></returns>
        public IGeoExtentFilter CreateFilterExtent(string pName)
        {
            // The library returns a general filter for the Extent type, which is cast to
            // GeoExtentFilter; an unexpected type here would throw InvalidCastException.
            var filter = _GeoUserMgmt.CreateFilter(pName, GeoFilterType.ExtentFilter);
            return new GeoFilterExtentAdapter((GeoExtentFilter)filter);
        }

        /// <summary>
        /// Gets all filters in user management that match <paramref name="idFilter"/>
        /// </summary>
        /// <returns>Collection of <see cref="IGeoFilter"/></returns>
        public IGeoFilter[] FindFilters(string idFilter)
        {
            var filters = _GeoUserMgmt.FindFilters(idFilter).Select(f => new GeoFilterAdapter(f)).ToArray();
            return filters;
        }

        /// <summary>
        /// Gets all filters in user management
        /// </summary>
        /// <returns>Collection of <see cref="IGeoFilter"/></returns>
        public IGeoFilter[] FindFilters()
        {
            // An empty id is passed as the filter to list all filters.
            var filters = _GeoUserMgmt.FindFilters("").Select(f => new GeoFilterAdapter(f)).ToArray();
            return filters;
        }

        /// <summary>
        /// Gets all extent filters in user management
        /// </summary>
        /// <returns>Colection of <see cref="IGeoExtentFilter"/></returns>
        public IGeoExtentFilter[] FindExtentFilters(string idFilter)
        {
            // OfType drops every matching filter that is not a GeoExtentFilter, so non-extent
            // filters with a matching id are silently left out.
            var filters = _GeoUserMgmt.FindFilters(idFilter).OfType<GeoExtentFilter>().Select(f => new GeoFilterExtentAdapter(f)).ToArray();
            return filters;
        }

        /// <summary>
        /// Returns all projects that contain <paramref name="pName"/> and <paramref name="pDescription"/> as part of the project name and description
        /// </summary>
        /// <param name="pName">Name of project</param>
        /// <param name="pDescription">Description of project</param>
        /// <returns>All projects which match the given criteria</returns> 
        public IGeoProject[] FindProjects(string pName, string pDescription)
        {
            var projects = _GeoUserMgmt.FindProjects(pName, pDescription).Select(m => new GeoProjectAdapter(m)).ToArray();
            return projects;
        }

        /// <summary>
        /// Finds all projects available
        /// </summary>
        /// <returns>All projects</returns>
        public IGeoProject[] FindProjects()
        {
            // Empty name and description are passed to list all projects.
            var projects = _GeoUserMgmt.FindProjects("", "").Select(m => new GeoProjectAdapter(m)).ToArray();
            return projects;
        }

        /// <summary>
        /// Creates a project with the given name and description.
        /// </summary>
        /// <param name="pName">Name of the project</param>
        /// <param name="pDescription">Description of the project</param>
        /// <param name="pConfigLocation">Configuration file location of the project</param>
        /// <returns>Instance of type <see cref="IGeoProject"/></returns>
        public IGeoProject CreateProject(string pName, string pDescription, string pConfigLocation)
        {
            var project = _GeoUserMgmt.CreateProject(pName, pDescription, pConfigLocation);
            return new GeoProjectAdapter(project);
        }

        /// <summary>
        /// Returns all map services of the group <paramref name="pGroup"/>
        /// </summary>
        /// <param name="pGroup">Group of map services</param>
        /// <param name="pWhereGeoLayerPermissionforGroupExists">Where a User-, Application- or GeoProjectPermission exists for the required role</param>
        /// <returns>All map services which match the given criteria</returns>
        public IGeoMap[] FindMaps(IGeoGroup pGroup, bool pWhereGeoLayerPermissionforGroupExists)
        {
            // The library receives the unwrapped group object, so pGroup must not be null and must
            // come from this adapter layer.
            var maps = _GeoUserMgmt.FindMaps(pGroup.InnerObject, pWhereGeoLayerPermissionforGroupExists).Select(m => new GeoMapAdapter(m)).ToArray();
            return maps;
        }

        /// <summary>
        /// Finds all map services available
        /// </summary>
        /// <returns>All map services</returns>
        public IGeoMap[] FindMaps()
        {
            // This calls the string overload with empty group and description to list every map,
            // not the group-object overload.
            var maps = _GeoUserMgmt.FindMaps("", "").Select(m => new GeoMapAdapter(m)).ToArray();
            return maps;
        }

        /// <summary>
        /// Returns all map services that contain <paramref name="pGroup"/> and <paramref name="pDescription"/> as part of the map service name 
        /// </summary>
        /// <param name="pGroup">Group of map services</param>
        /// <param name="pDescription">Description of map services</param>
        /// <returns>All map services which match the given criteria</returns>
        public IGeoMap[] FindMaps(string pGroup, string pDescription)
        {
            var maps = _GeoUserMgmt.FindMaps(pGroup, pDescription).Select(m => new GeoMapAdapter(m)).ToArray();
            return maps;
        }

        /// <summary>
        /// Creates a map service with the given name and description.
        /// </summary>
        /// <param name="pName">Name of the map service</param>
        /// <param name="pDescription">Description of the map service</param>
        /// <returns>Instance of type <see cref="IGeoMap"/></returns>
        public IGeoMap CreateMap(string pName, string pDescription)
        {
            var map = _GeoUserMgmt.CreateMap(pName, pDescription);
            return new GeoMapAdapter(map);
        }

        /// <summary>
        /// Creates a JDBC data source with the given name and connection settings.
        /// </summary>
        /// <param name="pName">Name of the data source</param>
        /// <param name="pURL">URL of the data source</param>
        /// <param name="pUsername">Username to access the database</param>
        /// <param name="pPassword">Password to access the database</param>
        /// <returns>Instance of type <see cref="IGeoDataSourceJDBC"/></returns>
        public IGeoDataSourceJDBC CreateDataSourceJDBC(string pName, string pURL, string pUsername, string pPassword)
        {
            var dataSource = _GeoUserMgmt.CreateDataSourceJDBC(pName, pURL, pUsername, pPassword);
            return new GeoDataSourceJDBCAdapter(dataSource);
        }

        /// <summary>
        /// Returns all data sources that contain <paramref name="pName"/> as part of the data source name 
        /// </summary>
        /// <param name="pName">Name of data source</param>
        /// <returns>All data sources which match the given criteria</returns>
        public IGeoDataSource[] FindDataSources(string pName)
        {
            var datasources = _GeoUserMgmt.FindDataSources(pName).Select(p => new GeoDataSourceAdapter(p)).ToArray();
            return datasources;
        }

        /// <summary>
        /// Returns all data sources
        /// </summary>
        /// <returns>All data sources</returns>
        public IGeoDataSource[] FindDataSources()
        {
            // An empty name is passed as the filter to list all data sources.
            var datasources = _GeoUserMgmt.FindDataSources("").Select(p => new GeoDataSourceAdapter(p)).ToArray();
            return datasources;
        }

     

        /// <summary>
        /// Creates a print profile with the given name and description.
        /// </summary>
        /// <param name="pName">Name of the print profile</param>
        /// <param name="pDescription">Description of the print profile</param>
        public void CreatePrintProfile(string pName, string pDescription)
        {
            // The created profile is not returned; callers who need it must look it up with
            // FindPrintProfiles.
            _GeoUserMgmt.CreatePrintProfile(pName, pDescription);
        }

        /// <summary>
        /// Returns all print profiles that contain <paramref name="pName"/> and <paramref name="pDescription"/> as part of the print profile name 
        /// </summary>
        /// <param name="pName">Name of the print profile</param>
        /// <param name="pDescription">Description of the print profile</param>
        /// <returns>All print profiles which match the given criteria</returns>
        public IGeoPrintProfile[] FindPrintProfiles(string pName, string pDescription)
        {
            // Results are wrapped in GeoPrintProfilAdapter, the class spelt without the final e.
            var printprofiles = _GeoUserMgmt.FindPrintProfiles(pName, pDescription).Select(p => new GeoPrintProfilAdapter(p)).ToArray();
            return printprofiles;
        }

        /// <summary>
        /// Returns all print profiles
        /// </summary>
        /// <returns>All print profiles</returns>
        public IGeoPrintProfile[] FindPrintProfiles()
        {
            // Empty name and description are passed to list all print profiles.
            var printprofiles = _GeoUserMgmt.FindPrintProfiles("", "").Select(p => new GeoPrintProfilAdapter(p)).ToArray();
            return printprofiles;
        }

        /// <summary>
        /// Returns all tables that contain <paramref name="pName"/> as part of the table name 
        /// </summary>
        /// <param name="pName">Name of table</param>
        /// <param name="pWhereGeoPermissionforGroupExists">Where a um_permission for the group exists for the required role</param>
        /// <returns>All tables which match the given criteria</returns>
        public IGeoTable[] FindTables(string pName, string pWhereGeoPermissionforGroupExists)
        {
            var tables = _GeoUserMgmt.FindTables(pName, pWhereGeoPermissionforGroupExists).Select(t => new GeoTableAdapter(t)).ToArray();
            return tables;
        }

        /// <summary>
        /// Finds all tables available
        /// </summary>
        /// <returns>All tables</returns>
        public IGeoTable[] FindTables()
        {
            // Both arguments are empty strings, so no name filter and an empty group-permission
            // filter are applied.
            var tables = _GeoUserMgmt.FindTables("", "").Select(t => new GeoTableAdapter(t)).ToArray();
            return tables;
        }

        /// <summary>
        /// Finds all templates available
        /// </summary>
        /// <returns>All templates</returns>
        public IGeoTemplate[] FindTemplates()
        {
            // An empty string is passed as the filter to list all templates.
            var tables = _GeoUserMgmt.FindTemplates("").Select(t => new GeoTemplateAdapter(t)).ToArray();
            return tables;
        }

        /// <summary>
        /// Creates a table with the given name and description.
        /// </summary>
        /// <param name="pName">Name of the table</param>
        /// <param name="pDescription">Description of the table</param>
        /// <param name="pDataSource">Data source where to store the table</param>
        /// <returns>Instance of type <see cref="IGeoTable"/></returns>
        public IGeoTable CreateTable(string pName, string pDescription, IGeoDataSource pDataSource)
        {
            // The table is created in the unwrapped data source, so pDataSource must not be null.
            var table = _GeoUserMgmt.CreateTable(pName, pDescription, pDataSource.InnerObject);
            return new GeoTableAdapter(table);
        }

        /// <summary>
        /// Export action
        /// </summary>
        /// <param name="connection1">Source database</param>
        /// <param name="connection2">Target database</param>
        /// <param name="resultHandler">Action to be executed each time export function reports back progress</param>
        public void Export(IGeoOLEDB connection1, IGeoOLEDB connection2, Action<GeoUserMgmt.GeoProcessingArgs> resultHandler)
        {
            // The handler is kept in a local so the exact same delegate can be removed after the
            // export.
            GeoUserMgmt.GeoProcessingHandler handler = (sender, evt) => { resultHandler(evt); };

            // Subscribing before the export is what lets progress reports reach resultHandler
            // while it runs.
            _GeoUserMgmt.GeoProcessing += handler;

            // If Export throws, the unsubscribe below is skipped and the handler stays attached to
            // the shared instance, where later exports would invoke it too.
            _GeoUserMgmt.Export(connection1.InnerObject, connection2.InnerObject);

            // Removing the handler stops later operations on this instance from calling this
            // caller's resultHandler.
            _GeoUserMgmt.GeoProcessing -= handler;
        }

        /// <summary>
        /// Export action
        /// </summary>
        /// <param name="targetDb">Target database</param>
        /// <param name="connection2">Configuration replacement values</param>
        /// <param name="resultHandler">Action to be executed each time export function reports back progress</param>
        public void Export(IGeoOLEDB targetDb, GeoExportReplacements connection2, Action<GeoUserMgmt.GeoProcessingArgs> resultHandler)
        {
            // The handler is kept in a local so the exact same delegate can be removed after the
            // export.
            GeoUserMgmt.GeoProcessingHandler handler = (sender, evt) => { resultHandler(evt); };

            // Subscribing before the export is what lets progress reports reach resultHandler
            // while it runs.
            _GeoUserMgmt.GeoProcessing += handler;

            // If Export throws, the unsubscribe below is skipped and the handler stays attached to
            // the shared instance.
            _GeoUserMgmt.Export(targetDb.InnerObject, connection2);

            // Removing the handler stops later operations on this instance from calling this
            // caller's resultHandler.
            _GeoUserMgmt.GeoProcessing -= handler;
        }

        /// <summary>
        /// Creates a file geodatabase displayname with the location of the geodatabase.
        /// Creates also directory if it does not exist.
        /// </summary>
        /// <param name="datasource">Name of the datasource</param>
        /// <param name="location">Directory of the geodatabase</param>
        /// <returns>IGeoDataSource datasource</returns>
        public IGeoDataSource CreateDataSourceFGDB(string datasource, string location)
        {
            return new GeoDataSourceAdapter(_GeoUserMgmt.CreateDataSourceFGDB(datasource, location));
        }

        /// <summary>
        /// Creates a file personal geodatabase displayname with the location of the geodatabase.
        /// Creates also directory if it does not exist.
        /// </summary>
        /// <param name="datasource">Name of the datasource</param>
        /// <param name="location">Directory of the geodatabase</param>
        /// <param name="username">Username to access the database</param>
        /// <param name="password">Password to access the database</param>
        /// <param name="dataset">Dataset of the database</param>
        /// <returns>IGeoDataSource datasource</returns>
        public IGeoDataSource CreateDataSourcePGDB(string datasource, string location, string username, string password, string dataset)
        {
            return new GeoDataSourceAdapter(_GeoUserMgmt.CreateDataSourcePGDB(datasource, location, username, password, dataset));
        }

        /// <summary>
        /// Creates a SDE geodatabase displayname with the location of the geodatabase.
        /// </summary>
        /// <param name="datasource">Name of the datasource</param>
        /// <param name="server">The server the geodatabase is located</param>
        /// <param name="instance">The instance of the server</param>
        /// <param name="database">The database name of the geodatabase</param>
        /// <param name="username">The user account for authentication</param>
        /// <param name="password">The password settings for authentication</param>
        /// <param name="dataset">The dataset of the geodatabase</param>
        /// <returns>IGeoDataSource datasource</returns>
        public IGeoDataSource CreateDataSourceSDE(string datasource, string server, string instance, string database, string username, string password, string dataset)
        {
            return new GeoDataSourceAdapter(_GeoUserMgmt.CreateDataSourceSDE(datasource, server, instance, database, username, password, dataset));
        }

        /// <summary>
        /// Returns all feature classes that contain <paramref name="nameFc"/> and <paramref name="description"/> as part of the
        /// feature class name and description
        /// </summary>
        /// <param name="nameFc">Name of feature class</param>
        /// <param name="description">Description of feature class</param>
        /// <param name="geoDs">Datasource of the feature class</param>
        /// <returns>IGeoFeatureClass[] featureclasses</returns>
        public IGeoFeatureClass[] FindFeatureClasses(string nameFc, string description, IGeoDataSource geoDs)
        {
            var fcs = _GeoUserMgmt.FindFeatureClasses(nameFc, description, geoDs.InnerObject).Select(fc => new GeoFeatureClassAdapter(fc)).ToArray();
            return fcs;
        }

        /// <summary>
        /// Finds all feature classes available
        /// </summary>
        /// <returns>All feature classes</returns>
        public IGeoFeatureClass[] FindFeatureClasses()
        {
            // Empty name and description are passed to list feature classes across all data
            // sources.
            var fcs = _GeoUserMgmt.FindFeatureClasses("", "").Select(fc => new GeoFeatureClassAdapter(fc)).ToArray();
            return fcs;
        }

        /// <summary>
        /// Create a feature class inside an SDE
        /// </summary>
        /// <param name="nameFc">Name of feature class</param>
        /// <param name="description">Description of feature class</param>
        /// <param name="geoDs">Datasource of the feature class</param>
        /// <returns>IGeoFeatureClass fc</returns>
        public IGeoFeatureClass CreateFeatureClass(string nameFc, string description, IGeoDataSource geoDs)
        {
            return new GeoFeatureClassAdapter(_GeoUserMgmt.CreateFeatureClass(nameFc, description, geoDs.InnerObject));
        }

        /// <summary>
        /// Find a map, where the map guid is <paramref name="guidService"/>
        /// </summary>
        /// <param name="guidService">GUID of the map</param>
        /// <returns>IGeoMap service</returns>
        public IGeoMap FindMapByGUID(string guidService)
        {
            // The result is wrapped as it is returned by the library; whether that can be null for
            // an unknown GUID is not handled here.
            return new GeoMapAdapter(_GeoUserMgmt.FindMapByGUID(guidService));
        }

        /// <summary>
        /// Finds all groups available
        /// </summary>
        /// <returns>All groups</returns>
        public IGeoGroup[] FindGroups()
        {
            // Empty strings are passed for both criteria to list all groups.
            var groups = _GeoUserMgmt.FindGroups("", "").Select(g => new GeoGroupAdapter(g)).ToArray();
            return groups;
        }
        #endregion
    }
}
