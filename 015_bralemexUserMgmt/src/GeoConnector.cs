/*
 * Defines the abstract persistence contract for the user-management object model. Concrete
 * subclasses supply connection handling, schema version reporting, Save and Delete for each object
 * type, link changes between two GUIDs, finders that return string-keyed collections, key-value
 * property storage, upgrades, transactions and disposal. Callers work only against GeoConnector,
 * and the subclass decides how each call reaches its store. The base class keeps just one piece of
 * state, the keep-alive flag, plus a fixed version value. It also has a finalizer that routes into
 * Dispose(false) and a few short finder overloads that forward to the full abstract finders with
 * fixed default arguments.
 */
using log4net;
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Abstract, so it can only be used through a subclass that overrides every abstract member
    /// below.
    /// </summary>
    abstract class GeoConnector
    {
        /// <summary>
        /// Returns the same constant on every read and is not settable; nothing in this class
        /// compares it with SchemaVersion(), although both are doubles.
        /// </summary>
        internal double CURRENT_VERSION
        {
            get { return 10.95; }
        }

        /// <summary>
        /// Backing field for KeepConnectionAlive; as a bool field it starts out false in every new
        /// instance.
        /// </summary>
        private bool bKeepConnectionAlive;

        /// <summary>
        /// Plain get/set with no side effect: changing it here neither opens nor closes a
        /// connection, so any effect comes from the subclass reading it.
        /// </summary>
        internal bool KeepConnectionAlive
        {
            get { return bKeepConnectionAlive; }
            set { bKeepConnectionAlive = value; }
        }

        /// <summary>
        /// Connection lifecycle hooks; the base class never calls them itself, so their order of
        /// use is set by callers and subclasses.
        /// </summary>
        internal abstract void CheckDBConnection();
        internal abstract void Connect();
        /// <summary>
        /// Returns the version as a double, while SetDBVersion below takes a string, so reading and
        /// writing the version use different types.
        /// </summary>
        internal abstract double SchemaVersion();
        /// <summary>
        /// Credentials are exposed as methods, so each subclass decides where the login and
        /// password come from.
        /// </summary>
        internal abstract string DBLogin();
        internal abstract string DBPassword();

        // all Geo objects with global attribute except "Logging" and "File"
        internal abstract void Save(GeoProject pGeoProject);
        /// <summary>
        /// Data sources are saved through one overload per concrete kind, but Delete takes
        /// GeoDataSource; overloads are picked from the compile-time type, so a reference typed
        /// only as GeoDataSource matches no Save here.
        /// </summary>
        internal abstract void Save(GeoDataSourceSDE pGeoDataSource);
        internal abstract void Save(GeoDataSourcePGDB pGeoDataSource);
        internal abstract void Save(GeoDataSourceShape pGeoDataSource);
        internal abstract void Save(GeoDataSourceFGDB pGeoDataSource);
        internal abstract void Save(GeoDataSourceJDBC pGeoDataSource);
        internal abstract void Save(GeoProjectConfiguration pGeoProjectConfiguration);
        internal abstract void Save(GeoMap pGeoMap);
        internal abstract void Save(GeoUser pGeoUser);
        internal abstract void Save(GeoGroup pGeoGroup);
        internal abstract void Save(GeoApplicationProfile pGeoApplicationProfile);
        internal abstract void Save(GeoApplication pGeoApplication);
        internal abstract void Save(GeoPrintProfile pGeoPrintProfile);
        internal abstract void Save(GeoFeatureClass pGeoFeatureClass);
        internal abstract void Save(GeoTable pGeoTable);
        internal abstract void Save(GeoTablePermission pGeoTablePermission);
        internal abstract void Save(GeoApplicationRole pGeoApplicationRole);
        internal abstract void Save(GeoApplicationAccessFlag pGeoApplicationAccessFlag);
        internal abstract void Save(GeoLayer pGeoLayer);
        /// <summary>
        /// Query and extent filters each get their own Save, while Delete and the FindGeoFilter
        /// overloads work on GeoFilter, so callers must hold the specific filter type to save it.
        /// </summary>
        internal abstract void Save(GeoQueryFilter pGeoFilter);
        internal abstract void Save(GeoExtentFilter pGeoFilter);
        internal abstract void Save(GeoLayerPermission pGeoLayerPermission);
        internal abstract void Save(GeoFeatureClassPermission pGeoFeatureClassPermission);
        internal abstract void Save(GeoConfigurationItem pGeoConfigurationItem);
        internal abstract void Save(GeoField pGeoField);
        internal abstract void Save(GeoFieldPermission pGeoFieldPermission);
        internal abstract void Save(GeoTemplate pGeoTemplate);
        internal abstract void Save(GeoTemplatePermission pGeoTemplatePermission);
        internal abstract void Save(GeoMapView pGeoMapView);
        internal abstract void Save(GeoMapViewPermission pGeoMapViewPermission);
        internal abstract void Save(GeoMapPermission pGeoMapPermission);
        internal abstract void Save(GeoBaseMap pGeoBaseMap);
        internal abstract void Save(GeoBaseMapPermission pGeoBaseMapPermission);


        /// <summary>
        /// Kept apart from the Save group above, matching the exception the existing comment makes
        /// for logging.
        /// </summary>
        internal abstract void Save(GeoLogging pGeoLogging);

        /// <summary>
        /// Delete overloads mirror most Save overloads one object at a time; the bulk deletions
        /// further down remove children scoped by a parent.
        /// </summary>
        internal abstract void Delete(GeoProject pGeoProject);
        internal abstract void Delete(GeoProjectConfiguration pGeoProjectConfiguration);
        internal abstract void Delete(GeoMap pGeoMap);
        internal abstract void Delete(GeoApplicationProfile pGeoApplicationProfile);
        internal abstract void Delete(GeoGroup pGeoGroup);
        internal abstract void Delete(GeoLayer pGeoLayer);
        internal abstract void Delete(GeoLayerPermission pGeoLayerPermission);
        internal abstract void Delete(GeoFilter pGeoFilter);
        internal abstract void Delete(GeoApplication pGeoApplication);
        internal abstract void Delete(GeoDataSource pGeoDataSource);
        internal abstract void Delete(GeoPrintProfile pGeoPrintProfile);
        internal abstract void Delete(GeoFeatureClass pGeoFeatureClass);
        internal abstract void Delete(GeoUser pGeoUser);
        internal abstract void Delete(GeoApplicationRole pGeoApplicationRole);
        internal abstract void Delete(GeoApplicationAccessFlag pGeoApplicationAccessFlag);
        internal abstract void Delete(GeoConfigurationItem pGeoConfigurationItem);
        internal abstract void Delete(GeoField pGeoField);
        internal abstract void Delete(GeoFieldPermission pGeoFieldPermisson);
        internal abstract void Delete(GeoFeatureClassPermission pGeoFeatureClassPermisson);
        internal abstract void Delete(GeoTable pGeoTable);
        internal abstract void Delete(GeoTablePermission pGeoTablePermisson);
        internal abstract void Delete(GeoTemplate pGeoTemplate);
        internal abstract void Delete(GeoTemplatePermission pGeoTemplatePermisson);
        internal abstract void Delete(GeoMapViewPermission pGeoMapViewPermisson);
        internal abstract void Delete(GeoMapPermission pGeoMapPermisson);
        internal abstract void Delete(GeoMapView pGeoMapView);
        internal abstract void Delete(GeoBaseMapPermission pGeoBaseMapPermisson);
        internal abstract void Delete(GeoBaseMap pGeoBaseMap);
        internal abstract void Delete(GeoLogging pGeoLogging);
        /// <summary>
        /// Takes only a day count; which logging rows it removes for that count is decided by the
        /// subclass.
        /// </summary>
        internal abstract void DeleteLogging(int iAmountDays);

        /// <summary>
        /// Parameterless, so its scope is set entirely by the subclass.
        /// </summary>
        internal abstract void DeleteAll();
        internal abstract void DeleteAllAccessFlags(GeoApplication pGeoApplication);
        internal abstract void DeleteAllApplicationRoles(GeoApplication pGeoApplication);
        internal abstract void DeleteAllBaseMaps(GeoProject pGeoProject);
        internal abstract void DeleteAllMapViews(GeoProject pGeoProject);
        internal abstract void DeleteAllFields(GeoFeatureClass pGeoFeatureClass);
        internal abstract void DeleteAllTemplatePermissions(GeoTemplate pGeoTemplate);
        /// <summary>
        /// Takes both a layer and a group, narrowing the removal to the permissions that pair
        /// shares.
        /// </summary>
        internal abstract void DeleteAllLayerPermissions(GeoLayer pGeoLayer, GeoGroup pGeoGroup);
        internal abstract void DeleteAllLayers(GeoMap pGeoMap);
        /// <summary>
        /// Like DeleteAllLayerPermissions, scoped by both a map and a group.
        /// </summary>
        internal abstract void DeleteAllGeoMapPermissions(GeoMap pGeoMap, GeoGroup pGeoGroup);


        /// <summary>
        /// The link methods take GUID strings rather than objects, so a link can be added or
        /// removed without loading either side.
        /// </summary>
        internal abstract void RemoveGeoGroupUser(
            string pGeoGroupGUID,
            string pGeoUserGUID);
        internal abstract void AppendGeoGroupUser(
            string pGeoGroupGUID,
            string pGeoUserGUID);

        internal abstract void RemoveGeoGroupProject(
            string pGeoGroupGUID,
            string pGeoProjectGUID);
        internal abstract void AppendGeoGroupProject(
            string pGeoGroupGUID,
            string pGeoProjectGUID);

        internal abstract void RemoveGeoApplicationProfileApplicationRole(
            string pGeoApplicationProfileGUID,
            string pGeoApplicationRoleGUID);
        internal abstract void AppendGeoApplicationProfileApplicationRole(
            string pGeoApplicationProfileGUID,
            string pGeoApplicationRoleGUID);

        /// <summary>
        /// Unlike the other link methods, the access flag is passed as an object; the one-argument
        /// overload below passes null here to unlink every flag of the role.
        /// </summary>
        internal abstract void RemoveGeoApplicationRoleApplicationAccessFlag(
            string pGeoApplicationRoleGUID,
            GeoApplicationAccessFlag pGeoApplicationAccessFlag);
        internal abstract void AppendGeoApplicationRoleApplicationAccessFlag(
            string pGeoApplicationRoleGUID,
            GeoApplicationAccessFlag pGeoApplicationAccessFlag);

        /// <summary>
        /// Project-to-map links follow the same Remove/Append pairing by two GUIDs.
        /// </summary>
        internal abstract void RemoveGeoProjectMaps(
            string pGeoProjectGUID,
            string pGeoMapGUID);
        internal abstract void AppendGeoProjectMaps(
            string pGeoProjectGUID,
            string pGeoMapGUID);


        /// <summary>
        /// Template-to-map links follow the same pairing.
        /// </summary>
        internal abstract void RemoveGeoTemplateMaps(
           string pGeoTemplateGUID,
           string pGeoMapGUID);
        internal abstract void AppendGeoTemplateMaps(
           string pGeoTemplateGUID,
           string pGeoMapGUID);

        /// <summary>
        /// The finders return dictionaries keyed by string; how each subclass treats an empty or
        /// null filter argument is its own rule, apart from the defaults the short forms below
        /// pass.
        /// </summary>
        internal abstract IDictionary<string, GeoProject> FindGeoProjects(
            string pSearchStringName,
            string pSearchStringDescription,
            string pGUID,
            string pMapGUID,
            String pGroupGUID,
            bool bHasGroupAssignment,
            GeoUserMgmt.GeoProjectPermissionType pGeoProjectPermissionType);

        /// <summary>
        /// Also takes a token value besides name, login and GUID, so users can be looked up by any
        /// of these.
        /// </summary>
        internal abstract IDictionary<string, GeoUser> FindGeoUsers(
             string pSearchStringName,
             string pSearchStringLogin,
             string pGUID,
             string pToken,
             string pGroupGUID,
             bool bHasGroupAssignment);


        /// <summary>
        /// The final flag names how a not-found result is logged; the short form of
        /// FindGeoMapPermissions passes false for the same kind of flag.
        /// </summary>
        internal abstract IDictionary<string, GeoLayerPermission> FindGeoLayerPermissions(
            GeoLayer pGeoLayer,
            GeoGroup pGroup,
            string pGUID,
            string pFilterGUID,
            bool bLogNotFoundErrorMessageAsInfo);

        internal abstract IDictionary<string, GeoTemplatePermission> FindGeoTemplatePermissions(
            GeoTemplate pGeoTemplate,
            GeoGroup pGroup,
            string pGUIDB);

        internal abstract IDictionary<string, GeoFeatureClassPermission> FindGeoFeatureClassPermissions(
    GeoFeatureClass pGeoFeatureClass,
    GeoGroup pGroup,
    string pGUID,
    string pFilterGUID);

        internal abstract IDictionary<string, GeoTablePermission> FindGeoTablePermissions(
    GeoTable pGeoTable,
    GeoGroup pGroup,
    string pGUID,
    string pFilterGUID);

        /// <summary>
        /// Combines a project, a group object and several GUID filters, so a single call can narrow
        /// configurations by print profile, extent filter, group or map view.
        /// </summary>
        internal abstract IDictionary<string, GeoProjectConfiguration> FindGeoProjectConfigurations(
            GeoProject pGeoProject,
            GeoGroup pSearchGroup,
            string pGUID,
            string pPrintProfileGUID,
            string pExtentFilterGUID,
            string pGroupGUID,
            string pMapViewGUID);

        /// <summary>
        /// The final argument is the map-group permission switch; the nine-argument short form at
        /// the end of this class passes false for it.
        /// </summary>
        internal abstract IDictionary<string, GeoMap> FindGeoMaps(
            string pSearchName,
            string pSearchDescription,
            string pSearchGUID,
            string pProjectGUID,
            string pTemplateGUID,
            Boolean bOnlyMapsWithLayers,
            GeoGroup pGroupLayer,
            Boolean pWhereGeoLayerPermissionforGroupExists,
            GeoGroup pGroupMap,
            Boolean pWhereGeoMapPermissionforGroupExists);


        internal abstract IDictionary<string, GeoApplication> FindGeoApplications(
            string pSearchName,
            string pSearchGUID);

        internal abstract IDictionary<string, GeoGroup> FindGeoGroups(
            string pSearchName,
            string pSearchDescription,
            string pGUID,
            string pProjectGUID,
            string pUserGUID,
            string pApplicationProfileGUID,
            string pParentGroupGUID,
            string pFilterGUID);

        internal abstract IDictionary<string, GeoApplicationProfile> FindGeoApplicationProfiles(
            string pSearchName,
            string pGUID,
            string pApplicationRoleGUID);

        internal abstract IDictionary<string, GeoConfigurationItem> FindGeoConfigurationItems(
            string pCategory,
            string pKey,
            string pGUID);

        internal abstract IDictionary<string, GeoPrintProfile> FindGeoPrintProfiles(
            string pSearchName,
            string pSearchDescription,
            string pGUID);

        /// <summary>
        /// The bool pairs with pGroupGUID to choose whether a permission for that group must exist.
        /// </summary>
        internal abstract IDictionary<string, GeoTable> FindGeoTables(
            string pSearchName,
            string pSearchDescription,
            string pGUID,
            string pDSGUID,
            string pGroupGUID,
          bool pWhereGeoPermissionforGroupExists);

        //Templates 
        internal abstract IDictionary<string, GeoTemplate> FindGeoTemplates(
            string pSearchName,
            string pGUID,
            GeoTemplateType pTemplateType,
            string pMAPGUID,
            GeoGroup pGroup,
            bool pWhereGeoTemplatePermissionforGroupExists);

        /// <summary>
        /// Has two group/flag pairs, one for feature-class permissions and one for field
        /// permissions, so each level is filtered on its own.
        /// </summary>
        internal abstract IDictionary<string, GeoFeatureClass> FindGeoFeatureClasses(
            string pSearchName,
            string pSearchDescription,
            string pGUID,
            string pDSGUID,

            GeoGroup pGroupFC,
            bool pWhereGeoFCPermissionforGroupExists,

            GeoGroup pGroupFld,
            bool pWhereGeoFldPermissionforGroupExists);


        /// <summary>
        /// Returns an untyped Hashtable instead of a generic dictionary, so callers must cast the
        /// keys and values they read.
        /// </summary>
        internal abstract Hashtable FindGeoProperties(
          GeoObject mGeoObject,
          string pKey);


        internal abstract IDictionary<string, GeoApplicationRole> FindGeoApplicationRoles(
            GeoApplication pGeoApplication,
            string pSearchName,
            string pGUID,
            GeoApplicationProfile pGeoApplicationProfile);
        /// <summary>
        /// Returns a list rather than a keyed dictionary, so duplicate or ordered results are
        /// possible depending on the subclass.
        /// </summary>
        internal abstract IList<GeoApplicationAccessFlag> FindGeoApplicationAccessFlags(
            GeoApplication pGeoApplication,
            string pSearchName,
            string pGUID,
            GeoApplicationRole pGeoApplicationRole);

        /// <summary>
        /// Three FindGeoFilter overloads exist; the one-string and two-string forms differ only in
        /// arity, and the third adds a filter type between name and GUID.
        /// </summary>
        internal abstract IDictionary<string, GeoFilter> FindGeoFilter(
          string pFilterName);
        internal abstract IDictionary<string, GeoFilter> FindGeoFilter(
          string pFilterName,
          string pFilterGUID);
        /// <summary>
        /// Takes a data-source type so one finder serves every data-source kind the Save overloads
        /// split apart.
        /// </summary>
        internal abstract IDictionary<string, GeoDataSource> FindGeoDataSource(string pName,
           GeoDataSourceType pDataSourceType,
           string pGUID);


        internal abstract IDictionary<string, GeoFilter> FindGeoFilter(
          string pFilterName,
          GeoFilterType pFilterType,
          string pGUID);

        /// <summary>
        /// The short form below passes null for the group and false for the permission switch.
        /// </summary>
        internal abstract IDictionary<string, GeoLayer> FindGeoLayers(
            GeoMap pGeoMap,
            string pSearchName,
            string pSearchDescription,
            string pGUID,
            string pFeatureClassGUID,
            string pSearchIndex,
            GeoGroup pGeoGroup,
            bool pWhereGeoPermissionforGroupExists);
        internal abstract IDictionary<string, GeoField> FindGeoFields(
            GeoFeatureClass pGeoFeatureClass,
            string pSearchName,
            string pSearchDescription,
            string pGUID,

            GeoGroup pGroup,
            bool pWhereGeoPermissionforGroupExists);

        internal abstract IDictionary<string, GeoFieldPermission> FindGeoFieldPermissions(
          GeoField pGeoField,
          GeoGroup pGroup,
          string pGUID);



        /// <summary>
        /// Like FindGeoProperties, this returns an untyped Hashtable.
        /// </summary>
        internal abstract Hashtable FindGeoProjectsForGroup(string pGroupGUID);

        /// <summary>
        /// The dates are nullable so either end of the time range can be left open.
        /// </summary>
        internal abstract IDictionary<string, GeoLogging> FindGeoLogging(
            string pGeoLoggingGUID,
            string pGeoUserGUID,
            DateTime? ChangesFromDate,
            DateTime? ChangesToDate);

        //MapView
        internal abstract IDictionary<string, GeoMapView> FindGeoMapViews(
            GeoProject pGeoProject,
            string pSearchName,
            string pSearchDescription,
            string pGUID,
            GeoGroup pGroup,
            bool pWhereGeoPermissionforGroupExists);

        /// <summary>
        /// Permission finders for map views, base maps and fields share the same shape: owner
        /// object, group and GUID.
        /// </summary>
        internal abstract IDictionary<string, GeoMapViewPermission> FindGeoMapViewPermissions(
            GeoMapView pGeoMapView,
            GeoGroup pGroup,
            string pGUID);

        //GeoMapPermission for group
        internal abstract IDictionary<string, GeoMapPermission> FindGeoMapPermissions(
            GeoMap pGeoMap,
            GeoGroup pGroup,
            string pGUID,
            GeoQueryFilter pFilter,
            bool bLogNotFoundErrorMessageAsInfo);

        //GeoBaseMap
        internal abstract IDictionary<string, GeoBaseMap> FindGeoBaseMaps(
            GeoProject pGeoProject,
            string pSearchName,
            string pSearchDescription,
            string pGUID,
            GeoGroup pGroup,
            bool pWhereGeoPermissionforGroupExists);

        /// <summary>
        /// Same shape as FindGeoMapViewPermissions, but for base maps.
        /// </summary>
        internal abstract IDictionary<string, GeoBaseMapPermission> FindGeoBaseMapPermissions(
            GeoBaseMap pGeoBaseMap,
            GeoGroup pGroup,
            string pGUID);

        /// <summary>
        /// Property rows are addressed by an id and a key; insert, update and delete are separate
        /// calls, so the caller must know whether the key already exists.
        /// </summary>
        internal abstract void DeleteProperty(string pPrintProfileID, string pKey);

        internal abstract void UpdateProperty(string pPrintProfileID, string pKey, string pValue);

        internal abstract void InsertProperty(string pPrintProfileID, string pKey, string pValue);

        /// <summary>
        /// Takes a file name and hands back a report object instead of throwing a bare status, so
        /// the caller can inspect the upgrade result.
        /// </summary>
        internal abstract GeoUpgradeReport UpgradeDatabase(string strFileName);

        internal abstract void SetDBVersion(string strVersion);

        /// <summary>
        /// Two close forms exist; nothing in this class ties either one to KeepConnectionAlive.
        /// </summary>
        internal abstract void CloseDBConnection();

        internal abstract void CloseDBConnection(Boolean bForceClosingConnection);

        /// <summary>
        /// Transaction control is abstract; callers pair BeginTransaction with exactly one of
        /// CommitTransaction or RollbackTransaction.
        /// </summary>
        internal abstract void BeginTransaction();

        internal abstract void CommitTransaction();
        internal abstract void RollbackTransaction();

        /// <summary>
        /// GeoConnector does not declare IDisposable, so code holding the base type must call
        /// Dispose() explicitly rather than through a using statement.
        /// </summary>
        public abstract void Dispose();
        /// <summary>
        /// The garbage collector runs this on the finalizer thread, where managed objects may
        /// already be collected, hence the false argument; whether it still runs after Dispose()
        /// depends on the subclass calling GC.SuppressFinalize.
        /// </summary>
        ~GeoConnector()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        /// <summary>
        /// Receives true from an explicit dispose path and false from the finalizer, so
        /// implementations must release only unmanaged resources when it is false.
        /// </summary>
        protected abstract void Dispose(bool disposing);

        // short forms of the finders: the left-out filters are not applied
        internal IList<GeoApplicationAccessFlag> FindGeoApplicationAccessFlags(GeoApplication pGeoApplication, string pSearchName, string pGUID)
        {
            // Null as the role means access flags are searched without a role restriction.
            return FindGeoApplicationAccessFlags(pGeoApplication, pSearchName, pGUID, null);
        }

        // unlinks every access flag of the role
        internal void RemoveGeoApplicationRoleApplicationAccessFlag(string pGeoApplicationRoleGUID)
        {
            // The null flag is what widens the removal from one flag to all flags linked to the
            // role.
            RemoveGeoApplicationRoleApplicationAccessFlag(pGeoApplicationRoleGUID, null);
        }

        internal IDictionary<string, GeoConfigurationItem> FindGeoConfigurationItems(string pCategory, string pKey)
        {
            // Passes an empty string for the GUID, not null as the other short forms do for object
            // arguments, so the subclass must treat "" as "no GUID filter".
            return FindGeoConfigurationItems(pCategory, pKey, "");
        }

        internal IDictionary<string, GeoTemplate> FindGeoTemplates(string pSearchName, string pGUID, GeoTemplateType pTemplateType, string pMAPGUID, GeoGroup pGroup)
        {
            // False means templates are not required to carry a permission for pGroup.
            return FindGeoTemplates(pSearchName, pGUID, pTemplateType, pMAPGUID, pGroup, false);
        }

        internal IDictionary<string, GeoMapPermission> FindGeoMapPermissions(GeoMap pGeoMap, GeoGroup pGroup, string pGUID, GeoQueryFilter pFilter)
        {
            // False selects the normal logging path when no map permission is found.
            return FindGeoMapPermissions(pGeoMap, pGroup, pGUID, pFilter, false);
        }

        internal IDictionary<string, GeoLayer> FindGeoLayers(GeoMap pGeoMap, string pSearchName, string pSearchDescription, string pGUID, string pFeatureClassGUID, string pSearchIndex)
        {
            // A null group together with false means layers are returned without any
            // group-permission filtering.
            return FindGeoLayers(pGeoMap, pSearchName, pSearchDescription, pGUID, pFeatureClassGUID, pSearchIndex, null, false);
        }

        internal IDictionary<string, GeoMap> FindGeoMaps(string pSearchName, string pSearchDescription, string pSearchGUID, string pProjectGUID, string pTemplateGUID,
            Boolean bOnlyMapsWithLayers, GeoGroup pGroupLayer, Boolean pWhereGeoLayerPermissionforGroupExists, GeoGroup pGroupMap)
        {
            // Only the map-group switch is defaulted; for example, FindGeoMaps("a", "", "", p, "",
            // true, g, true, g2) forwards with false last, so maps are not required to carry a
            // permission for g2.
            return FindGeoMaps(pSearchName, pSearchDescription, pSearchGUID, pProjectGUID, pTemplateGUID, bOnlyMapsWithLayers, pGroupLayer, pWhereGeoLayerPermissionforGroupExists, pGroupMap, false);
        }
    }
}
