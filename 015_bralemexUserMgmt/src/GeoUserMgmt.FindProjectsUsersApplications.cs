using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
    public partial class GeoUserMgmt
    {
        #region GeoProject

        /**
        * Find the Project with the matching search criteria
        * @param pName The Name of the GeoProject, might contain wildcards
        * @param pDescription The stored Description of the GeoProject, might contain wildcards
        * @return All GeoProjects which match the Searchcriteria, or an empty Array, when no Projects found that meet the Searchcriteria
        * @throws GeoException
        */
        internal GeoProject[] FindProjects_Internal(string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindProjects");
            if (logger.IsDebugEnabled) logger.Debug("SearchstringName: " + pName);
            if (logger.IsDebugEnabled) logger.Debug("SearchstringDescription: " + pDescription);

            // Null or empty criteria become "*" so they match every project rather than acting as
            // a literal empty search term. Example: FindProjects_Internal(null, "road*") searches
            // name "*" and description "road*".
            if ((pName == null) || (pName.Equals(""))) { pName = "*"; }
            if ((pDescription == null) || (pDescription.Equals(""))) { pDescription = "*"; }

            try
            {
                // The exception is rethrown unchanged to the caller; this method does not catch
                // anything for its own handling.
                return GeoConnector.FindGeoProjects(pName, pDescription, "", "", "", false, GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission).Values.ToArray<GeoProject>();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /**
        * Find the Templates matching the group permisson and the wheter the GeoTemplatePermission exists
        * @param pGroup The Group
        * @param pWhereGeoTemplatePermissionforGroupExists Boolean true means it also searches for the geotemplates without entry. false searches for templates without permission
        * @return All GeoTemplates with the searchcriteria, an empty Array if none was found.
        * @throws GeoException
        */
        public GeoTemplate[] FindTemplates(GeoGroup pGroup, bool pWhereGeoTemplatePermissionforGroupExists)
        {
            try
            {
                // Each public method opens the connection, calls the _Internal variant, and closes
                // the connection in finally, even when the lookup throws. The _Internal methods
                // neither open nor close the connection, so several of them can run on one
                // connection that the caller already holds.
                CheckDBConnection();
                return FindTemplates_Internal(pGroup, pWhereGeoTemplatePermissionforGroupExists);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoTemplate[] FindTemplates_Internal(GeoGroup pGroup, bool pWhereGeoTemplatePermissionforGroupExists)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindTemplates (GeoGroup pGroup,bool pWhereGeoTemplatePermissionforGroupExists)");

            if (logger.IsInfoEnabled) logger.Debug("Gruppe: " + pGroup.GUID + " " + pGroup.Name);
            if (logger.IsInfoEnabled) logger.Debug("WhereGeoTemplatePermissionforGroupExists : " + pWhereGeoTemplatePermissionforGroupExists);


            // pGroup is passed to the connector as an object, but its GUID and Name are already
            // read in the log lines above, so a null group is not accepted here.
            IDictionary<string, GeoTemplate> lGeoTemplateList = GeoConnector.FindGeoTemplates("", "", 0, "", pGroup, pWhereGeoTemplatePermissionforGroupExists);

            if (logger.IsInfoEnabled) logger.Info("End FindTemplates");

            return lGeoTemplateList.Values.ToArray<GeoTemplate>();
        }
        /**
        * Findet das Projekt zum gegebenen Suchkriterium
        * @param pGroup Die Gruppe
        * @param pWhereGeoProjectConfigforGroupExists boolean wenn false dann wird nur nach geotemplates ohne entry gesucht 
        * @return Die GeoProjekte mit den Suchkriterien, oder ein leeres Array wenn keine GeoProjekte gefunden wurden
        * @throws GeoException
        */
        public GeoProject[] FindProjects(GeoGroup pGroup, bool pWhereGeoProjectConfigforGroupExists)
        {
            try
            {
                CheckDBConnection();
                // Without an explicit type, the search uses GeoProjectPermission, the same type
                // used by the name and GUID lookups.
                return FindProjects_Internal(pGroup, pWhereGeoProjectConfigforGroupExists, GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /**
        * Findet das Projekt zum gegebenen Suchkriterium
        * @param pGroup Die Gruppe
        * @param pWhereGeoProjectConfigforGroupExists boolean wenn false dann wird nur nach geotemplates ohne entry gesucht 
        * @param pGeoProjectPermissionType GeoProjectPermissionType
        * @return Die GeoProjekte mit den Suchkriterien, oder ein leeres Array wenn keine GeoProjekte gefunden wurden
        * @throws GeoException
        */
        public GeoProject[] FindProjects(GeoGroup pGroup, bool pWhereGeoProjectConfigforGroupExists, GeoProjectPermissionType pGeoProjectPermissionType)
        {
            try
            {
                CheckDBConnection();
                return FindProjects_Internal(pGroup, pWhereGeoProjectConfigforGroupExists, pGeoProjectPermissionType);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoProject[] FindProjects_Internal(GeoGroup pGroup, bool pWhereGeoProjectConfigforGroupExists, GeoProjectPermissionType pGeoProjectPermissionType)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindProjects (GeoGroup pGroup,bool pWhereGeoProjectConfigforGroupExists)");

            if (logger.IsInfoEnabled) logger.Debug("Gruppe: " + pGroup.GUID + " " + pGroup.Name);
            if (logger.IsInfoEnabled) logger.Debug("GroupExist : " + pWhereGeoProjectConfigforGroupExists);
            if (logger.IsInfoEnabled) logger.Debug("GeoProjectPermissionType: " + pGeoProjectPermissionType.ToString());

            // pGroup must not be null, because its GUID is read here and in the log lines above.
            // No other criteria are passed, so the group and the permission type alone select the
            // projects.
            IDictionary<string, GeoProject> lGeoProjectList = GeoConnector.FindGeoProjects("", "", "", "", pGroup.GUID, pWhereGeoProjectConfigforGroupExists, pGeoProjectPermissionType);

            if (logger.IsDebugEnabled) logger.Debug("return " + lGeoProjectList.Count + " Geoprojects");
            if (logger.IsInfoEnabled) logger.Info("End Projects");

            return lGeoProjectList.Values.ToArray<GeoProject>();
        }
        #endregion GeoProject


        #region GeoTemplate

        /**
        * Find the Map with the matching search criteria
        * @param pMapGUID the GUID of the GeoTemplate
        * @return All GeoMaps which match the Searchcriteria, or an empty Array, when no Maps found that meet the Searchcriteria
        * @throws GeoException
        */
        internal GeoTemplate[] FindTemplates_Internal(string pMapGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindTemplates_Internal");

            // A null GUID becomes "" and a group of null is passed along with it; no group
            // filtering is applied to this search.
            if (pMapGUID == null) pMapGUID = "";

            if (logger.IsDebugEnabled) logger.Debug("SearchstringMapGUID: " + pMapGUID);

            return GeoConnector.FindGeoTemplates("", "", 0, pMapGUID, null, false).Values.ToArray<GeoTemplate>();
        }

        #endregion GeoTemplate


        #region GeoProjectConfiguration

        /**
        * Receives the GeoProjectConfiguration from the the database corresponding to the GUID
        * @param pGUID The UUID of the GeoProjectConfig
        * @return The GeoProjectConfiguration
        * @throws GeoException
        */
        public GeoProjectConfiguration FindProjectConfigurationByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindProjectConfigurationByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoProjectConfiguration FindProjectConfigurationByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindProjectConfigurationsByGUID");
            // A missing GUID is rejected before the query, so the lookup always has a concrete
            // key.
            if ((pGUID == null) || (pGUID.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            IDictionary<string, GeoProjectConfiguration> lGeoProjectConfigurationList = GeoConnector.FindGeoProjectConfigurations(null, null, pGUID, "", "", "", "");

            // An empty result throws PC_NOT_FOUND rather than returning null. When there is more
            // than one match, the first value in the dictionary's enumeration order is returned.
            if (lGeoProjectConfigurationList.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End FindProjectConfigurationsByGUID : not found after Search");
                throw new GeoException(GeoException.PC_NOT_FOUND, pGUID);

            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindProjectConfigurationsByGUID : found after Search");
                return lGeoProjectConfigurationList.Values.First<GeoProjectConfiguration>();
            }
        }

        /**
        * Receives the list of GeoProjectConfigurations of a given GeoGroup from the database
        * @param pGroup The GeoGroup
        * @return The list of the GeoProjectConfigurations
        * @throws GeoException
        */
        public GeoProjectConfiguration[] FindProjectConfigurations(GeoGroup pGroup)
        {
            try
            {
                CheckDBConnection();
                return FindProjectConfigurations_Internal(pGroup);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoProjectConfiguration[] FindProjectConfigurations_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindProjectConfigurations");

            if (logger.IsDebugEnabled)
            {
                if (pGroup != null)
                {
                    logger.Debug("Searchgroup: " + pGroup.Name);
                }
                else
                {
                    logger.Debug("Searchgroup: <null>");
                }
            }

            // A null group is passed on as is; only the log statement above guards against null.
            IDictionary<string, GeoProjectConfiguration> lGeoProjectConfigurationList = GeoConnector.FindGeoProjectConfigurations(null, pGroup, "", "", "", "", "");

            if (logger.IsDebugEnabled) logger.Debug("return " + lGeoProjectConfigurationList.Count + " GeoProjects");
            if (logger.IsInfoEnabled) logger.Info("End FindProjectConfiguration");

            return lGeoProjectConfigurationList.Values.ToArray<GeoProjectConfiguration>();
        }

         /**
        * Receives the list of GeoProjectConfigurations of a given pPrintProfileGUID, pExtentFilterGUID and pGroupGUID from the database
        * @param pPrintProfileGUID GUID
        * @param pExtentFilterGUID GUID
        * @param pGroupGUID GUID
        * @param pMapViewGUID GUID
        * @return The list of the GeoProjectConfigurations
        * @throws GeoException
        */
        internal GeoProjectConfiguration[] FindProjectConfiguration_Internal(string pPrintProfileGUID, string pExtentFilterGUID, string pGroupGUID, string pMapViewGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindProjectConfigurations_internal");

            if (logger.IsDebugEnabled)
            {
                if (pPrintProfileGUID != null)
                {
                    logger.Debug("pPrintProfileGUID: " + pPrintProfileGUID);
                }
                else
                {
                    logger.Debug("pPrintProfileGUID: <null>");
                }
                if (pExtentFilterGUID != null)
                {
                    logger.Debug("pExtentFilterGUID: " + pExtentFilterGUID);
                }
                else
                {
                    logger.Debug("pExtentFilterGUID: <null>");
                }
                if (pGroupGUID != null)
                {
                    logger.Debug("pGroupGUID: " + pGroupGUID);
                }
                else
                {
                    logger.Debug("pGroupGUID: <null>");
                }

                if (pMapViewGUID != null)
                {
                    logger.Debug("pMapViewGUID: " + pMapViewGUID);
                }
                else
                {
                    logger.Debug("pMapViewGUID: <null>");
                }
            }

            // Nulls are turned into "" only after logging, so the debug log still shows "<null>"
            // for arguments that were never supplied.
            if (pPrintProfileGUID == null) pPrintProfileGUID = "";
            if (pExtentFilterGUID == null) pExtentFilterGUID = "";
            if (pGroupGUID == null) pGroupGUID = "";
            if (pMapViewGUID == null) pMapViewGUID = "";

            // When all four GUIDs are empty, an empty array is returned without any database
            // query. Without this, every filter would be empty and the search would not be
            // narrowed at all.
            if ((pGroupGUID.Equals("")) && (pExtentFilterGUID.Equals("")) && (pPrintProfileGUID.Equals("")) && (pMapViewGUID.Equals("")))
            {
                return new GeoProjectConfiguration[0];
            }

            IDictionary<string, GeoProjectConfiguration> lGeoProjectConfigurationList =
                GeoConnector.FindGeoProjectConfigurations(null, null, "", pPrintProfileGUID, pExtentFilterGUID, pGroupGUID, pMapViewGUID);

            if (logger.IsDebugEnabled) logger.Debug("return " + lGeoProjectConfigurationList.Count + " GeoProjectConfigurations");
            if (logger.IsInfoEnabled) logger.Info("End FindProjectConfiguration_internal");

            return lGeoProjectConfigurationList.Values.ToArray<GeoProjectConfiguration>();
        }
        #endregion GeoProjectConfiguration

        #region GeoUser
        /**
        * Find the User with the matching login and validate the password
        * @param pLogin The login of the GeoUser
        * @param pPassword The Password of the GeoUser
        * @return The GeoUser with the matching login and password
        * @throws GeoException
        */
        public GeoUser ValidateUser(string pLogin, string pPassword)
        {
            try
            {
                CheckDBConnection();
                return ValidateUser_Internal(pLogin, pPassword);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoUser ValidateUser_Internal(string pLogin, string pPassword)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindUser");
            if (logger.IsDebugEnabled) logger.Debug("SearchLogin: " + pLogin);

            // The name pattern is "*" so that only the login narrows the search; the final true is
            // passed unchanged to every user search in this file.
            IDictionary<string, GeoUser> lGeoUserList = GeoConnector.FindGeoUsers("*", pLogin, "", "", "", true);

            if (lGeoUserList.Count > 0)
            {
                foreach (GeoUser lUser in lGeoUserList.Values)
                {
                    // The login is a search pattern; only the account with this very login counts.
                    if (!string.Equals(lUser.Login, pLogin, StringComparison.OrdinalIgnoreCase)) continue;

                    // The first account with this login decides the outcome, because every
                    // branch below either returns or throws. Account status is checked before the password, so
                    // a deactivated or unverified account is rejected even when the password is
                    // right.
                    if (lUser.Status == GeoUser.StatusTypes.Deactivated)
                    {
                        if (logger.IsInfoEnabled) logger.Info("End FindUser->found but deactivated");
                        throw new GeoException(GeoException.U_USER_DEACTIVATED, pLogin);
                    }

                    if (lUser.Status == GeoUser.StatusTypes.EmailVerificationPending)
                    {
                        if (logger.IsInfoEnabled) logger.Info("End FindUser->found but Email activation pending");
                        throw new GeoException(GeoException.U_USER_EMAIL_NOT_VERIFIED, pLogin);
                    }

                    // The password is checked only after both status checks pass. A wrong password
                    // throws rather than returning null, so callers never get a user back without
                    // a matching password.
                    if (lUser.ValidatePassword(pPassword))
                    {
                        if (logger.IsInfoEnabled) logger.Info("End FindUser->found");
                        return lUser;
                    }
                    else
                    {
                        if (logger.IsInfoEnabled) logger.Info("End FindUser->wrong password");
                        throw new GeoException(GeoException.U_INVALID_PASSWORD, pLogin);
                    }
                }
                // Reached when no account found has exactly this login.
                if (logger.IsInfoEnabled) logger.Info("End FindUser->not found 2");
                throw new GeoException(GeoException.U_NOT_FOUND, pLogin);
            }
            else
            {
                // An unknown login raises U_NOT_FOUND, which is a different code from a wrong
                // password, so callers can tell the two cases apart.
                if (logger.IsInfoEnabled) logger.Info("End FindUser->not found");
                throw new GeoException(GeoException.U_NOT_FOUND, pLogin);
            }
        }

        /**
         * Finds Users  by a given LIKE pattern of the pName and pLogin parameters
         * @param pName The Name of the GeoUser
         * @param pLogin The Login of the GeoUser
         * @return all Users which matches the likeExpressions
         * @throws GeoException
         */
        public GeoUser[] FindUsers(string pName, string pLogin)
        {
            // The two-argument overload passes an empty token, which is widened to "*" in
            // FindUsers_Internal.
            return FindUsers(pName, pLogin, "");
        }
        public GeoUser[] FindUsers(string pName, string pLogin, string pToken)
        {
            try
            {
                CheckDBConnection();
                return FindUsers_Internal(pName, pLogin, pToken);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoUser[] FindUsers_Internal(string pName, string pLogin, string pToken)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindUsers");
            if (logger.IsDebugEnabled) logger.Debug("SearchName: " + pName);
            if (logger.IsDebugEnabled) logger.Debug("SearchLogin: " + pLogin);
            if (logger.IsDebugEnabled) logger.Debug("SearchToken: " + pToken);

            // Each empty criterion becomes "*", so FindUsers(name, login) with no token matches
            // any token.
            if ((pName == null) || (pName.Equals(""))) { pName = "*"; }
            if ((pLogin == null) || (pLogin.Equals(""))) { pLogin = "*"; }
            if ((pToken == null) || (pToken.Equals(""))) { pToken = "*"; }

            IDictionary<string, GeoUser> lGeoUserList = GeoConnector.FindGeoUsers(pName, pLogin, "", pToken, "", true);

            if (logger.IsDebugEnabled) logger.Debug("return " + lGeoUserList.Count + " GeoUsers");
            if (logger.IsInfoEnabled) logger.Info("End FindUsers");

            return lGeoUserList.Values.ToArray<GeoUser>();
        }

        /**
         * Find the Project with for a given GUID
         * @param pGUID The UUID from the GeoProject
         * @return The GeoProject
         * @throws GeoException
         */
        public GeoProject FindProjectByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindProjectByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoProject FindProjectByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindProjectbyGUID");

            // The GUID is checked before the query; a missing GUID throws A_NULLREFERENCE, and no
            // match throws P_NOT_FOUND, so this method never returns null.
            if (pGUID == null || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

            IDictionary<string, GeoProject> lGeoProjectList = GeoConnector.FindGeoProjects("", "", pGUID, "", "", false, GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission);

            if (lGeoProjectList.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End FindProjectbyGUID->not found");
                throw new GeoException(GeoException.P_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindProjectbyGUID->found");
                return lGeoProjectList.Values.First<GeoProject>();
            }
        }
        /**
        * Findet die DataSource zu einem gegebenen GUID
        * @param pGUID Die UUID von dem GeoDataSource
        * @return Die GeoDataSource
        * @throws GeoException
        */
        public GeoDataSource FindDataSourceByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindDataSourceByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoDataSource FindDataSourceByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindDataSourceByGUID");

            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

            // The GUID is logged before this check, so an empty or null argument still appears in
            // the debug log.
            if (pGUID == null || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            // Zero and "" leave the other criteria unset, so only the GUID narrows the search.
            IDictionary<string, GeoDataSource> lGeoDataSourceList = GeoConnector.FindGeoDataSource("", 0, pGUID);

            if (lGeoDataSourceList.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End FindDataSourceByGUID->null");
                throw new GeoException(GeoException.DS_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindDataSourceByGUID");
                return lGeoDataSourceList.Values.First<GeoDataSource>();
            }
        }

        /**
         * Find the User for the given GUID
         * @param pGUID The UUID from the GeoUser
         * @return The GeoUser
         * @throws GeoException
         */
        public GeoUser FindUserByGUID(string pGUID)
        {

            // The flag controls whether the finally block closes the connection. The GUID check
            // below throws before the flag is set, so an empty GUID never opens or closes a
            // connection.
            bool isConnected = false;
            try
            {
                if (logger.IsInfoEnabled) logger.Info("Start FindUserByGUID");

                if (pGUID == null || pGUID.Equals(""))
                {
                    throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
                }

                // The flag is set before CheckDBConnection, so CloseDBConnection still runs if
                // CheckDBConnection itself throws.
                isConnected = true;
                CheckDBConnection();
                return FindUserByGUID_Internal(pGUID);

            }
            finally
            {
                if (isConnected)
                {
                    CloseDBConnection();
                }
            }
        }
        internal GeoUser FindUserByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindUserByGUID_Internal");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

            // This repeats the public wrapper's check because internal callers can reach this
            // method without going through FindUserByGUID.
            if (pGUID == null || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            // All other criteria are "", unlike the "*" used by FindUsers, so the GUID alone
            // selects the user.
            IDictionary<string, GeoUser> lGeoUserList = GeoConnector.FindGeoUsers("", "", pGUID, "", "", true);
            if (lGeoUserList.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End GeoGroups->(Exception)");
                throw new GeoException(GeoException.U_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindUserByGUID_Internal -> User not found");
                return lGeoUserList.Values.First<GeoUser>();
            }
        }
        #endregion GeoUser

        #region GeoFilter
        /**
        * Findet den GeoFilter zur gegebenen GUID
        * @param pGUID Die GUID
        * @return Der GeoFilter
        * @throws GeoException
        */
        public GeoFilter FindFilterByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindFilterByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoFilter FindFilterByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindFilterByGUID_Internal");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);
            if (pGUID == null || pGUID.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }
            // Any match is accepted; when several filters are returned, the first enumerated one
            // is used.
            IDictionary<string, GeoFilter> lfilterList = GeoConnector.FindGeoFilter("", pGUID);

            if (logger.IsInfoEnabled) logger.Info("End FindFilterByGUID : " + lfilterList.Count.ToString());
            if (lfilterList.Count == 0)
            {
                throw new GeoException(GeoException.F_NOT_FOUND, pGUID);
            }
            return lfilterList.Values.First<GeoFilter>();
        }

        /**
        * Findet für die gegebenen Suchkriterien die GeoFilter
        * @param pName der Name
        * @return Die GeoFilter
        * @throws GeoException
        */
        public GeoFilter[] FindFilters(string pName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindFilters:Name");
            if (logger.IsDebugEnabled) logger.Debug("FilterName: " + pName);

            try
            {
                CheckDBConnection();

                // This line is logged before the lookup runs, so it appears even when
                // FindFilters_Internal throws.
                if (logger.IsInfoEnabled) logger.Info("End FindFilters:Name");
                return FindFilters_Internal(pName, 0);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        /**
        * Findet für die gegebenen Suchkriterien die GeoFilter
        * @param pName der Name
        * @param pType Der FilterTyp
        * @return Die GeoFilter
        * @throws GeoException
        */
        public GeoFilter[] FindFilters(string pName, GeoFilterType pType)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindFilters:Name,Type");
            if (logger.IsDebugEnabled) logger.Debug("FilterName: " + pName);
            if (logger.IsDebugEnabled) logger.Debug("Type: " + pType.ToString());
            try
            {
                CheckDBConnection();
                return FindFilters_Internal(pName, pType);
            }
            finally
            {
                // The end message is logged after the connection closes, on both the success path
                // and the exception path.
                CloseDBConnection();
                if (logger.IsInfoEnabled) logger.Info("End FindFilters:Name,Type");
            }
        }
        internal GeoFilter[] FindFilters_Internal(string pName, GeoFilterType pType)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindFilters:Name:Type");
            if (logger.IsDebugEnabled) logger.Debug("FilterName: " + pName);
            if (logger.IsDebugEnabled) logger.Debug("FilterType: " + pType.ToString());
            if ((pName == null) || (pName.Equals(""))) { pName = "*"; }
            IDictionary<string, GeoFilter> lGeoFilterList;
            // Zero is used as the "no type" value: the public FindFilters(string) passes 0, and
            // that selects the overload that searches by name only. Any other value also filters
            // by type.
            if (pType == 0)
            {
                lGeoFilterList = GeoConnector.FindGeoFilter(pName);
            }
            else
            {
                lGeoFilterList = GeoConnector.FindGeoFilter(pName, pType, "");
            }
            if (logger.IsDebugEnabled) logger.Debug("return " + lGeoFilterList.Count + " GeoFilters");
            if (logger.IsInfoEnabled) logger.Info("End FindFilters");
            return lGeoFilterList.Values.ToArray<GeoFilter>();
        }
        #endregion GeoFilter

        #region GeoApplicationAccessFlag
        /**
        * Find the ApplicationAccessFlag with the given GUID
        * @param pGUID GUID of the ApplicationAccessFlag
        * @return GeoApplicationAccessFlag
        * @throws GeoException
        */
        public GeoApplicationAccessFlag FindApplicationAccessFlagByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindApplicationAccessFlagByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoApplicationAccessFlag FindApplicationAccessFlagByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationAccessFlagByGUID");
            if (logger.IsDebugEnabled) logger.Debug("GUID: " + pGUID);
            if ((pGUID == null) || (pGUID.Equals("")))
            {
                // Here the null or empty GUID itself is passed as the exception argument, not the
                // parameter name used by the lookups above.
                throw new GeoException(GeoException.A_NULLREFERENCE, pGUID);
            }
            IList<GeoApplicationAccessFlag> lGeoApplicationAccessFlagList;
            // This connector call returns a list, not a dictionary, so First is taken directly
            // from the list instead of from Values.
            lGeoApplicationAccessFlagList = GeoConnector.FindGeoApplicationAccessFlags(null, "", pGUID, null);
            if (logger.IsDebugEnabled) logger.Debug("found in DB");
            if (lGeoApplicationAccessFlagList.Count > 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End FindApplicationAccessFlagByGUID");
                return lGeoApplicationAccessFlagList.First<GeoApplicationAccessFlag>();

            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindApplicationAccessFlagByGUID->not found");
                throw new GeoException(GeoException.APA_NOT_FOUND, pGUID);
            }
        }
        #endregion GeoApplicationAccessFlag

        #region GeoApplicationRole
        /**
        * Find the ApplicationRole with the given GUID
        * @param pGUID GUID of the ApplicationRole
        * @return GeoApplicationRole
        * @throws GeoException
        */
        public GeoApplicationRole FindApplicationRoleByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindApplicationRoleByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoApplicationRole FindApplicationRoleByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationRoleByGUID");
            if (logger.IsDebugEnabled) logger.Debug("GUID: " + pGUID);
            if ((pGUID == null) || (pGUID.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, pGUID);
            }
            IDictionary<string, GeoApplicationRole> lGeoApplicationRoleList = GeoConnector.FindGeoApplicationRoles(null, "", pGUID, null);
            if (lGeoApplicationRoleList.Count > 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End FindApplicationRoleByGUID");
                // First returns the first entry in the dictionary's enumeration order, and its
                // value is used.
                return lGeoApplicationRoleList.First<KeyValuePair<string, GeoApplicationRole>>().Value;
            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindApplicationRoleByGUID->not found");
                throw new GeoException(GeoException.APR_NOT_FOUND, pGUID);
            }
        }
        /**
        * Find the ApplicationRole with the given Rolename
        * @param pName Name of the ApplicationRole
        * @return GeoApplicationRole
        * @throws GeoException
        */
        public GeoApplicationRole[] FindApplicationRoles(string pName)
        {
            try
            {
                CheckDBConnection();
                return FindApplicationRoles_Internal(pName);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoApplicationRole[] FindApplicationRoles_Internal(string pName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationRoles");
            if (logger.IsDebugEnabled) logger.Debug("Name: " + pName);
            // A missing name becomes "*" so that all roles are listed.
            if ((pName == null) || (pName.Equals("")))
            {
                pName = "*";
            }
            IDictionary<string, GeoApplicationRole> lGeoApplicationRoleList = GeoConnector.FindGeoApplicationRoles(null, pName, "", null);
            if (logger.IsInfoEnabled) logger.InfoFormat("End FindApplicationRoles -> {0} entries", lGeoApplicationRoleList.Count);
            return lGeoApplicationRoleList.Values.ToArray<GeoApplicationRole>();
        }
        #endregion GeoApplicationRole

        #region GeoApplication
        /**
        * Find the Application with the given GUID
        * @param pGUID GUID of the Application
        * @return GeoApplication
        * @throws GeoException
        */
        public GeoApplication FindApplicationByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindApplicationByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoApplication FindApplicationByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationByGUID");
            if (logger.IsDebugEnabled) logger.Debug("GUID: " + pGUID);
            if ((pGUID == null) || (pGUID.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, pGUID);
            }
            IDictionary<string, GeoApplication> lGeoApplicationList = GeoConnector.FindGeoApplications("", pGUID);
            if (lGeoApplicationList.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End GeoApplications->not found");
                throw new GeoException(GeoException.AP_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End GeoApplications->found");
                return lGeoApplicationList.First<KeyValuePair<string, GeoApplication>>().Value;
            }
        }
        /**
        * Find the Application with the matching search criteria
        * @param pName The Name of the GeoApplication, might contain wildcards
        * @return All GeoApplications which match the Searchcriteria, or an empty Array, when no Applications found that meet the Searchcriteria
        * @throws GeoException
        */
        public GeoApplication[] FindApplications(string pName)
        {
            try
            {
                CheckDBConnection();
                return FindApplications_Internal(pName);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoApplication[] FindApplications_Internal(string pName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplications");
            if (logger.IsDebugEnabled) logger.Debug("Searchstring Name: " + pName);

            // The name is passed on without being replaced by "*"; how null or "" is handled is
            // left to the connector.
            IDictionary<string, GeoApplication> lGeoApplicationsList = GeoConnector.FindGeoApplications(pName, "");

            if (logger.IsInfoEnabled) logger.Info("End FindApplications: " + lGeoApplicationsList.Count);
            return lGeoApplicationsList.Values.ToArray<GeoApplication>();
        }
        #endregion GeoApplication

        #region GeoApplicationProfile
        /**
        * Find the ApplicationProfile with the given GUID
        * @param pGUID GUID of the ApplicationProfile
        * @return GeoApplicationProfile
        * @throws GeoException
        */
        public GeoApplicationProfile FindApplicationProfileByGUID(string pGUID)
        {
            try
            {
                CheckDBConnection();
                return FindApplicationProfileByGUID_Internal(pGUID);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoApplicationProfile FindApplicationProfileByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationProfileByGUID");
            if (logger.IsDebugEnabled) logger.Debug("GUID: " + pGUID);
            if ((pGUID == null) || (pGUID.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, pGUID);
            }
            IDictionary<string, GeoApplicationProfile> lGeoApplicationProfileList = GeoConnector.FindGeoApplicationProfiles("", pGUID, "");
            if (lGeoApplicationProfileList.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End FindApplicationProfileByGUID->not found");
                throw new GeoException(GeoException.APP_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled) logger.Info("End FindApplicationProfileByGUID->found");
                return lGeoApplicationProfileList.First<KeyValuePair<string, GeoApplicationProfile>>().Value;
            }
        }
        /**
        * Find the Application with the matching search criteria
        * @param pName The Name of the GeoApplicationProfile, might contain wildcards
        * @return All GeoApplicationProfiles which match the Searchcriteria, or an empty Array, when no Application Profiles found that meet the Searchcriteria
        * @throws GeoException
        */
        public GeoApplicationProfile[] FindApplicationProfiles(string pName)
        {
            try
            {
                CheckDBConnection();
                return FindApplicationProfiles_Internal2(pName);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        internal GeoApplicationProfile[] FindApplicationProfiles_Internal2(string pName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationProfiles");
            if (logger.IsDebugEnabled) logger.Debug("Searchstring Name: " + pName);
            // Null and "" are both turned into "*", which lists every profile. The null check must
            // come first, because calling Equals on null would throw.
            if (pName == null) pName = "*";
            if (pName.Equals("")) pName = "*";
            IDictionary<string, GeoApplicationProfile> lGeoApplicationProfilesList = GeoConnector.FindGeoApplicationProfiles(pName, "", "");
            return lGeoApplicationProfilesList.Values.ToArray<GeoApplicationProfile>();
        }
        /**
        * Find the Application with the matching search criteria
        * @param pApplicationRoleGUID The GUID of the ApplicationRole
        * @return All GeoApplicationProfiles which match the Searchcriteria, or an empty Array, when no Applications Profiles found that meet the Searchcriteria
        * @throws GeoException
        */
        internal GeoApplicationProfile[] FindApplicationProfilesByApplicationRole_Internal(string pApplicationRoleGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindApplicationProfiles");
            if (logger.IsDebugEnabled) logger.Debug("Searchstring ApplicationRoleGUID: " + pApplicationRoleGUID);

            if (pApplicationRoleGUID == null) pApplicationRoleGUID = "";

            // An empty role GUID returns an empty array and skips the query. Without this, the
            // query would run with every criterion empty.
            if (pApplicationRoleGUID.Equals(""))
            {
                return new GeoApplicationProfile[0];
            }

            IDictionary<string, GeoApplicationProfile> lGeoApplicationProfilesList = GeoConnector.FindGeoApplicationProfiles("", "", pApplicationRoleGUID);

            if (logger.IsInfoEnabled) logger.InfoFormat("End FindApplicationProfiles -> return {0} entries", lGeoApplicationProfilesList.Count);
            return lGeoApplicationProfilesList.Values.ToArray<GeoApplicationProfile>();
        }
        #endregion GeoApplicationProfile


        #region GeoGroup
        /// <summary>
        /// Follows the same open, call, close pattern as the other public lookups; the search
        /// itself is done by FindGroups_Internal.
        /// </summary>
        public GeoGroup[] FindGroups(string pSearchName, string pSearchDescription)
        {
            try
            {
                CheckDBConnection();
                return FindGroups_Internal(pSearchName, pSearchDescription);
            }
            finally
            {
                CloseDBConnection();
            }
        }
        #endregion GeoGroup
    }
}
