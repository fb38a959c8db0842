/*
 * Session facade over the bralemex.UserMgmt user management that creates and looks up the adapter
 * objects declared alongside it. It exposes a DataChanged flag and Save and Reset for the session
 * as a whole. Export copies content toward other IGeoOLEDB connections and reports progress to a
 * callback that takes GeoUserMgmt.GeoProcessingArgs. Dispose is declared directly, not through
 * IDisposable, so a using statement cannot call it on this type.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoUserMgmt
    {
        bool DataChanged { get; }
        IGeoApplication CreateApplication(string pName);
        IGeoApplication CreateApplication(string pName, string pDescription);
        IGeoApplicationProfile CreateApplicationProfile(string pName, string pDescription);
        IGeoDataSourceJDBC CreateDataSourceJDBC(string pName, string pURL, string pUsername, string pPassword);
        IGeoExtentFilter CreateFilterExtent(string pName);
        IGeoMap CreateMap(string pName, string pDescription);
        /// <summary>
        /// Unlike the other Create methods this one returns nothing, so the new profile has to be
        /// looked up afterwards with FindPrintProfiles.
        /// </summary>
        void CreatePrintProfile(string pName, string pDescription);
        IGeoProject CreateProject(string pName, string pDescription, string pConfigLocation);
        IGeoTable CreateTable(string pName, string pDescription, IGeoDataSource pDataSource);
        IGeoUser CreateUser(string pName, string pLogin, string pPassword);
        void Dispose();
        /// <summary>
        /// Most lookups pair a parameterless overload with one that takes search values, and all
        /// Find methods return arrays except FindMapByGUID, which returns a single map.
        /// </summary>
        IGeoApplicationProfile[] FindApplicationProfiles(string pName);
        IGeoApplicationProfile[] FindApplicationProfiles();
        IGeoApplicationRole[] FindApplicationRoles(string pName);
        IGeoApplication[] FindApplications(string pName);
        IGeoApplication[] FindApplications();
        IGeoDataSource[] FindDataSources(string pName);
        IGeoDataSource[] FindDataSources();
        IGeoFilter[] FindFilters(string idFilter);
        IGeoConfigurationItem[] FindConfigurationItems(string category, string configurationKey);
        IGeoFilter[] FindFilters();
        IGeoConfigurationItem CreateConfigurationItem(string category, string key, string value);
        IGeoExtentFilter[] FindExtentFilters(string idFilter);
        /// <summary>
        /// This overload takes its group-permission condition as a bool, while FindTables takes its
        /// group-permission argument as a string.
        /// </summary>
        IGeoMap[] FindMaps(IGeoGroup pGroup, bool pWhereGeoLayerPermissionforGroupExists);
        IGeoMap[] FindMaps();
        IGeoGroup[] FindGroups();
        IGeoMap[] FindMaps(string pName, string pDescription);
        IGeoPrintProfile[] FindPrintProfiles(string pName, string pDescription);
        IGeoPrintProfile[] FindPrintProfiles();
        IGeoProject[] FindProjects(string pName, string pDescription);
        IGeoProject[] FindProjects();
        IGeoTable[] FindTables(string pName, string pWhereGeoPermissionforGroupExists);
        IGeoTable[] FindTables();
        IGeoUser[] FindUsers(string pName, string pLogin);
        IGeoTemplate[] FindTemplates();
        IGeoUser[] FindUsers();
        void Reset();
        void Save();
        /// <summary>
        /// One Export overload takes two connections; the other takes a target connection plus
        /// GeoExportReplacements. Both report progress through the same callback type.
        /// </summary>
        void Export(IGeoOLEDB connection1, IGeoOLEDB connection2, System.Action<GeoUserMgmt.GeoProcessingArgs> handler);
        void Export(IGeoOLEDB pTargetOleDB, GeoExportReplacements pExportReplacements, System.Action<GeoUserMgmt.GeoProcessingArgs> handler);
        /// <summary>
        /// Data sources can be created for FGDB, PGDB, SDE and JDBC, each with its own connection
        /// arguments, but only the JDBC variant returns a dedicated type.
        /// </summary>
        IGeoDataSource CreateDataSourceFGDB(string datasource, string location);
        IGeoDataSource CreateDataSourcePGDB(string datasource, string location, string username, string password, string dataset);
        IGeoDataSource CreateDataSourceSDE(string datasource, string server, string instance, string database, string user, string v1, string v2);
        IGeoFeatureClass[] FindFeatureClasses(string nameFc, string description, IGeoDataSource geoDs);
        IGeoFeatureClass[] FindFeatureClasses();
        /// <summary>
        /// CreateFeatureClass takes the same name, description and data source arguments as the
        /// filtering FindFeatureClasses overload.
        /// </summary>
        IGeoFeatureClass CreateFeatureClass(string nameFc, string description, IGeoDataSource geoDs);
        IGeoMap FindMapByGUID(string guidService);
    }
}
