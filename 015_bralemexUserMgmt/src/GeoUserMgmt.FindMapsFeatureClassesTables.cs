using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using log4net;


namespace bralemex.UserMgmt
{
	/// <summary>
	/// Zusammenfassung für GeoUserMgmt.
	/// </summary>
    public partial class GeoUserMgmt
	{
		#region Group-specific


		internal GeoGroup [] FindGroups_Internal(string pSearchName, string pSearchDescription)
		{       
            if (logger.IsInfoEnabled) logger.Info("Start FindGroups");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchName: " + pSearchName);
                logger.Debug("SearchDescription: " + pSearchDescription);
            }

                
			// An empty or missing search term becomes the wildcard "*", so a call with no criteria
			// lists every group instead of matching only blank names.
			if ((pSearchName == null) || (pSearchName.Equals("")))
				pSearchName = "*";

			if ((pSearchDescription == null) || (pSearchDescription.Equals("")))
				pSearchDescription = "*";


			// Passing "" for the GUID, project, user, application profile, parent group and filter
			// arguments leaves those criteria unused, so only name and description narrow the
			// result.
			var lGeoGroupsDictOfAll = this.GeoConnector.FindGeoGroups(pSearchName, pSearchDescription, "", "", "", "", "", "");

            if (logger.IsInfoEnabled) logger.InfoFormat("End FindGroups -> {0} entries", lGeoGroupsDictOfAll.Count);

            return lGeoGroupsDictOfAll.Values.ToArray();
		} // End Function FindGroups_Internal


		/// <summary>
		/// Searches by relations only; name, description and GUID go as "", and none of the GUID
		/// arguments is defaulted to a wildcard. bSearchInMemoryOnly is accepted but not passed on.
		/// </summary>
		internal GeoGroup[] FindGroups_Internal(string pProjectGUID, string pUserGUID,
			string pApplicationProfileGUID, string pParentGroupGUID, string pFilterGUID,
			bool bSearchInMemoryOnly)
        {
			
            if (logger.IsInfoEnabled) logger.Info("Start FindGroups_Internal");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchProjectGUID: " + pProjectGUID);
                logger.Debug("SearchUserGUID: " + pUserGUID);
                logger.Debug("SearchApplicationProfileGUID: " + pApplicationProfileGUID);
                logger.Debug("SearchParentGroupGUID: " + pParentGroupGUID);
            }    

            //Find Group - internal use
			var lGeoGroupsDictOfAll = this.GeoConnector.FindGeoGroups
				("", "", "", 
					pProjectGUID, pUserGUID, 
					pApplicationProfileGUID, pParentGroupGUID, 
					pFilterGUID);

			if (logger.IsDebugEnabled) logger.Debug("return " + lGeoGroupsDictOfAll.Count.ToString() + " GeoGroup(s)");

			if (logger.IsInfoEnabled) logger.Info("End GeoGroups_Internal");

            return lGeoGroupsDictOfAll.Values.ToArray();
		} // End Function FindGroups_Internal

		/// <summary>
		/// Finds a GeoGroup by given GUID.
		/// </summary>
		/// <param name="pGUID">GUID of Group</param>
		/// <returns>instance of GeoGroup</returns>
		/// <exception cref="GeoException">G_GROUP_NOT_FOUND if not found</exception>
		public GeoGroup FindGroupByGUID(string pGUID)
		{
			// Each public entry point opens the connection, runs its _Internal counterpart and
			// closes the connection in finally, so it is closed even when the lookup throws.
			// _Internal methods expect the caller to have opened it already.
			try
			{
				CheckDBConnection();

				return FindGroupByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}
		} // End Function FindGroupByGUID


		internal GeoGroup FindGroupByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindGroupByGUID");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

            // Null and empty are rejected before querying, because an empty GUID passed to the
            // connector would not restrict the search by GUID.
            if ((pGUID == null) || (pGUID.Equals("")))
			{
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			} // End If

            #region Find Group
            var lGeoGroupsDictOfMatchedGroup = this.GeoConnector.FindGeoGroups("", "", pGUID, "", "", "", "", "");

            // A GUID lookup with no match throws instead of returning null, so callers of the
            // by-GUID methods never have to check for null.
            if (lGeoGroupsDictOfMatchedGroup.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End GeoGroups->(Exception)");
                throw new GeoException(GeoException.G_GROUP_NOT_FOUND, pGUID);
            }


            if (logger.IsInfoEnabled) logger.Info("End GeoGroups->(found)");

            // When several entries match, only the first in the dictionary's enumeration order is
            // returned.
            return lGeoGroupsDictOfMatchedGroup.Values.First();
            #endregion
		} // End Function FindGroupByGUID_Internal
		#endregion


		#region Print Profile-specific		


		/// <summary>
		/// Finds print profiles by name and description.
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDescription"></param>
		/// <returns></returns>
		public GeoPrintProfile [] FindPrintProfiles(string pName, string pDescription)
		{
			try
			{
				CheckDBConnection();

				return FindPrintProfiles_Internal(pName, pDescription);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindPrintProfiles


		internal GeoPrintProfile[] FindPrintProfiles_Internal(string pName, string pDescription)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindPrintProfiles");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchName: " + pName);
                logger.Debug("SearchDescription: " + pDescription);
            }

            // This list is never filled; the result comes only from the connector dictionary.
            ArrayList lPrintProfileList = new ArrayList(10);
            if ((pName == null) || (pName.Equals("")))
				pName = "*";

			if ((pDescription == null) || (pDescription.Equals("")))
				pDescription = "*";

            var lPrintProfileDict = this.GeoConnector.FindGeoPrintProfiles(pName, pDescription, "");  //Get PrintProfile

            if (logger.IsDebugEnabled) logger.Debug("return " + lPrintProfileDict.Count.ToString() + " GeoPrintProfile(s)");

			if (logger.IsInfoEnabled) logger.Info("End FindPrintProfiles");
            
            return lPrintProfileDict.Values.ToArray();
		} // End Function FindPrintProfiles_Internal


		/// <summary>
		/// Sucht ein PrintProfile mit GUID
		/// </summary>
		/// <param name="pGUID">GUID des Printprofiles</param>
		/// <returns>PrintProfile</returns>
		/// <exception cref="GeoException">A_NULLREFERENCE => GUID null oder empty</exception>
		public GeoPrintProfile FindPrintProfileByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindPrintProfileByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindPrintProfileByGUID

		internal GeoPrintProfile FindPrintProfileByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindPrintProfileByGUID");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

			if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			}


			// The third argument is the GUID; name and description go as "", so only the GUID
			// restricts the search.
			var lPrintProfileDict = this.GeoConnector.FindGeoPrintProfiles("", "", pGUID);
		

			if (lPrintProfileDict.Count == 0)
			{
				if (logger.IsInfoEnabled) logger.Info("End FindPrintProfileByGUID->null");


				throw new GeoException(GeoException.PP_PRINTPROFILE_NOT_FOUND, pGUID);
			}


            if (logger.IsInfoEnabled) logger.Info("End FindPrintProfile:1");

            return lPrintProfileDict.Values.First();
		} // End Function FindPrintProfileByGUID_Internal


		#endregion

		#region Featureclass-specific


		/// <summary>
		/// A single-argument overload that demands a data source GUID; the three-argument overload
		/// takes "" as "any data source", and this one forbids that.
		/// </summary>
		internal GeoFeatureClass [] FindFeatureClasses_Internal(string pDSGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindFeatureClasses_Internal");
            if (logger.IsDebugEnabled) logger.Debug("DataSourceGUID: " + pDSGUID);

			if ((pDSGUID == null) || (pDSGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pDSGUID");
			}

			return FindFeatureClasses_Internal("", "", pDSGUID);
		} // End Function FindFeatureClasses_Internal


		/// <summary>
		/// Sucht ein Feature Class mit GUID
		/// </summary>
		/// <param name="pGUID">GUID des Featureclasses</param>
		/// <returns>Featureclass</returns>
		/// <exception cref="GeoException">A_NULLREFERENCE => GUID null oder empty</exception>
		public GeoFeatureClass FindFeatureClassByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindFeatureClassByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindFeatureClassByGUID


		internal GeoFeatureClass FindFeatureClassByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindFeatureClassByGUID");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

            if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			} // End If

			// The trailing null/true pairs are the feature-class-level and field-level group
			// filters, left unset here; the same values appear in the name search below.
			var lFeatureClassDict = this.GeoConnector.FindGeoFeatureClasses("", "", pGUID, "", null, true, null, true);  //Get FeatureClasses


			if (lFeatureClassDict.Count == 0)
			{
				if (logger.IsInfoEnabled) logger.Info("End FindFeatureClassByGUID->not found");
				throw new GeoException(GeoException.FC_NOT_FOUND, pGUID);
			}

            if (logger.IsInfoEnabled) logger.Info("End FindFeatureClassByGUID->found");

            return lFeatureClassDict.Values.First();
            
		} // End Function FindFeatureClassByGUID_Internal


		/// <summary>
		/// Finds all FeatureClasses with given Name and description (both are "like"-searchstrings)
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDescription"></param>
		/// <returns>List of FeatureClasses</returns>
		public GeoFeatureClass [] FindFeatureClasses(string pName, string pDescription)
		{
			
			try
			{
				CheckDBConnection();

				return FindFeatureClasses_Internal(pName, pDescription, "");
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindFeatureClasses


		public GeoFeatureClass [] FindFeatureClasses(string pName, string pDescription, GeoDataSource pDatasource)
		{
			try
			{
				CheckDBConnection();

				// pDatasource must not be null; its GUID is read before the search, so a null data
				// source throws a NullReferenceException and never reaches the connector.
				return FindFeatureClasses_Internal(pName, pDescription, pDatasource.GUID);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindFeatureClasses


		internal GeoFeatureClass[] FindFeatureClasses_Internal(string pName, string pDescription, string pDSGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindFeatureClass");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchName: " + pName);
                logger.Debug("SearchDescription: " + pDescription);
                logger.Debug("SearchDataSourceGUID: " + pDSGUID);
			}
			if ((pName == null) || (pName.Equals("")))
				pName = "*";

			if ((pDescription == null) || (pDescription.Equals("")))
				pDescription = "*";

			// An empty pDSGUID means no data source restriction; name and description are already
			// widened to "*" when empty.
			var lFeatureClassDict = this.GeoConnector.FindGeoFeatureClasses(pName, pDescription, "", pDSGUID, null, true, null, true);  //Get FeatureClass

			if (logger.IsDebugEnabled) logger.Debug("return " + lFeatureClassDict.Count.ToString() + " GeoFeatureclass(es)");

            if (logger.IsInfoEnabled) logger.Info("End FindFeatureClass");
            
            return lFeatureClassDict.Values.ToArray();
		} // End Function FindFeatureClasses_Internal
		#endregion


		#region Table-specific
		/// <summary>
		/// Searches for Geotables with given Name and Description. 
		/// They must exist in Geodatabase and are IsTable = true, too.
		/// </summary>
		/// <param name="pName">searchstring - if empty then *</param>
		/// <param name="pDescription">searchstring - if empty then *</param>
		/// <returns>Array of Tables - if none found array length is 0</returns>
		public bralemex.UserMgmt.GeoTable [] FindTables(string pName, string pDescription)
		{
			
			try
			{
				CheckDBConnection();

				// The public search passes no data source or group and sets the permission-exists
				// flag to true.
				return FindTables_Internal(pName, pDescription, "", "", true);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindTables


		/// <summary>
		/// Searches for Geotables with given Name and Description. 
		/// They must exist in Geodatabase and are IsTable = true, too.
		/// </summary>
		/// <param name="pName">searchstring - if empty then *</param>
		/// <param name="pDescription">searchstring - if empty then *</param>
		/// <returns>Array of Tables - if none found array length is 0</returns>
		internal GeoTable [] FindTables_Internal(string pName, string pDescription, 
			string pDSGUID, string pGroupGUID, bool pWhereGeoPermissionforGroupExists)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindTables");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchName: " + pName);
                logger.Debug("SearchDescription: " + pDescription);
                logger.Debug("SearchDataSourceGUID: " + pDSGUID);
            }

            ArrayList lTableList = new ArrayList(10);
			if ((pName == null) || (pName.Equals("")))
				pName = "*";

			if ((pDescription == null) || (pDescription.Equals("")))
				pDescription = "*";

			// wg. #1131 - only where clause
			var lTableDict = this.GeoConnector.FindGeoTables(pName, pDescription, 
				"", pDSGUID, pGroupGUID, pWhereGeoPermissionforGroupExists); //Get Tables

            return lTableDict.Values.ToArray();
		} // End Function FindTables_Internal
		#endregion

		#region GeoTemplates-specific
		/// <summary>
		/// Searches for Geotemplates with given Name. 
		/// </summary>
		/// <param name="pName">searchstring - if empty then *</param>
		/// <returns>Array of Templates - if none found array length is 0</returns>
		public bralemex.UserMgmt.GeoTemplate [] FindTemplates(string pName)
		{
			
			try
			{
				CheckDBConnection();

				return FindTemplates_Internal(pName,GeoTemplateType.None);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindTemplates

		/// <summary>
		/// Searches for Geotemplates with given Name and Templatetype. 
		/// </summary>
		/// <param name="pName">searchstring - if empty then *</param>
		/// <param name="pTemplateType">templatetype - if none then none</param>
		/// <returns>Array of Templates - if none found array length is 0</returns>
		public bralemex.UserMgmt.GeoTemplate [] FindTemplates(string pName, bralemex.UserMgmt.GeoTemplateType pTemplateType)
		{
			
			try
			{
				CheckDBConnection();

				return FindTemplates_Internal(pName,pTemplateType);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindTemplates


		/// <summary>
		/// Searches for Geotemplates with given Name and Template Type. 
		/// </summary>
		/// <param name="pName">searchstring - if empty then *</param>
		/// <param name="pTemplateType">templatetype</param>
		/// <returns>Array of Templates - if none found array length is 0</returns>
		internal GeoTemplate[] FindTemplates_Internal(string pName, GeoTemplateType pTemplateType)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindTemplates");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("SearchName: " + pName);
                logger.Debug("SearchTemplateType: " + pTemplateType.ToString());
            }

            ArrayList lTemplateList = new ArrayList(10);
			if ((pName == null) || (pName.Equals("")))
				pName = "*";

		

			// GeoTemplateType.None is what FindTemplates(string) passes, so it asks for templates
			// of any type. The description is not a parameter here and goes as "".
			var lGeoTemplateDict = this.GeoConnector.FindGeoTemplates(pName, "", pTemplateType,"",null,false); //Get Templates

            return lGeoTemplateDict.Values.ToArray();
		} // End Function FindTemplates_Internal


		/// <summary>
		/// Finds a GeoTable by given GUID.
		/// </summary>
		/// <param name="pGUID">GUID of Table</param>
		/// <returns>instance of GeoTable</returns>
		/// <exception cref="GeoException">T_NOT_FOUND if not found</exception>
		public GeoTable FindTableByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindTableByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindTableByGUID

		internal GeoTable FindTableByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindTableByGUID");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);

			if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			}

			var lGeoTablesDict = this.GeoConnector.FindGeoTables("", "", pGUID, "", "", true);  //Get Tables

			if (lGeoTablesDict.Count == 0)
			{
				if (logger.IsInfoEnabled) logger.Info("End FindTableByGUID->null");
				throw new GeoException(GeoException.T_NOT_FOUND, pGUID);
			}

			if (logger.IsInfoEnabled) logger.Info("End FindTableByGUID->found");

            return lGeoTablesDict.Values.First();
		} // End Function FindTableByGUID_Internal

		/// <summary>
		/// Finds a GeoTemplate by given GUID.
		/// </summary>
		/// <param name="pGUID">GUID of Template</param>
		/// <returns>instance of GeoTemplate</returns>
		/// <exception cref="GeoException">TE_NOT_FOUND if not found</exception>
		public GeoTemplate FindTemplateByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindTemplateByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}
		} // End Function FindTemplateByGUID


		internal GeoTemplate FindTemplateByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindTemplateByGUID");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);



            if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			}

			// The GUID is the second argument of FindGeoTemplates, while name is the first; keep
			// this order in mind when editing.
			var lGeoTemplatesDict = this.GeoConnector.FindGeoTemplates("", pGUID, GeoTemplateType.None, "", null, false);

			if (lGeoTemplatesDict.Count == 0)
			{
				if (logger.IsInfoEnabled) logger.Info("End FindTemplateByGUID->null");
				throw new GeoException(GeoException.TE_NOT_FOUND, pGUID);
			} // End If

			if (logger.IsInfoEnabled) logger.Info("End FindTemplateByGUID->found");

            return lGeoTemplatesDict.Values.First();
		} // End Function FindTemplateByGUID_Internal
		#endregion


		#region Permissions-specific
		/// <summary>
		/// Finds all Feature Classes for a specific Group.
		/// </summary>
		/// <param name="pGroup">GeoGroup</param>
		/// <returns>List of Feature Classes</returns>
		public GeoFeatureClass [] FindFeatureClasses(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists, bool bPermissionOnFeatureClass)		{
			
			try
			{
				CheckDBConnection();

				return FindFeatureClasses_Internal(pGroup, pWhereGeoPermissionforGroupExists, bPermissionOnFeatureClass);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindFeatureClasses


		internal GeoFeatureClass [] FindFeatureClasses_Internal(GeoGroup pGroup, 
			bool pWhereGeoPermissionforGroupExists,bool bPermissionOnFeatureClass)		{
            if (logger.IsInfoEnabled) logger.Info("Start FindFeatureClasses (GeoGroup pGroup,bool bWhereGroupExit)");
            if (logger.IsInfoEnabled)
            {
                logger.Info("Gruppe: " + pGroup.GUID + " " + pGroup.Name);
                logger.Info("GroupExist : " + pWhereGeoPermissionforGroupExists.ToString());
                logger.Info("Search for Privileges on " + (bPermissionOnFeatureClass ? " FeatureClass" : " Field of Featureclass") + " Level");
            }
            // wg. #1131 - only where clause
            var lFeatureClassDict = this.GeoConnector.FindGeoFeatureClasses("", "", "", "",
				bPermissionOnFeatureClass ? pGroup : null,bPermissionOnFeatureClass ? pWhereGeoPermissionforGroupExists : false,
				bPermissionOnFeatureClass ? null : pGroup, bPermissionOnFeatureClass ? false : pWhereGeoPermissionforGroupExists);  //Get FeatureClasses

            if (logger.IsInfoEnabled) logger.Info("End FindFeatureClasses");

		    return lFeatureClassDict.Values.ToArray();
		} // End Function FindFeatureClasses_Internal


		/// <summary>
		/// Findet Tabellen für eine Gruppe
		/// </summary>
		/// <param name="pGroup"></param>
		/// <returns></returns>
		public bralemex.UserMgmt.GeoTable [] FindTables(bralemex.UserMgmt.GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
		{
			try
			{
				CheckDBConnection();

				return FindTables_Internal(pGroup,pWhereGeoPermissionforGroupExists);
			}
			finally
			{
				CloseDBConnection();
			}

		} // End Function FindTables


		internal GeoTable [] FindTables_Internal(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)		
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindTables (GeoGroup pGroup,bool bWhereGroupExist)");
            if (logger.IsInfoEnabled)
            {
                logger.Info("Gruppe: " + pGroup.GUID + " " + pGroup.Name);
                logger.Info("GroupExist : " + pWhereGeoPermissionforGroupExists.ToString());
            }


            // A group search uses the name-based overload with empty name and description, which
            // become "*", so every table is matched and only the group filter narrows it.
            return FindTables_Internal("", "", "", pGroup.GUID, pWhereGeoPermissionforGroupExists); //Get Tables

		} // End Function FindTables_Internal
		#endregion
		

		#region Datasource-specific


		/// <summary>
		/// Searches a GeoDataSource by Name.
		/// </summary>
		/// <param name="pDataSourceName"></param>
		/// <returns></returns>
		public GeoDataSource[] FindDataSources(string pDataSourceName)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindDataSources:Name");

			try
			{
				CheckDBConnection();
                if (logger.IsDebugEnabled) logger.Debug("DataSourceName: " + pDataSourceName);
				return FindDataSources_Internal(pDataSourceName, GeoDataSourceType.none);
			}
			finally
			{
				CloseDBConnection();
                if (logger.IsInfoEnabled) logger.Info("End FindDataSources:Name");
			}
		} // End Function FindDataSources


		/// <summary>
		/// Searches a GeoDataSource by Name and Type.
		/// </summary>
		/// <param name="pType"></param>
		/// <param name="pName"></param>
		/// <returns></returns>
		public GeoDataSource[] FindDataSources(string pName, GeoDataSourceType pType)
		{
			try
			{
				CheckDBConnection();

				return FindDataSources_Internal(pName,pType);
			}
			finally
			{
				CloseDBConnection();
			}
		} // End Function FindDataSources

		/// <summary>
		/// Searches a GeoDataSource by Name and Type.
		/// </summary>
		/// <param name="pType"></param>
		/// <param name="pName"></param>
		/// <returns></returns>
		internal GeoDataSource[] FindDataSources_Internal(string pName, GeoDataSourceType pType)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindDataSources:Name:Type");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("DatasourceName: " + pName);
                logger.Debug("DatasourceType: " + pType.ToString());
            }
            if ((pName == null) || (pName.Equals("")))
				pName = "*";

			var lDatasourceDict = this.GeoConnector.FindGeoDataSource(pName, pType, "");  //Get Datasource

            if (logger.IsDebugEnabled) logger.Debug("return " + lDatasourceDict.Count.ToString() + " GeoDatasources");

            if (logger.IsInfoEnabled) logger.Info("End FindDataSources");

            return lDatasourceDict.Values.ToArray();
		} // End Function FindDataSources_Internal
		#endregion

		#region Logging
		/// <summary>
		/// Findet einen Logginintrag anhand seiner GUID
		/// </summary>
		/// <param name="pGUID">GUID des Logginintrages</param>
		/// <returns>Logginintrag</returns>
		/// <exception cref="GeoException">LOG_NOT_FOUND</exception>
		public GeoLogging FindLoggingByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindLoggingByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}
		} // End Function FindLoggingByGUID


		internal GeoLogging FindLoggingByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindLoggingByGUID_Internal");
            if (logger.IsDebugEnabled) logger.Debug("SearchGUID: " + pGUID);


			if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			}

			var geoLoggingDict = this.GeoConnector.FindGeoLogging(pGUID, "", null, null);  //Get Logging


			if (geoLoggingDict.Count == 0)
			{
				if (logger.IsInfoEnabled) logger.Info("End FindLoggingByGUID_Internal->not found");
				throw new GeoException(GeoException.LOG_NOT_FOUND, pGUID);
			}

            if (logger.IsInfoEnabled) logger.Info("End FindLoggingByGUID_Internal->found");

            return geoLoggingDict.Values.First();      
		} // End Function FindLoggingByGUID_Internal

        public GeoLogging[] FindLoggings(string pGeoUserGUID, DateTime? ChangesFromDate, DateTime? ChangesToDate)
        {
            try
            {
                CheckDBConnection();

                return FindLoggings_Internal(pGeoUserGUID, ChangesFromDate, ChangesToDate);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoLogging[] FindLoggings_Internal(string pGeoUserGUID, DateTime? ChangesFromDate, DateTime? ChangesToDate)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindLoggings:Name:Type");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("pGeoUserGUID: " + pGeoUserGUID);
                logger.Debug("ChangesFromDate: " + (ChangesFromDate.HasValue ? ChangesFromDate.Value.ToString() : "<null>"));
                logger.Debug("ChangesToDate: " + (ChangesToDate.HasValue ? ChangesToDate.Value.ToString() : "<null>"));
            }         

            // An empty or null user GUID is mapped to "" and not to "*", so this search passes no
            // user restriction in the way the name searches pass a wildcard; null is also turned
            // into "" so the connector never gets null.
            if ((pGeoUserGUID == null) || (pGeoUserGUID.Equals("")))
                pGeoUserGUID = "";

            var lGeologgingsDict = this.GeoConnector.FindGeoLogging("", pGeoUserGUID, ChangesFromDate, ChangesToDate);  //Get Loggings

            if (logger.IsDebugEnabled) logger.Debug("return " + lGeologgingsDict.Count.ToString() + " GeoDatasources");
            

            if (logger.IsInfoEnabled) logger.Info("End FindLoggings_Internal");

            return lGeologgingsDict.Values.ToArray(); 
        } // End Function FindLoggings_Internal
        #endregion Logging

        #region Maps
        /// <summary>
        /// A short form of FindMaps that requires a layer permission for the group to exist.
        /// </summary>
        public GeoMap [] FindMaps(GeoGroup pGroup)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindMaps (GeoGroup pGroup)");
			return FindMaps(pGroup,true);
		}


		public GeoMap [] FindMaps(GeoGroup pGroup, bool pWhereGeoLayerPermissionforGroupExists)
		{
			
			try
			{
				CheckDBConnection();
				// This overload always filters through layer permissions; use the three-argument
				// overload to filter by map permissions.
				return FindMaps_Internal(pGroup,pWhereGeoLayerPermissionforGroupExists,GeoMapPermissionType.GeoLayerPermission);
			}
			finally
			{
				CloseDBConnection();
			}

		}


        public GeoMap[] FindMaps(GeoGroup pGroup, bool pWhereMapPermissionforGroupExists, GeoMapPermissionType pGeoMapPermissionType)
        {
            try
            {
                CheckDBConnection();
                return FindMaps_Internal(pGroup, pWhereMapPermissionforGroupExists, pGeoMapPermissionType);
            }
            finally
            {
                CloseDBConnection();
            }

        }

        internal GeoMap[] FindMaps_Internal(GeoGroup pGroup, bool pWhereGeoLayerPermissionforGroupExists, GeoMapPermissionType pGeoMapPermissionType)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindMaps (GeoGroup pGroup,bool bWhereGroupExit)");
            if (logger.IsInfoEnabled)
            {
                // The check is on Info while the writes are at Debug, so these lines appear only
                // when both levels are enabled.
                logger.Debug("Gruppe: " + pGroup.GUID + " " + pGroup.Name);
				logger.Debug("GroupExist : " + pWhereGeoLayerPermissionforGroupExists.ToString());
                logger.Debug("PermissionType : " + pGeoMapPermissionType.ToString());
            }

				// The group goes to the layer-permission slot only for GeoLayerPermission and to
				// the map-permission slot only for GeoMapPermission; any other permission type
				// passes null to both, so no group restriction is applied. The exists flag is
				// passed to both slots either way.
				var lMapDict = this.GeoConnector.FindGeoMaps("","","","","",false,
				pGeoMapPermissionType==GeoMapPermissionType.GeoLayerPermission ? pGroup : null,
				pWhereGeoLayerPermissionforGroupExists, 
				pGeoMapPermissionType==GeoMapPermissionType.GeoMapPermission ? pGroup : null,
				pWhereGeoLayerPermissionforGroupExists); //Get Maps

			if (logger.IsDebugEnabled) logger.Debug("return " + lMapDict.Count.ToString() + " Geomaps");

            if (logger.IsInfoEnabled) logger.Info("End FindMaps");

            return lMapDict.Values.ToArray();
		} 


		/// <summary>
		/// Sucht nach einer Karte mit gegebenem Name und Beschreibung
		/// </summary>
		/// <param name="pName"></param>
		/// <param name="pDescription"></param>
		/// <returns>gefundene Karten</returns>		
		public GeoMap [] FindMaps(string pName, string pDescription)
		{
			
			try
			{
				CheckDBConnection();
				return FindMaps_Internal(pName, pDescription);
			}
			finally
			{
				CloseDBConnection();
			}

		} 


		public GeoMap [] FindMaps(string pName, string pDescription, bool bHasLayers)
		{
			
			try
			{
				CheckDBConnection();
				return FindMaps_Internal(pName, pDescription, bHasLayers);
			}
			finally
			{
				CloseDBConnection();
			}

		} 


		internal GeoMap [] FindMaps_Internal(string pName, string pDescription)
		{
			// The two-argument search does not require maps to have layers.
			return FindMaps_Internal(pName, pDescription, false);
		} 


		internal GeoMap [] FindMaps_Internal(string pName, string pDescription, bool bOnlyMapsWithLayers)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindMaps");
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Searchstring Name: " + pName);
                logger.Debug("Searchstring Description: " + pDescription);
            }

            if ((pName == null) || (pName.Equals("")))
				pName = "*";

			if ((pDescription == null) || (pDescription.Equals("")))
				pDescription = "*";
 

			// bOnlyMapsWithLayers is the sixth argument; both permission slots get null and false,
			// so no group restricts the result.
			var lMapDict = this.GeoConnector.FindGeoMaps(pName, pDescription, "", "", "", bOnlyMapsWithLayers, null, false, null, false); //Get Maps

            return lMapDict.Values.ToArray();
		} 


		/// <summary>
		/// Findet ein Map nach der GUID.
		/// </summary>
		/// <param name="pGUID">GUID of Map</param>
		/// <returns>Map</returns>
		/// <exception cref="GeoException">M_NOT_FOUND</exception>
		public GeoMap FindMapByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindMapByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}
		}


		internal GeoMap FindMapByGUID_Internal(string pGUID)
		{
			return FindMapByGUID_Internal(pGUID, false);
		}

        
		/// <param name="bLogNotFoundErrorMessageAsInfo">If true then uses logging level info, otherwise error. Default is false.</param>
		internal GeoMap FindMapByGUID_Internal(string pGUID, bool bLogNotFoundErrorMessageAsInfo)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindMapByGUID");
            if (logger.IsDebugEnabled) logger.Debug("Searchstring: " + pGUID);

			if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			}

			var lMapDict = this.GeoConnector.FindGeoMaps("", "", pGUID, "", "", false, null, false, null, false); //Get Map
		

			if (lMapDict.Count == 0)
			{
				if (logger.IsInfoEnabled) logger.Info("End FindMapByGUID -> not found");
				throw new GeoException(GeoException.M_NOT_FOUND, pGUID, bLogNotFoundErrorMessageAsInfo);
            }

            if (logger.IsInfoEnabled) logger.Info("End FindMapByGUID -> found");

            return lMapDict.Values.First();
		} 
		#endregion

		#region Layer
		/// <summary>
		/// An internal lookup that returns every layer using the given feature class; an empty GUID
		/// applies no feature-class restriction.
		/// </summary>
		internal GeoLayer[] FindLayersByFeatureClass_Internal(string pFeatureClassGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindLayers_Internal");
            if (logger.IsDebugEnabled) logger.Debug("pFeatureClassGUID: " + pFeatureClassGUID);

			// Only null is mapped to ""; an empty GUID passes through as it is. Both reach the
			// connector as "", so no feature-class restriction is applied.
			if (pFeatureClassGUID == null)
				pFeatureClassGUID = "";

			var lLayerDict = this.GeoConnector.FindGeoLayers(null, "", "", "", pFeatureClassGUID, "",null, false); //Get Layer

			if (logger.IsDebugEnabled) logger.Debug("return " + lLayerDict.Count.ToString() + " GeoLayer(s)");

            if (logger.IsInfoEnabled) logger.Info("End FindLayers_Internal");

            return lLayerDict.Values.ToArray();
		} 
		#endregion

		#region Mapviews

		/// <summary>
		/// Findet eine MapView anhand ihrer GUID.
		/// </summary>
		/// <param name="pGUID">GUID of MapView.</param>
		/// <returns>MapView</returns>
		/// <exception cref="GeoException">MV_NOT_FOUND</exception>
		public GeoMapView FindMapViewByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindMapViewByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}

		} 


		internal GeoMapView FindMapViewByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindMapViewByGUID_Internal");
            if (logger.IsDebugEnabled) logger.Debug("Searchstring: " + pGUID);
			if ((pGUID == null) || (pGUID.Equals("")))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			}
			
			// The GUID is the fourth argument; unlike the other not-found paths, no end message is
			// logged before MV_NOT_FOUND is thrown.
			var lMapViewDict = this.GeoConnector.FindGeoMapViews(null,"","",pGUID, null, true); //Get MapView
		
			if (lMapViewDict.Count == 0)
			{
				throw new GeoException(GeoException.MV_NOT_FOUND, pGUID);
			}

            if (logger.IsInfoEnabled) logger.Info("End FindMapViewByGUID_Internal");

            return lMapViewDict.Values.First();
		} 
		#endregion

		#region BaseMapPermission

		/// <summary>
		/// Retrieves a base map permission by GUID.
		/// </summary>
		/// <param name="pGUID">GUID of the base map permission.</param>
		/// <returns>Base map permission.</returns>
		/// <exception cref="GeoException">BMP_NOT_FOUND</exception>
		public GeoBaseMapPermission FindBaseMapPermissionByGUID(string pGUID)
		{
			try
			{
				CheckDBConnection();

				return FindBaseMapPermissionByGUID_Internal(pGUID);
			}
			finally
			{
				CloseDBConnection();
			}
		} 

		/// <summary>
		/// Retrieves a base map permission by GUID.
		/// </summary>
		/// <param name="pGUID">GUID of the base map permission.</param>
		/// <returns>Base map permission.</returns>
		/// <exception cref="GeoException">BMP_NOT_FOUND</exception>
		internal GeoBaseMapPermission FindBaseMapPermissionByGUID_Internal(string pGUID)
		{
            if (logger.IsInfoEnabled) logger.Info("Start FindBaseMapPermissionByGUID_Internal");
            if (logger.IsDebugEnabled) logger.Debug("Searchstring: " + pGUID);

			// Unlike the other by-GUID lookups, a null or empty GUID is not rejected here; it goes
			// straight to the connector, and a lookup with no match ends in BMP_NOT_FOUND rather
			// than A_NULLREFERENCE.
			var lGeoBaseMapPermissionDict = this.GeoConnector.FindGeoBaseMapPermissions(null, null, pGUID);

			if (lGeoBaseMapPermissionDict.Count == 0)
			{
                if (logger.IsInfoEnabled) logger.Info("End FindMapViewPermissionByGUID_Internal -> not found");
				throw new GeoException(GeoException.BMP_NOT_FOUND, pGUID);
			} 

			return lGeoBaseMapPermissionDict.Values.First();
		}

		/// <summary>
		/// Finds base map permissions by Group.
		/// </summary>
		/// <param name="pGroup">Group.</param>
		/// <returns>List of base map permissions.</returns>
		/// <exception cref="GeoException">A_NULLREFERENCE</exception>
		public GeoBaseMapPermission [] FindBaseMapPermissions(GeoGroup pGroup)		
		{
			
			// Like the other public methods, the connection is closed in finally even when the
			// group argument is rejected.
			try
			{
				CheckDBConnection();

				return FindBaseMapPermissions_Internal(pGroup);
			}
			finally
			{
				CloseDBConnection();
			}

		}
		#endregion


	} // End Class GeoUserMgmt

} // End NameSpace
