/*
 * Writes XML reports of effective access rights, read from a GeoUserMgmt model. Each of the four
 * Print methods stores the model and a new XmlTextWriter in per-thread static fields, writes a
 * header with a stylesheet instruction and a timestamp, walks one kind of root object (maps,
 * users, groups or projects), and then closes the file. The Process methods descend the model:
 * each opens one element, writes names and permission values, and calls the next level down.
 * Boolean flags passed downward decide which branches each level expands, so the same methods
 * produce differently shaped reports. Every Process method writes through the shared fields, so it
 * only works between a Print method's writer creation and its Close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Npgsql;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Static-only exporter. The constants below are the element names written to the file, and
    /// many sections reuse plain names such as Name and Description, so an element's meaning comes
    /// from its parent element; renaming a value changes the output format.
    /// </summary>
    internal class cExportEffectiveUserRights
    {
        // Define log4net logger
        protected static readonly log4net.ILog logger
            = log4net.LogManager.GetLogger(typeof(cExportEffectiveUserRights));

        // Constants to define the Top Section of an XML Export
        private const string T_GEO_EXPORT = "GeoExport";
        /// <summary>
        /// The export time is written as a child element of the root, not as an attribute.
        /// </summary>
        private const string T_GEO_EXPORT_TIMESTAMP = "timestamp";

        // Constants to define an XML User Definition Section
        private const string T_GEOUSER = "GeoUser";
        private const string T_GEOUSER_LOGIN = "Login";
        private const string T_GEOUSER_NAME = "Name";

        // Constants to define an XML Group Definition Section
        private const string T_GEOGROUP = "GeoGroup";
        private const string T_GEOGROUP_NAME = "Name";
        private const string T_GEOGROUP_DESCRIPTION = "Description";

        // Constants to define an XML ApplicationProfile Definition Section
        private const string T_GEOAPPLICATIONPROFILE = "GeoApplicationProfile";
        private const string T_GEOAPPLICATIONPROFILE_NAME = "Name";
        private const string T_GEOAPPLICATIONPROFILE_DESCRIPTION = "Description";

        // Constants to define an XML ApplicationRole Definition Section
        private const string T_GEOAPPLICATIONROLE = "GeoApplicationRole";
        private const string T_GEOAPPLICATIONROLE_NAME   = "Name";
        private const string T_GEOAPPLICATIONROLE_DESCRIPTION = "Description";

        // Constants to define an XML ApplicationAccessflag Definition Section
        private const string T_GEOAPPLICATIONACCESSFLAG = "GeoApplicationAccessflag";
        private const string T_GEOAPPLICATIONACCESSFLAG_NAME = "Name";
        private const string T_GEOAPPLICATIONACCESSFLAG_DESCRIPTION = "Description";
        
        // Constants to define an XML Application Definition Section
        private const string T_GEOAPPLICATION = "GeoApplication";
        private const string T_GEOAPPLICATION_NAME = "Name";
        private const string T_GEOAPPLICATION_DESCRIPTION = "Description";

        // Constants to define an XML Project Definition Section
        private const string T_GEOPROJECT = "GeoProject";
        private const string T_GEOPROJECT_NAME = "Name";
        private const string T_GEOPROJECT_DESCRIPTION = "Description";

        // Constants to define an XML Table Definition Section
        private const string T_GEOTABLE = "GeoTable";
        private const string T_GEOTABLE_NAME = "Name";
        private const string T_GEOTABLE_DESCRIPTION = "Description";
        /// <summary>
        /// Written only when the table has a data source; otherwise the element is absent rather
        /// than empty.
        /// </summary>
        private const string T_GEOTABLE_DATASOURCE_NAME = "DataSourceName";

        // Constants to define an XML Table Permission Definition Section
        private const string T_GEOTABLEPERMISSION = "GeoTablePermission";
        private const string T_GEOTABLEPERMISSION_FILTER = "GeoFilter";
        /// <summary>
        /// These permission element names differ from the GeoTablePermissionType members they
        /// report: Select is written as SelectSpatial, ModifyObject as CanEdit, QueryMetaInfo as
        /// CanQueryInfo, CreateObject as CanCreate and DeleteObject as CanDelete.
        /// </summary>
        private const string T_GEOTABLEPERMISSION_CANVIEW = "View";
        private const string T_GEOTABLEPERMISSION_CANQUERYATTR = "QueryAttr";
        private const string T_GEOTABLEPERMISSION_CANSELECTSPATIAL = "SelectSpatial";
        private const string T_GEOTABLEPERMISSION_CANEDIT = "CanEdit";
        private const string T_GEOTABLEPERMISSION_CANQUERYINFO = "CanQueryInfo";
        private const string T_GEOTABLEPERMISSION_CANCREATE = "CanCreate";
        private const string T_GEOTABLEPERMISSION_CANDELETE = "CanDelete";

        // Constants to define an XML BaseMap Definition Section
        private const string T_GEOBASEMAP = "GeoBaseMap";
        private const string T_GEOBASEMAP_NAME = "Name";
        private const string T_GEOBASEMAP_DESCRIPTION = "Description";

        // Constants to define an XML BaseMap Permission Definition Section
        private const string T_GEOBASEMAPPERMISSION = "GeoBaseMapPermission";
        /// <summary>
        /// Written only when the base map has a permission for the group being exported.
        /// </summary>
        private const string T_GEOBASEMAPPERMISSION_RESTRICT = "Restrict";

        // Constants to define an XML Field Definition Section
        private const string T_GEOFIELD = "GeoField";
        private const string T_GEOFIELD_NAME = "Name";
        private const string T_GEOFIELD_DESCRIPTION = "Description";
        private const string T_GEOFIELD_FEATURECLASS_NAME = "FeatureClassName";

        // Constants to define an XML Field Permission Definition Section
        private const string T_GEOFIELDPERMISSION = "GeoFieldPermission";
        /// <summary>
        /// ProcessField writes CanRead before CanWrite, whatever order these constants are declared
        /// in.
        /// </summary>
        private const string T_GEOFIELDPERMISSION_CANWRITE = "CanWrite";
        private const string T_GEOFIELDPERMISSION_CANREAD = "CanRead";

        // Constants to define an XML ProjectConfiguration Definition Section
        private const string T_GEOPROJECTCONFIG = "GeoProjectConfiguration";
        /// <summary>
        /// The extent-filter writer takes its element name as a parameter, so the same filter
        /// content appears as GeoSpatialFilter, GeoSpatialFilterInit or GeoExtentFilter, depending
        /// on the caller.
        /// </summary>
        private const string T_SPATIALFILTER = "GeoSpatialFilter";
        private const string T_SPATIALFILTER_INIT = "GeoSpatialFilterInit";

        // Constantsto define an XML Filter Definition Section
       const string T_GEOEXTENTFILTER = "GeoExtentFilter";
        const string T_GEOQUERYFILTER = "GeoQueryFilter";
        const string T_GEOFILTER_NAME  = "Name";
        const string T_GEOFILTER_MINX = "MinX";
        const string T_GEOFILTER_MAXX = "MaxX";
        const string T_GEOFILTER_MINY = "MinY";
        const string T_GEOFILTER_MAXY = "MaxY";
        /// <summary>
        /// Only query filters get a Where element; extent filters carry the four bounds alone.
        /// </summary>
        const string T_GEOFILTER_WHERE = "Where";

        // Constants to define an XML PrintProfile Definition Section
        private const string T_GEOPRINTPROFILE = "GeoPrintProfile";
        private const string T_GEOPRINTPROFILE_NAME = "Name";
        private const string T_GEOPRINTPROFILE_DESCRIPTION = "Description";

        // Constants to define an XML PrintProfile Properties Definition Section
        private const string T_GEOPROPERTIES = "GeoProperty";
        private const string T_GEOPROPERTIES_KEY = "Key";
        private const string T_GEOPROPERTIES_VALUE = "Value";

        // Constants to define an XML Map Definition Section
         const string T_GEOMAP = "GeoMap";
         const string T_GEOMAP_NAME = "Name";
         const string T_GEOMAP_DESCRIPTION = "Description";
         /// <summary>
         /// These three map-permission elements are written only when a group context exists and
         /// the map has a permission for that group.
         /// </summary>
         const string T_GEOMAP_PERMISSION_RESTRICT = "Restrict";
         const string T_GEOMAP_PERMISSION_FILTER = "FilterName";
         /// <summary>
         /// Holds the where clause only when the map's filter is a query filter, and an empty
         /// string otherwise.
         /// </summary>
         const string T_GEOMAP_PERMISSION_FILTER_WHERE_CLAUSE = "FilterWhereClause";
         
        // Constants to define an XML MapView Definition Section
        private const string T_GEOAMAPVIEW                     = "GeoMapView";
        private const string T_GEOAMAPVIEW_NAME                = "Name";
        private const string T_GEOAMAPVIEW_DESCRIPTION         = "Description";
        private const string T_GEOAMAPVIEWPERMISSION_RESTRICT  = "Restrict";

        // Constants to define an XML Layer Definition Section
        const string T_GEOLAYER                     = "GeoLayer";
        /// <summary>
        /// Holds the layer's IsFilterLayer value as text.
        /// </summary>
        const string T_GEOLAYER_ISFILTERLAYER       = "FilterLayer";
        const string T_GEOLAYER_NAME                = "Name";
        const string T_GEOLAYER_DESCRIPTION         = "Description";
        const string T_GEOLAYER_INDEX               = "Index";
        /// <summary>
        /// Each GeoLayerPermission names its group here, so a layer exported without a group
        /// context still shows which group each permission belongs to.
        /// </summary>
        const string T_GEOLAYER_GROUPNAME           = "GroupName";
        const string T_GEOLAYER_FEATURECLASS_NAME   = "FeatureClassName";

        // Constants to define an XML LayerPermission Definition Section
        const string T_GEOLAYERPERMISSION           = "GeoLayerPermission";

        // Constants to define an XML Template Definition Section
        const string T_GEOTEMPLATE                  = "GeoTemplate";
        const string T_GEOTEMPLATE_NAME             = "Name";
        const string T_GEOTEMPLATE_TYPE             = "Type";

        // Constants to define an XML TemplatePermission Definition Section
        const string T_GEOTEMPLATEPERMISSION        = "GeoTemplatePermission";
        const string T_GEOTEMPLATEPERMISSION_DENYACCESS = "DenyAccess";

        // Constants to define an XML TemplateMap Definition Section
        const string T_GEOTEMPLATE_MAP              = "GeoTemplateMap";
        /// <summary>
        /// Each map of a template gets its own GeoTemplateMap wrapper containing only the map's
        /// name.
        /// </summary>
        const string T_GEOTEMPLATE_MAP_NAME         = "GeoTemplateMapName";

        // Declare Local Module Variables
        [ThreadStatic]
        private static bralemex.UserMgmt.GeoUserMgmt mUserMgmt;
        /// <summary>
        /// The writer and the model are static but held per thread, so exports running at the same
        /// time on different threads each keep their own file. Each Print method replaces both at
        /// its start.
        /// </summary>
        [ThreadStatic]
        private static XmlTextWriter mWriter;

        #region Internal Methods
        /// <summary>
        /// This method prints a xml file which displays the effective rights for the
        /// layers defined in pLayerGUIDs.
        /// </summary>
        /// <param name="pUserMgmt">UserManagement Object Model</param>
        /// <param name="mMapGUIDs">Guids of Maps which should be printed</param>
        /// <param name="pLayerGUIDs">Guids of Layers which should be printed</param>
        /// <param name="strFilename">Target Filename</param>
        /// <returns>Return the filename with the effective rights.</returns>
        internal static string PrintLayers(GeoUserMgmt pUserMgmt, string[] mMapGUIDs, string[] pLayerGUIDs, string strFilename)
        {
            // The check keeps the string concatenation from running when debug logging is off.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start PrintLayers " + pLayerGUIDs.ToString());
            }

            // Store UserManagement Object Model
            mUserMgmt = pUserMgmt;

            // Find XSL Template
            string strTempXSLFile = GeoException.GetExceptionName(GeoException.C_LAYER_EXPORT_XSL_FILE, false);

            // Create XmlTextWrite
            try
            {
                // XmlTextWriter creates the file at strFilename and replaces any existing one. A
                // failure such as a missing directory or denied access is logged and rethrown as
                // GeoException carrying the filename, before anything is written.
                mWriter = new XmlTextWriter(strFilename, System.Text.Encoding.UTF8);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(GeoException.GetExceptionName(GeoException.A_FILE_EXPORT_ERROR, exp.Message));
                }
                throw new GeoException(GeoException.A_FILE_EXPORT_ERROR, strFilename, exp.Message);
            }

            // Indented output keeps the exported file readable when opened directly.
            mWriter.Formatting = Formatting.Indented;
            mWriter.WriteStartDocument();
            mWriter.WriteComment("This XML was generated by JalsaTix UserManagement Admin Web");
            // The stylesheet instruction has to come before the root element. Its href is resolved
            // relative to the exported file, so the looked-up XSL is expected in a Templates
            // folder that sits beside the folder holding the export.
            mWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"../Templates/" + strTempXSLFile + "\"");
            
            // GeoExport is the single root; the timestamp and every exported entry are its
            // children.
            mWriter.WriteStartElement(T_GEO_EXPORT);

            // Write current timestamp
            mWriter.WriteStartElement(T_GEO_EXPORT_TIMESTAMP);
            // Short date, a space, then short time, both formatted by the current culture, so the
            // text varies with the server's locale.
            mWriter.WriteString(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            mWriter.WriteEndElement();

            // Store layer GUIDs to list
            List<String> mLayerGUIDs = new List<string>(pLayerGUIDs);

            // Loop through maps
            for (int i = 0; i < mMapGUIDs.Length; i++)
            {
                // Passing no group skips the map-level permission and makes ProcessLayer write
                // every permission defined on each matching layer, one block per group.
                ProcessMap(mUserMgmt.FindMapByGUID_Internal(mMapGUIDs[i]), null, mLayerGUIDs);
            }

            // This closes GeoExport. WriteEndDocument ends the document, and Close flushes the
            // buffered output to the file, so the file can be incomplete until Close has run.
            mWriter.WriteEndElement();
            mWriter.WriteEndDocument();
            mWriter.Close();

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End PrintMap " + pLayerGUIDs.ToString());
            }

            // The caller gets back the same path it passed in, now holding the finished report.
            return strFilename;
        }

        /// <summary>
        /// This method prints a xml file which displays the effective rights for the
        /// users defined in mGUIDs.
        /// </summary>
        /// <param name="pUserMgmt">UserManagement Object Model</param>
        /// <param name="mGUIDs">Guids of Users which should be displayed</param>
        /// <param name="pProjectGUIDs">Guids of Projects which should be displayed</param>
        /// <param name="strFilename">Target Filename</param>
        /// <returns>Return the filename with the effective rights.</returns>
        internal static string PrintUser(GeoUserMgmt    pUserMgmt,
                                         string[]       mGUIDs,
                                         string[]       pProjectGUIDs,
                                         string         strFilename)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start PrintUser " + mGUIDs.ToString());
            }

            // Store UserManagement Object Model
            mUserMgmt = pUserMgmt;

            // Find all Groups/Users
            mUserMgmt.FindUsers_Internal("*", "*", "*");
            // The returned arrays are discarded. These broad lookups, which use * for every
            // pattern, run against the model before ProcessUser starts reading users, groups and
            // projects from it.
            mUserMgmt.FindGroups_Internal("*", "*");
            mUserMgmt.FindProjects_Internal("*", "*");
            // Ensure maps are loaded
            GeoMap[] ms = mUserMgmt.FindMaps_Internal("*", "*");
            // Only the Layers_Internal property is read; the local variable is never used
            // afterwards.
            foreach (GeoMap m in ms)
            {
                GeoLayer[] ls = m.Layers_Internal;
            }

            //Create a arraylist from the user provided projectguids
            ArrayList mProjectGUIDs = new ArrayList(pProjectGUIDs); 

            // Find XSL Template
            string strTempXSLFile = GeoException.GetExceptionName(GeoException.C_USER_EXPORT_XSL_FILE, false);

            // Create XmlTextWrite
            try
            {
                // Same creation and error handling as in PrintLayers; only the stylesheet key
                // differs.
                mWriter = new XmlTextWriter(strFilename, System.Text.Encoding.UTF8);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(GeoException.GetExceptionName(GeoException.A_FILE_EXPORT_ERROR, exp.Message));
                }
                throw new GeoException(GeoException.A_FILE_EXPORT_ERROR, strFilename, exp.Message);
            }

            mWriter.Formatting = Formatting.Indented;
            mWriter.WriteStartDocument();
            mWriter.WriteComment("This XML was generated by JalsaTix UserManagement Admin Web");
            // The stylesheet is looked up under the user-export key, so this report is rendered
            // with a different XSL than the group or project reports.
            mWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"../Templates/" + strTempXSLFile + "\"");
            
            mWriter.WriteStartElement(T_GEO_EXPORT);

            // Write current timestamp
            mWriter.WriteStartElement(T_GEO_EXPORT_TIMESTAMP);
            mWriter.WriteString(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            mWriter.WriteEndElement();

            // Loop throug GUIDs
            for (int i = 0; i < mGUIDs.Length; i++)
            {
                // Each user is looked up by GUID inside ProcessUser. A group shared by several
                // users is written again in full under each of them.
                ProcessUser(mGUIDs[i], mProjectGUIDs);
            }

            mWriter.WriteEndElement();
            mWriter.WriteEndDocument();
            mWriter.Close();

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End PrintUser " + mGUIDs.ToString());
            }

            return strFilename;
        }

        /// <summary>
        /// This method prints a xml file which displays the effective rights for the
        /// groups defined in mGUIDs.
        /// </summary>
        /// <param name="pUserMgmt">UserManagement Object Model</param>
        /// <param name="mGUIDs">Guids of Groups which should be displayed</param>
        /// <param name="pProjectGUIDs">Guids of Projects which should be displayed</param>
        /// <param name="strFilename">Target Filename</param>
        /// <returns>Return the filename with the effective rights.</returns>
        internal static string PrintGroup(GeoUserMgmt   pUserMgmt,
                                          string[]      mGUIDs,
                                          string[]      pProjectGUIDs,
                                          string        strFilename,
                                          bool          bPrintUserInformation)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start PrintGroup " + mGUIDs.ToString());
            }

            // Store UserManagement Object Model
            mUserMgmt = pUserMgmt;

            //Create a arraylist from the user provided projectguids
            ArrayList mProjectGUIDs = new ArrayList(pProjectGUIDs);

            // Find XSL Template
            string strTempXSLFile = GeoException.GetExceptionName(GeoException.C_GROUP_EXPORT_XSL_FILE, false);

            // Create XmlTextWrite
            try
            {
                mWriter = new XmlTextWriter(strFilename, System.Text.Encoding.UTF8);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(GeoException.GetExceptionName(GeoException.A_FILE_EXPORT_ERROR, exp.Message));
                }
                throw new GeoException(GeoException.A_FILE_EXPORT_ERROR, strFilename, exp.Message);
            }

            mWriter.Formatting = Formatting.Indented;
            mWriter.WriteStartDocument();
            mWriter.WriteComment("This XML was generated by JalsaTix UserManagement Admin Web");
            mWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"../Templates/" + strTempXSLFile + "\"");
            
            mWriter.WriteStartElement(T_GEO_EXPORT);

            // Write current timestamp
            mWriter.WriteStartElement(T_GEO_EXPORT_TIMESTAMP);
            mWriter.WriteString(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            mWriter.WriteEndElement();
            
            // Loop through GUIDs
            for (int i = 0; i < mGUIDs.Length; i++)
            {
                // All five display flags are true, so each group shows its application profile,
                // filtered projects, permitted templates, tables and fields. Associated users are
                // added only when bPrintUserInformation is set.
                ProcessGroup(mUserMgmt.FindGroupByGUID_Internal(mGUIDs[i]), mProjectGUIDs, bPrintUserInformation,
                                                                                true, true, true, true, true);
            } 

            mWriter.WriteEndElement();
            mWriter.WriteEndDocument();
            mWriter.Close();

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End PrintGroup " + mGUIDs.ToString());
            }

            return strFilename;
        }

        /// <summary>
        /// This method prints a xml file which displays the effective rights for the
        /// projects defined in pProjectGUIDs.
        /// </summary>
        /// <param name="pUserMgmt">UserManagement Object Model</param>
        /// <param name="strFilename">Target Filename</param>
        /// <param name="pProjectGUIDs">Guids of Projects which should be displayed</param>
        /// <returns>Return the filename with the effective rights.</returns>
        internal static string PrintProject(GeoUserMgmt pUserMgmt, string strFilename, string[] pProjectGUIDs,
                                                                                       bool bPrintUserInformation)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start PrintProject " + pProjectGUIDs.ToString());
            }

            // Store UserManagement Object Model
            mUserMgmt = pUserMgmt;

            // Find XSL Template
            string strTempXSLFile = GeoException.GetExceptionName(GeoException.C_PROJECT_EXPORT_XSL_FILE, false);
 
            // Create XmlTextWrite
            try
            {
                // Same creation and error handling as in the other Print methods.
                mWriter = new XmlTextWriter(strFilename, System.Text.Encoding.UTF8);
            }
            catch (Exception exp)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(GeoException.GetExceptionName(GeoException.A_FILE_EXPORT_ERROR, exp.Message));
                }
                throw new GeoException(GeoException.A_FILE_EXPORT_ERROR, strFilename, exp.Message);
            }

            mWriter.Formatting = Formatting.Indented;
            mWriter.WriteStartDocument();
            mWriter.WriteComment("This XML was generated by JalsaTix UserManagement Admin Web");
            mWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"../Templates/" + strTempXSLFile + "\"");
   
            mWriter.WriteStartElement(T_GEO_EXPORT);

            // Write current timestamp
            mWriter.WriteStartElement(T_GEO_EXPORT_TIMESTAMP);
            mWriter.WriteString(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            mWriter.WriteEndElement();

            // Loop through projects
            for (int i = 0; i < pProjectGUIDs.Length; i++)
            {
                // Flags in order: map views, maps and project configuration off, groups on, users
                // per bPrintUserInformation, base maps off. With no group context, ProcessProject
                // lists the project's groups, each reduced to name, description and optionally
                // users.
                ProcessProject(mUserMgmt.FindProjectByGUID_Internal(pProjectGUIDs[i]),
                               null,
                               false, false, false, true,
                               bPrintUserInformation,
                               false);
            }

            mWriter.WriteEndElement();
            mWriter.WriteEndDocument();
            mWriter.Close();

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End PrintProject " + pProjectGUIDs.ToString());
            }

            return strFilename;
        }
        #endregion Internal Methods
      
        #region Private Methods
        /// <summary>
        /// Writes a GeoUser element with the user's name and login, followed by each of the user's
        /// groups. Associated users are not repeated inside those groups, because that would list
        /// the user again.
        /// </summary>
        private static void ProcessUser(string strGUID, ArrayList mProjectGUIDs)
        {
            mWriter.WriteStartElement(T_GEOUSER);

            // Find User by strGUID
            GeoUser mUser = mUserMgmt.FindUserByGUID_Internal(strGUID);

            // Write Username
            mWriter.WriteElementString(T_GEOUSER_NAME, mUser.Name);

            // Write Login
            mWriter.WriteElementString(T_GEOUSER_LOGIN, mUser.Login);

            // Write all associated groups to this user
            GeoGroup[] mGroups = mUser.Groups_Internal;
            foreach (GeoGroup mGroup in mGroups)
            {
                // Only the user-list flag is false; projects (filtered by mProjectGUIDs),
                // application profile, templates, tables and fields are all expanded.
                ProcessGroup(mGroup, mProjectGUIDs, false, true,  true, true, true, true);
            }
           
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes only name and login, with no rights; used to list a group's members inside the
        /// group element.
        /// </summary>
        private static void ProcessAssociatedUser(GeoUser mUser)
        {
            mWriter.WriteStartElement(T_GEOUSER);

            // Write Username
            mWriter.WriteElementString(T_GEOUSER_NAME, mUser.Name);

            // Write Login
            mWriter.WriteElementString(T_GEOUSER_LOGIN, mUser.Login);

            mWriter.WriteEndElement();
        }

        /// <summary>
        /// The group's children are written in a fixed order: Name, Description,
        /// ApplicationProfile, Projects, Templates, Users, Tables, Fields. mProjectGUIDs is read
        /// only when bDisplayProjects is true, which lets ProcessProject pass null together with
        /// that flag off.
        /// </summary>
        private static void ProcessGroup(GeoGroup mGroup, ArrayList mProjectGUIDs, bool bPrintUserInformation, 
                                                          bool bDisplayProjects, 
                                                          bool bDisplayApplicationProfile, 
                                                          bool bDisplayTemplate,
                                                          bool bDisplayTables,
                                                          bool bDisplayFields)
        {
            // Begin Group settings
            mWriter.WriteStartElement(T_GEOGROUP);

            // Group Name
            mWriter.WriteElementString(T_GEOGROUP_NAME, mGroup.Name);

            // Group Description
            mWriter.WriteElementString(T_GEOGROUP_DESCRIPTION, mGroup.Description);

            // Process Application Profile
            if (bDisplayApplicationProfile && mGroup.ApplicationProfile_Internal != null)
            {
                // A group without an application profile writes no profile element at all.
                ProcessApplicationProfile(mGroup.ApplicationProfile_Internal);
            }

            // Process Projects of the group
            if (bDisplayProjects)
            {
                GeoProject[] mProjects = mGroup.Projects_Internal;
                for (int i = 0; i < mProjects.Length; i++)
                {
                    // An empty filter list means every project. For example, if a group has
                    // projects A, B and C, an empty list writes all three, while a list holding
                    // only B's GUID writes just B. Matching uses ArrayList.Contains, so a project
                    // GUID must equal a listed value.
                    if (mProjectGUIDs.Count > 0)
                    {
                        if (mProjectGUIDs.Contains(mProjects[i].GUID))
                        {
                            // Inside a group the project shows its map views, maps, configuration
                            // and base maps for that group. Its groups and users stay off, which
                            // prevents recursing back into ProcessGroup.
                            ProcessProject(mProjects[i],
                                            mGroup,
                                            true, true,true, false, false, true);
                        }
                    }
                    else
                    {
                        ProcessProject(mProjects[i],
                                        mGroup,
                                        true, true, true, false, false, true);

                    }
                }
            }

            if (bDisplayTemplate)
            {
                // Process Templates
                GeoTemplate[] mTemplates = mUserMgmt.FindTemplates_Internal("");
                // All templates returned by the lookup are checked, and only those with a
                // permission for this group are written.
                for (int i = 0; i < mTemplates.Length; i++)
                {
                    if (mTemplates[i].hasPermission_Internal(mGroup))
                    {
                        // ProcessTemplate reads the group's permission without checking for it
                        // first, so it relies on the hasPermission_Internal test just above.
                        ProcessTemplate(mTemplates[i], mGroup);
                    }
                }
            }

            if (bPrintUserInformation)
            {
                // Process Associated Users
                foreach (GeoUser mUser in mGroup.Users_Internal)
                {
                    // Each member is written with name and login only.
                    ProcessAssociatedUser(mUser);
                }
            }

            if (bDisplayTables)
            {
                // Process Tables
                GeoTable[] mTables = mUserMgmt.FindTables_Internal(mGroup, true);
                foreach (GeoTable mTable in mTables)
                {
                    // The tables come from FindTables_Internal with this group and true; each is
                    // written with this group's table permission.
                    ProcessTable(mTable, mGroup);
                }
            }

            if (bDisplayFields)
            {
                // Fields assigned to the group
                // First run FindFieldClasses and then search for the field permission
                // First query all feature classes all all data sources
                mUserMgmt.FindFeatureClasses_Internal("", "", "");
                // This list gathers the distinct feature classes, in first-seen order, that have
                // at least one field permission for the group. It is then used so that each
                // class's fields are written once.
                ArrayList featureClasses = new ArrayList();
                // Gather all feature classes
                foreach (GeoFieldPermission mFieldPermission in mUserMgmt.FindFieldPermissions_Internal(mGroup))
                {
                    // Contains uses Equals, so two permissions on fields of the same feature class
                    // add that class only once.
                    if (!featureClasses.Contains(mFieldPermission.Field.FeatureClass)) {
                        featureClasses.Add(mFieldPermission.Field.FeatureClass);
                    }
                }
                // Iterate over the found feature classes and find the fields
                for (int p = 0; p < featureClasses.Count; p++)
                {
                    // For every collected class, Field_Internal(mGroup, true) supplies the fields
                    // written with their permissions.
                    GeoField[] fields = ((GeoFeatureClass)featureClasses[p]).Field_Internal(mGroup, true);
                    foreach (GeoField mField in fields)
                    {
                        ProcessField(mField, mGroup);
                    }
                }
            }

            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Roles are regrouped under their applications. For example, roles R1 (app X), R2 (app Y)
        /// and R3 (app X) give applications X then Y, in first-seen order; X lists R1 and R3, and Y
        /// lists R2.
        /// </summary>
        private static void ProcessApplicationProfile(GeoApplicationProfile mProfile)
        {
            mWriter.WriteStartElement(T_GEOAPPLICATIONPROFILE);

            // Profile Name
            mWriter.WriteElementString(T_GEOAPPLICATIONPROFILE_NAME, mProfile.Name);

            // Profile Description
            mWriter.WriteElementString(T_GEOAPPLICATIONPROFILE_DESCRIPTION, mProfile.Description);
            
            // Process Application Roles
            GeoApplicationRole[] mProfileApplicationRoles = mProfile.ApplicationRoles_Internal;

            //Fill an Arraylist with all applications from the profile
            ArrayList mProfileApplications = new ArrayList(mProfileApplicationRoles.Length);
            for (int i = 0; i < mProfileApplicationRoles.Length; i++)
            {
                // The first pass builds the distinct list of applications, so each GeoApplication
                // element is written once even when several roles share it.
                if (!mProfileApplications.Contains(mProfileApplicationRoles[i].Application))
                {
                    mProfileApplications.Add(mProfileApplicationRoles[i].Application);
                }
            }

            //Iterate over the applications, to order the roles by their applications
            for (int i = 0; i < mProfileApplications.Count; i++)
            {
                GeoApplication mApplication = (GeoApplication)mProfileApplications[i];
                mWriter.WriteStartElement(T_GEOAPPLICATION);

                // Application Name
                mWriter.WriteElementString(T_GEOAPPLICATION_NAME, mApplication.Name);

                // Application Description
                mWriter.WriteElementString(T_GEOAPPLICATION_DESCRIPTION, mApplication.Description);

                for (int j = 0; j < mProfileApplicationRoles.Length; j++ )
                {
                    // Matching here uses reference identity, so a role is listed under an
                    // application only when its Application is the same object that was added to
                    // the list.
                    if ((object)mApplication == (object)mProfileApplicationRoles[j].Application)
                    {
                        // Each matching role is written with its name, description and all of its
                        // access flags.
                        ProcessApplicationRoles(mProfileApplicationRoles[j]);
                    }
                }
                mWriter.WriteEndElement();
                
            }
            mWriter.WriteEndElement();
        }

        private static void ProcessApplicationRoles(GeoApplicationRole mRole)
        {
            mWriter.WriteStartElement(T_GEOAPPLICATIONROLE);

            // Role Name
            mWriter.WriteElementString(T_GEOAPPLICATIONROLE_NAME, mRole.Name);

            // Role Description
            mWriter.WriteElementString(T_GEOAPPLICATIONROLE_DESCRIPTION, mRole.Description);

            // AccessFlags
            GeoApplicationAccessFlag[] mFlags = mRole.AccessFlags_Internal;
            foreach (GeoApplicationAccessFlag mFlag in mFlags)
            {
                // Every access flag of the role becomes its own element, holding name and
                // description only.
                ProcessApplicationRoleAccessFlags(mFlag);
            }

            mWriter.WriteEndElement();
        }

        private static void ProcessApplicationRoleAccessFlags(GeoApplicationAccessFlag mFlag)
        {
            mWriter.WriteStartElement(T_GEOAPPLICATIONACCESSFLAG);

            // Flag Name
            mWriter.WriteElementString(T_GEOAPPLICATIONACCESSFLAG_NAME, mFlag.Name);

            // Flag Description
            mWriter.WriteElementString(T_GEOAPPLICATIONACCESSFLAG_DESCRIPTION, mFlag.Description);
            
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoMapView with name and description. The Restrict value appears only when the
        /// view has a permission for the group, so a view without one shows no restriction element
        /// rather than a default.
        /// </summary>
        private static void ProcessMapView(GeoMapView mMapView, GeoGroup mGroup)
        {
            // Begin Project MapView settings
            mWriter.WriteStartElement(T_GEOAMAPVIEW);

            // Mapview Name
            mWriter.WriteElementString(T_GEOAMAPVIEW_NAME, mMapView.Name);

            // Mapview Description
            mWriter.WriteElementString(T_GEOAMAPVIEW_DESCRIPTION, mMapView.Description);

            // Mapview Permission
            if (mMapView.hasPermission_Internal(mGroup))
            {
                // Permission_Internal is called only after hasPermission_Internal returns true for
                // the group.
                mWriter.WriteElementString(T_GEOAMAPVIEWPERMISSION_RESTRICT, mMapView.Permission_Internal(mGroup).Restrict.ToString());
            }

            mWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Writes a GeoProject: name and description, then, depending on the flags, configuration,
        /// maps, map views, groups and base maps, in that order. Groups are listed only without a
        /// group context and base maps only with one, so the two never appear together.
        /// </summary>
        private static void ProcessProject(GeoProject mProject,
                                           GeoGroup mGroup,
                                           bool bDisplayMapView,
                                           bool bDisplayMaps,
                                           bool bDisplayProjectConfiguration,
                                           bool bDisplayGroup,
                                           bool bDisplayUser,
                                           bool bDisplayBaseMap)
        {
            // Start GeoProject
            mWriter.WriteStartElement(T_GEOPROJECT);

            // Name and description are always written, whatever the flags.
            mWriter.WriteElementString(T_GEOPROJECT_NAME, mProject.Name);
            mWriter.WriteElementString(T_GEOPROJECT_DESCRIPTION, mProject.Description);

            // Project Configuration
            if (bDisplayProjectConfiguration)
            {
                try
                {
                    // The configuration is fetched for the given group. Only ProcessGroup turns
                    // this flag on, and it always passes a group.
                    ProcessProjectConfiguration(mProject.ProjectConfiguration_Internal(mGroup));
                }
                catch (GeoException)
                {
                }
            }

            if (bDisplayMaps)
            {
                // Maps
                GeoMap[] mMaps = mProject.Maps_Internal;
                foreach (GeoMap mMap in mMaps)
                {
                    // A null layer list makes ProcessMap write every layer of the map. The group
                    // decides whether map and layer permissions are shown for that group alone.
                    ProcessMap(mMap, mGroup, null);
                }
            }

            if (bDisplayMapView)
            {
                // Map views
                GeoMapView[] mMapViews = mProject.MapViews_Internal;
                foreach (GeoMapView mMapView in mMapViews)
                {
                    ProcessMapView(mMapView, mGroup);
                }
            }

            // Groups are listed only when the project is the root of the report. Under a group,
            // listing the project's groups again would repeat group data inside a group.
            if (bDisplayGroup && mGroup == null)
            {
                // Groups
                GeoGroup[] mGroups = mProject.Groups_Internal;
                foreach (GeoGroup mGroup2 in mGroups)
                {
                    // Passing null as the project list is valid because bDisplayProjects is false,
                    // so ProcessGroup never reads the list; every other expansion is off except
                    // the optional user list.
                    ProcessGroup(mGroup2, null, bDisplayUser,
                                                false, 
                                                false,
                                                false,
                                                false, 
                                                false);

                }
            }
       
            // Base maps need a group because their permission lookups take one; without a group
            // context they are not written.
            if (bDisplayBaseMap && mGroup != null)
            {
                // Base maps
                GeoBaseMap[] mBaseMaps = mProject.BaseMaps_Internal;
                foreach (GeoBaseMap mBaseMap in mBaseMaps)
                {
                    ProcessBaseMap(mBaseMap, mGroup);
                }
            }

            // End GeoProject
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoTemplate with name, type, this group's DenyAccess value and the names of its
        /// maps. Callers must first check hasPermission_Internal for the group, because the
        /// permission is read here without a check.
        /// </summary>
        private static void ProcessTemplate(GeoTemplate mTemplate, GeoGroup mGroup)
        {
            // Template
            mWriter.WriteStartElement(T_GEOTEMPLATE);

            mWriter.WriteElementString(T_GEOTEMPLATE_NAME, mTemplate.Name);
            mWriter.WriteElementString(T_GEOTEMPLATE_TYPE, mTemplate.Type.ToString());

            // Template Permission
            mWriter.WriteStartElement(T_GEOTEMPLATEPERMISSION);
            // The DenyAccess element sits inside its own GeoTemplatePermission wrapper.
            mWriter.WriteElementString(T_GEOTEMPLATEPERMISSION_DENYACCESS, mTemplate.Permission_Internal(mGroup).DenyAccess.ToString());
            mWriter.WriteEndElement();

            // Maps
            foreach (GeoMap mMap in mTemplate.Maps_Internal)
            {
                // Each map gets a wrapper element holding only its name; no map permissions are
                // written here.
                mWriter.WriteStartElement(T_GEOTEMPLATE_MAP);
                mWriter.WriteElementString(T_GEOTEMPLATE_MAP_NAME, mMap.Name);
                mWriter.WriteEndElement();
            }

            // End GeoTemplate
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoTable with name, description and optional data source name, then a
        /// GeoTablePermission element holding seven permission values and an optional filter.
        /// </summary>
        private static void ProcessTable(GeoTable mTable, GeoGroup mGroup)
        {
            // Table
            mWriter.WriteStartElement(T_GEOTABLE);
            mWriter.WriteElementString(T_GEOTABLE_NAME, mTable.Name);
            mWriter.WriteElementString(T_GEOTABLE_DESCRIPTION, mTable.Description);
            GeoDataSource mDataSource = mTable.DataSource_Internal;
            if (mDataSource != null)
            {
                mWriter.WriteElementString(T_GEOTABLE_DATASOURCE_NAME, mDataSource.Name);
            }
            

            // Table Permission
            mWriter.WriteStartElement(T_GEOTABLEPERMISSION);
            // The permission is fetched once and each GeoTablePermissionType value is written
            // under its own element name.
            GeoTablePermission mTablePermission = mTable.Permission_Internal(mGroup);
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANVIEW, mTablePermission.Permission(GeoTablePermissionType.View).ToString());
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANQUERYATTR, mTablePermission.Permission(GeoTablePermissionType.QueryAttribute).ToString());
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANSELECTSPATIAL, mTablePermission.Permission(GeoTablePermissionType.Select).ToString());
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANEDIT, mTablePermission.Permission(GeoTablePermissionType.ModifyObject).ToString());
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANQUERYINFO, mTablePermission.Permission(GeoTablePermissionType.QueryMetaInfo).ToString());
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANCREATE, mTablePermission.Permission(GeoTablePermissionType.CreateObject).ToString());
            mWriter.WriteElementString(T_GEOTABLEPERMISSION_CANDELETE, mTablePermission.Permission(GeoTablePermissionType.DeleteObject).ToString());

            // A query filter is written as GeoQueryFilter and an extent filter as
            // GeoSpatialFilter. Any other filter type, or no filter, adds nothing to the
            // permission element.
            GeoFilter filter = mTablePermission.Filter_Internal;
            if (filter != null)
            {
                if (filter is GeoQueryFilter)
                {
                    ProcessQueryFilter((GeoQueryFilter) filter);
                }
                else if (filter is GeoExtentFilter)
                {
                    ProcessExtentFilter((GeoExtentFilter)filter, T_SPATIALFILTER);
                }
            }

            // End GeoTablePermission
            mWriter.WriteEndElement();

            // End GeoTable
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoBaseMap with name and description. The GeoBaseMapPermission block with
        /// Restrict is added only when the base map has a permission for the group.
        /// </summary>
        private static void ProcessBaseMap(GeoBaseMap mBaseMap, GeoGroup mGroup)
        {
            mWriter.WriteStartElement(T_GEOBASEMAP);

            mWriter.WriteElementString(T_GEOBASEMAP_NAME, mBaseMap.Name);
            mWriter.WriteElementString(T_GEOBASEMAP_DESCRIPTION, mBaseMap.Description);

            if (mBaseMap.hasPermission_Internal(mGroup))
            {
                // BaseMap Permission
                mWriter.WriteStartElement(T_GEOBASEMAPPERMISSION);
                GeoBaseMapPermission mPermission;
                mPermission = mBaseMap.Permission_Internal(mGroup);
                mWriter.WriteElementString(T_GEOBASEMAPPERMISSION_RESTRICT, mPermission.Restrict.ToString());
                mWriter.WriteEndElement();
            }
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoField with name, description and optional feature class name, then a
        /// GeoFieldPermission holding this group's read and write flags.
        /// </summary>
        private static void ProcessField(GeoField mField, GeoGroup mGroup)
        {
            mWriter.WriteStartElement(T_GEOFIELD);
            mWriter.WriteElementString(T_GEOFIELD_NAME, mField.Name);
            mWriter.WriteElementString(T_GEOFIELD_DESCRIPTION, mField.Description);
            GeoFeatureClass mFeatureClass = mField.FeatureClass;
            if (mFeatureClass != null)
            {
                mWriter.WriteElementString(T_GEOFIELD_FEATURECLASS_NAME, mFeatureClass.Name);
            }


            // Field Permission
            mWriter.WriteStartElement(T_GEOFIELDPERMISSION);
            // The permission is read directly, without a hasPermission_Internal test; ProcessGroup
            // only calls this method for fields returned by Field_Internal for this group.
            GeoFieldPermission mFieldPermission = mField.Permission_Internal(mGroup);
            mWriter.WriteElementString(T_GEOFIELDPERMISSION_CANREAD, mFieldPermission.CanRead.ToString());
            mWriter.WriteElementString(T_GEOFIELDPERMISSION_CANWRITE, mFieldPermission.CanWrite.ToString());
            mWriter.WriteEndElement();

            // End GeoField
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoProjectConfiguration containing whichever of the spatial filter, initial
        /// spatial filter and print profile are set, in that order. If none are set, the element is
        /// empty.
        /// </summary>
        private static void ProcessProjectConfiguration(GeoProjectConfiguration mConfig)
        {
            mWriter.WriteStartElement(T_GEOPROJECTCONFIG);

            GeoExtentFilter mFilter;

            // The same local is reused for both extent filters; each one is written only if it is
            // non-null, so a configuration can have either, both or neither.
            mFilter = mConfig.ExtFilter_Internal;
            if (mFilter != null)
            {
                ProcessExtentFilter(mFilter, T_SPATIALFILTER);
            }
            mFilter = mConfig.ExtFilterInit_Internal;
            if (mFilter != null)
            {
                ProcessExtentFilter(mFilter, T_SPATIALFILTER_INIT);
            }

            GeoPrintProfile mPrintProfile = mConfig.PrintProfile_Internal;
            if (mPrintProfile != null)
            {
                ProcessPrintProfile(mPrintProfile);
            }
           
	        mWriter.WriteEndElement();
        }

        /// <summary>
        /// The caller picks the element name, and the content is always Name followed by MinX,
        /// MinY, MaxX and MaxY as text.
        /// </summary>
        private static void ProcessExtentFilter(GeoExtentFilter mFilter, string strFilterDetail)
        {

            mWriter.WriteStartElement(strFilterDetail);
            mWriter.WriteElementString(T_GEOFILTER_NAME, mFilter.Name);
            // Bounds are written in X-min, Y-min, X-max, Y-max order, which differs from the order
            // the constants are declared in.
            mWriter.WriteElementString(T_GEOFILTER_MINX, mFilter.MinX.ToString());
            mWriter.WriteElementString(T_GEOFILTER_MINY, mFilter.MinY.ToString());
            mWriter.WriteElementString(T_GEOFILTER_MAXX, mFilter.MaxX.ToString());
            mWriter.WriteElementString(T_GEOFILTER_MAXY, mFilter.MaxY.ToString());
            mWriter.WriteEndElement();

        }

        /// <summary>
        /// Writes a GeoPrintProfile with name, description and one GeoProperty element per entry of
        /// the profile's property table.
        /// </summary>
        private static void ProcessPrintProfile(GeoPrintProfile mProfile)
        {
            mWriter.WriteStartElement(T_GEOPRINTPROFILE);

            // Profile Name
            mWriter.WriteElementString(T_GEOPRINTPROFILE_NAME, mProfile.Name);

            // Profile Description
            mWriter.WriteElementString(T_GEOPRINTPROFILE_DESCRIPTION, mProfile.Description);
            // Hashtable enumeration order is not defined, so the order of the properties in the
            // file can differ from export to export.
            Hashtable mProperties = mProfile.GetProperties_Internal();
	        if (mProperties.Count > 0)
	        {
		        IDictionaryEnumerator enumerator = mProperties.GetEnumerator();
		        // Iterate through the collection.
                while (enumerator.MoveNext())
                {
                    mWriter.WriteStartElement(T_GEOPROPERTIES);
                    // Keys and values are cast to String, so a non-string entry in the table
                    // throws InvalidCastException and stops the export.
                    mWriter.WriteElementString(T_GEOPROPERTIES_KEY, (String) enumerator.Key);
                    mWriter.WriteElementString(T_GEOPROPERTIES_VALUE, (String) enumerator.Value);
                    mWriter.WriteEndElement();
                }
	        }
            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoMap with name, description, the group's map permission when there is one,
        /// and its layers. A null mLayerGUIDs means all layers; a list, even an empty one,
        /// restricts output to the layers whose GUIDs it contains.
        /// </summary>
        private static void ProcessMap(GeoMap mMap, GeoGroup mGroup, List<String> mLayerGUIDs)
        {
            // Begin Project Map settings
            mWriter.WriteStartElement(T_GEOMAP);

            // Map Name
            mWriter.WriteElementString(T_GEOMAP_NAME, mMap.Name);

            // Map Description
            mWriter.WriteElementString(T_GEOMAP_DESCRIPTION, mMap.Description);

            // Map Permission
            if (mGroup != null && mMap.hasPermission_Internal(mGroup))
            {
                // Restrict, FilterName and FilterWhereClause are written together. FilterName is
                // empty when there is no filter, and the where clause is empty unless the filter
                // is a query filter.
                mWriter.WriteElementString(T_GEOMAP_PERMISSION_RESTRICT, mMap.Permission_Internal(mGroup).Restrict.ToString());
                GeoFilter mFilter = mMap.Permission_Internal(mGroup).Filter_Internal;
                mWriter.WriteElementString(T_GEOMAP_PERMISSION_FILTER, mFilter == null ? "" : mFilter.Name);
                // For example, an extent filter named E1 gives FilterName E1 and an empty
                // FilterWhereClause, while a query filter writes its WhereClause.
                mWriter.WriteElementString(T_GEOMAP_PERMISSION_FILTER_WHERE_CLAUSE, (mFilter is GeoQueryFilter) ? ((GeoQueryFilter)mFilter).WhereClause : "");
            }

            // Process Layers
            GeoLayer[] mLayers = mMap.Layers_Internal;
            for (int j = 0; j < mLayers.Length; j++)
            {
                // This inverts the project rule in ProcessGroup: there an empty list means
                // everything, while here only null does.
                if (mLayerGUIDs != null)
                {
                    if (mLayerGUIDs.Contains(mLayers[j].GUID))
                    {
                        ProcessLayer(mLayers[j], mGroup);
                    }
                }
                else
                {
                    ProcessLayer(mLayers[j], mGroup);
                }
            }

            mWriter.WriteEndElement();
        }

        /// <summary>
        /// With a group, only that group's permission on the layer is written, and only if one
        /// exists. Without a group, every permission on the layer is written, each naming its own
        /// group.
        /// </summary>
        private static void ProcessLayer(GeoLayer mLayer, GeoGroup mGroup)
        {
            // A GeoException anywhere inside skips the rest of this layer so that the other layers
            // still export. The GeoLayer element is closed on both paths.
            mWriter.WriteStartElement(T_GEOLAYER);
            try
            {

                // Layer Name
                mWriter.WriteElementString(T_GEOLAYER_NAME, mLayer.Name);

                // Layer Description
                mWriter.WriteElementString(T_GEOLAYER_DESCRIPTION, mLayer.Description);

                // Layer Index
                mWriter.WriteElementString(T_GEOLAYER_INDEX, mLayer.Index);

                // Layer IsFilter
                mWriter.WriteElementString(T_GEOLAYER_ISFILTERLAYER, mLayer.IsFilterLayer.ToString());

                // Layer FeatureClass
                mWriter.WriteElementString(T_GEOLAYER_FEATURECLASS_NAME, (mLayer.FeatureClass_Internal == null) ? "" : mLayer.FeatureClass_Internal.Name);

                //Determine if we want to show a spzific group permission
                if (mGroup != null)
                {
                    if (mLayer.hasPermission_Internal(mGroup))
                    {
                        // Permission_Internal is called only after hasPermission_Internal confirms
                        // a permission for the group.
                        ProcessLayerPermission(mLayer.Permission_Internal(mGroup));
                    }
                }
                else //no group -> display all that are defined
                {
                    // Without a group context the layer shows all its permissions, one
                    // GeoLayerPermission element per group.
                    foreach (GeoLayerPermission mPermission in mLayer.Permissions_Internal)
                    {
                        ProcessLayerPermission(mPermission);
                    }
                }

                // This closes GeoLayer on the success path. The catch block below closes it
                // otherwise.
                mWriter.WriteEndElement();
            }
            catch (GeoException)
            {
                //Close the layer, go on to process other layers.
                mWriter.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Writes a GeoLayerPermission with the group's name, an optional filter, then one element
        /// per GeoLayerPermissionType member holding that permission's value as text.
        /// </summary>
        private static void ProcessLayerPermission(GeoLayerPermission mPermission)
        {
            mWriter.WriteStartElement(T_GEOLAYERPERMISSION);

            // Group Name
            mWriter.WriteElementString(T_GEOLAYER_GROUPNAME, mPermission.Group_Internal.Name);

            GeoFilter mFilter = mPermission.Filter_Internal;
            if (mFilter != null)
            {
                // An extent filter is written as GeoExtentFilter and a query filter as
                // GeoQueryFilter; other filter types write nothing.
                if (mFilter is GeoExtentFilter)
                {
                    ProcessExtentFilter((GeoExtentFilter) mFilter, T_GEOEXTENTFILTER);
                }
                else if (mFilter is GeoQueryFilter)
                {
                    ProcessQueryFilter((GeoQueryFilter) mFilter);
                }
            }

            // Permissions
            foreach (string name in Enum.GetNames(typeof(GeoLayerPermissionType)))
            {
                // Enum.GetNames returns the member names sorted by their values, and Parse turns
                // each name back into the value passed to Permission.
                GeoLayerPermissionType mType = (GeoLayerPermissionType)Enum.Parse(typeof(GeoLayerPermissionType), name);
                // Element names come straight from the enum member names, so adding, removing or
                // renaming a GeoLayerPermissionType member changes the elements written for every
                // layer permission.
                mWriter.WriteElementString(name, mPermission.Permission(mType).ToString());
            }

            mWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes a GeoQueryFilter with name and where clause, followed by the same four bounds, in
        /// the same order, as an extent filter.
        /// </summary>
        private static void ProcessQueryFilter(GeoQueryFilter mFilter)
        {
            mWriter.WriteStartElement(T_GEOQUERYFILTER);
            mWriter.WriteElementString(T_GEOFILTER_NAME, mFilter.Name);
            mWriter.WriteElementString(T_GEOFILTER_WHERE, mFilter.WhereClause);
            mWriter.WriteElementString(T_GEOFILTER_MINX, mFilter.MinX.ToString());
            mWriter.WriteElementString(T_GEOFILTER_MINY, mFilter.MinY.ToString());
            mWriter.WriteElementString(T_GEOFILTER_MAXX, mFilter.MaxX.ToString());
            mWriter.WriteElementString(T_GEOFILTER_MAXY, mFilter.MaxY.ToString());
            mWriter.WriteEndElement();

        }
        #endregion Private Methods
    }
}
