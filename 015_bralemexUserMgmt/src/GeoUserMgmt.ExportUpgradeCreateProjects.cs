/*
 * Copies the user-management content of one database into another, checks and upgrades schema
 * versions, and creates or finds projects, templates and print profiles. Export_Internal moves the
 * shared mDBConnector field back and forth between a source and a target connector. Each entity
 * type is read from the source and then written to the target, and Initiate_Processing reports one
 * search step and one save step for that type. The public Create and Find methods wrap an
 * _Internal method between CheckDBConnection and CloseDBConnection. The internal Create methods
 * reject a name that their Find call already returns. GetDBVersion and UpgradeDatabase are static
 * and build their own connector instead of using the instance's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using log4net;
using log4net.Config;
using Npgsql;
using DTG.Spreadsheet;

namespace bralemex.UserMgmt 
{
	/// <summary>
	/// User Management für bridgis
	/// </summary>
	public partial class GeoUserMgmt
	{
		#region "public methods"
		/// <summary>
		/// Exports every entity type from the database behind mDBConnector into the one described
		/// by pTargetOLEDB, so mDBConnector must be the source on entry. Where objects are linked,
		/// the linked ones are written in an earlier section: maps before projects and templates,
		/// access flags before roles, and roles before application profiles. pExportReplacements
		/// may be null or have no items; data sources and maps are then written as they were read.
		/// </summary>
		internal void Export_Internal(GeoOLEDB pTargetOLEDB, bool bDeleteDataInTargetDatabase, GeoExportReplacements pExportReplacements)
		{
			
			if(logger.IsDebugEnabled)
				logger.Debug("Start ExportInternal (GeoOLEDB pTargetOLEDB,Boolean bDeleteDataInTargetDatabase)");
			
			// The source connector is kept in a local because mDBConnector is reassigned many
			// times below. This local is the only way back to the source, both for the reads and
			// in the finally block.
			GeoConnector vSourceDBConnector = mDBConnector;
			GeoConnector vTargetDBConnector;
			// iProzess is post-incremented by each of the 58 Initiate_Processing calls, so they
			// receive 0 through 57 in order. Adding or removing a step shifts the number of every
			// later step.
			int iProzess = 0;
			int iState = 0;
			string FortschritState = "";
			// There are two progress labels. iFortschrittName is used for search steps against the
			// source and iFortschrittNameZiel for save steps against the target. Each label is
			// also passed to Save_Internal, and the target label to DeleteAllFromDB.
			string iFortschrittName = GeoException.GetExceptionName(GeoException.A_PROGRESS_SOURCE_DATABASE, false);
			string iFortschrittNameZiel = GeoException.GetExceptionName(GeoException.A_PROGRESS_TARGET_DATABASE, false);
			int A_PROGRESS_MAIN_SAVE = GeoException.A_PROGRESS_MAIN_SAVE;
			// The main save caption is built with the target label and the main search caption
			// with the source label, matching the database each kind of step touches.
			string A_PROGRESS_MAIN_SAVE_Name = GeoException.GetExceptionName(A_PROGRESS_MAIN_SAVE,iFortschrittNameZiel);
			int A_PROGRESS_MAIN_SERACH = GeoException.A_PROGRESS_MAIN_SERACH;
			string A_PROGRESS_MAIN_SERACH_Name = GeoException.GetExceptionName(A_PROGRESS_MAIN_SERACH,iFortschrittName);
			iAnzahl2Process = 57;
			// The target connector is created before the try. If this call fails, the finally
			// block never runs and there is nothing to close.
			vTargetDBConnector = GetNewGeoConnector(this,pTargetOLEDB,false,bDeleteDataInTargetDatabase);
			try
			{
			// The schema version is read from the target, not the source, because the target is
			// the database that must be able to hold the exported data.
			double schemaVersion = vTargetDBConnector.SchemaVersion();
			if(logger.IsDebugEnabled)
			{
				logger.Debug("necessary SCHEMA_VERSION: " + SCHEMA_VERSION.ToString());
				logger.Debug("current Version: " + schemaVersion.ToString());
			}
			// A version of 0 is treated as a database without the required objects. Otherwise the
			// target must be at least SCHEMA_VERSION; a newer target passes. Example:
			// SCHEMA_VERSION 2.1 against a target at 2.0 throws. Under a culture with a comma
			// decimal separator, both numbers become "2,1" and "2,0" and are then changed to "2.1"
			// and "2.0" for the message.
			if(schemaVersion == 0)
				throw new GeoException(GeoException.A_NO_DATABASEOBJECTS_FOUND);
			else if(SCHEMA_VERSION > schemaVersion)
				throw new GeoException(GeoException.A_INCOMPATIBLE_TARGET_VERSION,System.Convert.ToString(SCHEMA_VERSION).Replace(",","."),System.Convert.ToString(schemaVersion).Replace(",","."));
			
			try
			{
				// The target is emptied only when bDeleteDataInTargetDatabase is true. Otherwise
				// its existing rows are not deleted before the writes below. bDataChanged is set
				// to true right before this Save_Internal, as it is again at the end of the
				// export.
				if (bDeleteDataInTargetDatabase)
				{

					// wichtig für die nächste Methode
					mDBConnector = vTargetDBConnector;
					DeleteAllFromDB(iFortschrittNameZiel);
					bDataChanged = true;
					Save_Internal(iFortschrittNameZiel);
				}
			}
			catch (GeoException e)
			{
				// A GeoException from the delete-and-save step propagates as it is. Any other
				// exception is wrapped below in A_ERROR_SAVING_DATA_FOR_EXPORT, which keeps its
				// message as the argument and the exception itself as the inner exception.
				throw e;
			}
			catch (Exception e1)
			{
				throw new GeoException(GeoException.A_ERROR_SAVING_DATA_FOR_EXPORT,e1.Message,e1);
			}
			// Alles zurücksetzen und von vorne hochladen
			Reset();

			// wichtig für die nächsten Methoden
			mDBConnector = vSourceDBConnector;
			// Reset has already run at this point, whether or not the target was emptied, and
			// mDBConnector is back on the source. From here on, each entity type follows one
			// pattern. Set iState and the caption, report a search step, point mDBConnector at the
			// source, and call a Find method with empty strings and nulls. Then point mDBConnector
			// at the target, report a save step, and write every returned object.
			iState = GeoException.A_PROGRESS_SUB_SEARCH_APPLICATION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// The Find methods are called on vSourceDBConnector directly. mDBConnector is still
			// switched to the source first, so it matches the connector being read from during the
			// call.
			IDictionary<string, GeoLogging> vGeoLoggings = vSourceDBConnector.FindGeoLogging("", "", null, null);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_GEOLOGGING;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoLogging vGeoLogging in vGeoLoggings.Values)
			{
				// Every object read from the source has its State set to Changed before DBWrite.
				// This holds for each entity type in this method, and a new entity type added to
				// the export should follow the same two steps.
				vGeoLogging.State = GeoObject.GeoObjectState.Changed;
				vGeoLogging.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_GEOCONFIGURATIONITEM;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoConfigurationItem> vGeoConfigurationItems = vSourceDBConnector.FindGeoConfigurationItems("","","");
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_CONFIGURATIONITEM;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			// Configuration items are copied without changes; the replacements apply only to data
			// sources and maps.
			foreach(GeoConfigurationItem vGeoConfigurationItem in vGeoConfigurationItems.Values)
			{
				vGeoConfigurationItem.State = GeoObject.GeoObjectState.Changed;
				vGeoConfigurationItem.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_DATASOURCE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoDataSource> vGeoDataSources = vSourceDBConnector.FindGeoDataSource("", 0, "");
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_DATASOURCE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoDataSource vGeoDataSource in vGeoDataSources.Values)
			{
				vGeoDataSource.State = GeoObject.GeoObjectState.Changed;
				// Replacements are applied only when pExportReplacements is non-null and has at
				// least one item. They are applied before DBWrite, so the data source written to
				// the target carries them.
				if(pExportReplacements != null && pExportReplacements.Items.Length > 0)
				{
					DoExportReplacements(pExportReplacements,vGeoDataSource);
				}
				vGeoDataSource.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_TABLE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoTable> vGeoTables = vSourceDBConnector.FindGeoTables("", "", "", "", "", false);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_TABLES;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			// Tables are written before feature classes and fields, in the same fixed order as
			// their search steps.
			foreach(GeoTable vGeoTable in vGeoTables.Values)
			{
				vGeoTable.State = GeoObject.GeoObjectState.Changed;
				vGeoTable.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_FEATURECLASS;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoFeatureClass> vGeoFeatureClasses = vSourceDBConnector.FindGeoFeatureClasses("", "", "", "", null, false, null, false);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_FEATURECLASS;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoFeatureClass vGeoFeatureClass in vGeoFeatureClasses.Values)
			{
				vGeoFeatureClass.State = GeoObject.GeoObjectState.Changed;
				vGeoFeatureClass.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_FIELDS;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Fields are searched with null as the first argument, where most other Find calls
			// pass an empty string first.
			IDictionary<string, GeoField> vGeoFields = vSourceDBConnector.FindGeoFields(null, "", "", "", null, false);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_FIELD;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoField vGeoField in vGeoFields.Values)
			{
				vGeoField.State = GeoObject.GeoObjectState.Changed;
				vGeoField.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_FILTER;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoFilter> vGeoFilters = vSourceDBConnector.FindGeoFilter("");
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_FILTER;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoFilter vGeoFilter in vGeoFilters.Values)
			{
				vGeoFilter.State = GeoObject.GeoObjectState.Changed;
				vGeoFilter.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_GEOPRINTPROFILE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Unlike most sections, mDBConnector is not switched to the target after this Find.
			// The switch happens inside the loop, because each profile's properties must be read
			// from the source first.
			IDictionary<string, GeoPrintProfile> vGeoPrintProfils = vSourceDBConnector.FindGeoPrintProfiles("", "", "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_PRINTPROFILE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoPrintProfile vPrintProfil in vGeoPrintProfils.Values)
			{
				mDBConnector = vSourceDBConnector;
				// GetProperties runs while mDBConnector points at the source. The returned
				// Hashtable holds the values to reapply once the profile has been written to the
				// target.
				Hashtable vProperties = vPrintProfil.GetProperties();
				mDBConnector = vTargetDBConnector;
				vPrintProfil.State = GeoObject.GeoObjectState.Changed;
				vPrintProfil.DBWrite();
				// SetProperty is called only after DBWrite, so the properties are attached to a
				// profile that already exists in the target. Each value is cast to String, so a
				// value of another type in the table throws InvalidCastException.
				foreach(string strElementKey in vProperties.Keys)
				{
					vPrintProfil.SetProperty(strElementKey,(String)vProperties[strElementKey]);
				}
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_MAP;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoMap> vGeoMaps = vSourceDBConnector.FindGeoMaps("", "", "", "", "", false,null,false,null,false);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_MAP;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoMap vGeoMap in vGeoMaps.Values)
			{
				vGeoMap.State = GeoObject.GeoObjectState.Changed;
				if(pExportReplacements != null && pExportReplacements.Items.Length > 0)
				{
					// Maps get the same conditional replacements as data sources, again before
					// DBWrite.
					DoExportReplacements(pExportReplacements,vGeoMap);
				}
				vGeoMap.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_PROJECT;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// The project search passes GeoProjectPermissionType.GeoBaseMapPermission as its last
			// argument. As with print profiles, mDBConnector is switched per project inside the
			// loop.
			IDictionary<string, GeoProject> vGeoProjects = vSourceDBConnector.FindGeoProjects("", "", "", "", "", false, GeoProjectPermissionType.GeoBaseMapPermission);
			iState = GeoException.A_PROGRESS_SUB_SAVE_PROJECT;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoProject vGeoProject in vGeoProjects.Values)
			{
				mDBConnector = vSourceDBConnector;
				// Each project's maps are fetched from the source by passing the project's GUID as
				// the fourth Find argument. The project is written first, and the maps already
				// written in the map section are then linked with AppendMap.
				IDictionary<string, GeoMap> vProjectMaps = vSourceDBConnector.FindGeoMaps("", "", "", vGeoProject.GUID, "", false,null,false,null,false);
				mDBConnector = vTargetDBConnector;
				vGeoProject.State = GeoObject.GeoObjectState.Changed;
				vGeoProject.DBWrite();
				foreach(GeoMap vProjectMap in vProjectMaps.Values)
				{
					vGeoProject.AppendMap(vProjectMap);
				}
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_APPLICATION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoApplication> vGeoApplications = vSourceDBConnector.FindGeoApplications("","");
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_APPLICATION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoApplication vGeoApplication in vGeoApplications.Values)
			{
				vGeoApplication.State = GeoObject.GeoObjectState.Changed;
				vGeoApplication.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_APPLICATION_ACCESSFLAG;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Access flags come back as an IList rather than a dictionary, so the loop below
			// iterates the list itself instead of Values.
			IList<GeoApplicationAccessFlag> vGeoApplicationAccessFlags = vSourceDBConnector.FindGeoApplicationAccessFlags(null,"","",null);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_APPLICATION_ACCESSFLAG;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoApplicationAccessFlag vGeoApplicationAccessFlag in vGeoApplicationAccessFlags)
			{
				vGeoApplicationAccessFlag.State = GeoObject.GeoObjectState.Changed;
				vGeoApplicationAccessFlag.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_APPLICATION_ROLE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoApplicationRole> vGeoApplicationRoles = vSourceDBConnector.FindGeoApplicationRoles(null,"","",null);
			iState = GeoException.A_PROGRESS_SUB_SAVE_APPLICATION_ROLE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoApplicationRole vGeoApplicationRole in vGeoApplicationRoles.Values)
			{
				mDBConnector = vSourceDBConnector;
				// For each role, the flags found by passing the role as the last argument are read
				// from the source. They are appended only after the role itself has been written.
				// The flags were already written in the previous section.
				IList<GeoApplicationAccessFlag> vAppendedGeoApplicationAccessFlags = vSourceDBConnector.FindGeoApplicationAccessFlags(null,"","",vGeoApplicationRole);
				mDBConnector = vTargetDBConnector;
				vGeoApplicationRole.State = GeoObject.GeoObjectState.Changed;
				vGeoApplicationRole.DBWrite();
				foreach(GeoApplicationAccessFlag vAppendedAccessFlags in vAppendedGeoApplicationAccessFlags)
				{
					vGeoApplicationRole.AppendAccessFlag_Internal(vAppendedAccessFlags);
				}
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_APPLICATIONPROFILE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoApplicationProfile> vGeoApplicationProfiles = vSourceDBConnector.FindGeoApplicationProfiles("","","");
			iState = GeoException.A_PROGRESS_SUB_SAVE_APPLICATIONPROFILE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoApplicationProfile vGeoApplicationProfile in vGeoApplicationProfiles.Values)
			{
				mDBConnector = vSourceDBConnector;
				// Application profiles repeat the role pattern one level up. Each profile's roles
				// are read from the source, the profile is written, and the roles already exported
				// are then appended.
				IDictionary<string, GeoApplicationRole> vAppendedGeoApplicationRoles = vSourceDBConnector.FindGeoApplicationRoles(null,"","",vGeoApplicationProfile);
				mDBConnector = vTargetDBConnector;
				vGeoApplicationProfile.State = GeoObject.GeoObjectState.Changed;
				vGeoApplicationProfile.DBWrite();
				foreach(GeoApplicationRole vAppendedGeoApplicationRole in vAppendedGeoApplicationRoles.Values)
				{
					vGeoApplicationProfile.AppendApplicationRole_Internal(vAppendedGeoApplicationRole);
				}
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_USER;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoUser> vGeoUsers = vSourceDBConnector.FindGeoUsers("", "", "", "", "", false);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_USER;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoUser vGeoUser in vGeoUsers.Values)
			{
				vGeoUser.State = GeoObject.GeoObjectState.Changed;
				vGeoUser.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_GROUP;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
				// The group search passes eight empty strings. mDBConnector stays on the source
				// until after the save step is reported below.
				IDictionary<string, GeoGroup> vGeoGroups = vSourceDBConnector.FindGeoGroups("", "", "", "", "", "", "", "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_GROUP;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			// GUIDList is sized to the group count and passed by ref to every
			// Export_Internal_Group call, so entries added while exporting one group are visible
			// to the next.
			IList<string> GUIDList = new List<string>(vGeoGroups.Count);
			mDBConnector = vTargetDBConnector;
			foreach(GeoGroup vGeoGroup in vGeoGroups.Values)
			{
				// Both connectors are handed over because Export_Internal_Group receives the
				// source and the target explicitly, while mDBConnector is already on the target.
				Export_Internal_Group(vGeoGroup,vSourceDBConnector,vTargetDBConnector,ref GUIDList);
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_FEATURECLASS_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
				// Permissions for feature classes, tables and fields are exported only after
				// users, groups and the objects they refer to. In these sections mDBConnector is
				// switched to the target after the save step is reported, not before.
				IDictionary<string, GeoFeatureClassPermission> vGeoFeatureClassPermissions = vSourceDBConnector.FindGeoFeatureClassPermissions(null, null, "", "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_FEATURECLASS_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoFeatureClassPermission vGeoFeatureClassPermission in vGeoFeatureClassPermissions.Values)
			{
				vGeoFeatureClassPermission.State = GeoObject.GeoObjectState.Changed;
				vGeoFeatureClassPermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_TABLE_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
				IDictionary<string, GeoTablePermission> vGeoTablePermissions = vSourceDBConnector.FindGeoTablePermissions(null, null, "", "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_TABLE_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoTablePermission vGeoTablePermission in vGeoTablePermissions.Values)
			{
				vGeoTablePermission.State = GeoObject.GeoObjectState.Changed;
				vGeoTablePermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_FIELD_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
				IDictionary<string, GeoFieldPermission> vGeoFieldPermissions = vSourceDBConnector.FindGeoFieldPermissions(null, null, "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_FIELD_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoFieldPermission vGeoFieldPermission in vGeoFieldPermissions.Values)
			{
				vGeoFieldPermission.State = GeoObject.GeoObjectState.Changed;
				vGeoFieldPermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_LAYER;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Layers are searched with null as the first argument. They are written before the
			// layer permissions section that follows.
			IDictionary<string,GeoLayer> vGeoLayer = vSourceDBConnector.FindGeoLayers(null, "", "", "", "", "", null, false);
			iState = GeoException.A_PROGRESS_SUB_SAVE_LAYER;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoLayer vLayer in vGeoLayer.Values)
			{
				vLayer.State = GeoObject.GeoObjectState.Changed;
				vLayer.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_LAYER_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Layer permissions are searched with true as the last argument, as map permissions
			// are further down.
			IDictionary<string,GeoLayerPermission> vGeoLayerPermissions = vSourceDBConnector.FindGeoLayerPermissions(null, null, "", "", true);
			mDBConnector = vTargetDBConnector;
			iState = GeoException.A_PROGRESS_SUB_SAVE_LAYERPERMISSIONS;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoLayerPermission vGeoLayerPermission in vGeoLayerPermissions.Values)
			{
				vGeoLayerPermission.State = GeoObject.GeoObjectState.Changed;
				vGeoLayerPermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_MAPVIEWS;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Map views are exported before project configurations, templates and their
			// permissions.
			IDictionary<string, GeoMapView> vGeoMapViews = vSourceDBConnector.FindGeoMapViews(null, "", "", "", null, false);
			iState = GeoException.A_PROGRESS_SUB_SAVE_MAPVIEW;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoMapView vGeoMapView in vGeoMapViews.Values)
			{
				vGeoMapView.State = GeoObject.GeoObjectState.Changed;
				vGeoMapView.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_PROJECTCONFIGURATION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// The result name carries a 1 suffix but is used only in the loop below.
			IDictionary<string, GeoProjectConfiguration> vGeoProjectConfigurations1 = vSourceDBConnector.FindGeoProjectConfigurations(null, null, "", "", "", "", "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_PROJECTCONFIGURATION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoProjectConfiguration vGeoProjectConfiguration in vGeoProjectConfigurations1.Values)
			{
				vGeoProjectConfiguration.State = GeoObject.GeoObjectState.Changed;
				vGeoProjectConfiguration.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_TEMPLATE;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoTemplate> vGeoTemplates = vSourceDBConnector.FindGeoTemplates("", "", 0, "", null, false);
			iState = GeoException.A_PROGRESS_SUB_SAVE_TEMPLATE;
			FortschritState= GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			foreach(GeoTemplate vGeoTemplate in vGeoTemplates.Values)
			{
				mDBConnector = vSourceDBConnector;
				// Template maps are found by passing the template's GUID as the fifth Find
				// argument, one position after the project GUID used above. They are linked with
				// AppendMap after the template has been written.
				IDictionary<string, GeoMap> vTemplateMaps = vSourceDBConnector.FindGeoMaps("", "", "", "", vGeoTemplate.GUID, false, null, false, null, false);
				mDBConnector = vTargetDBConnector;
				vGeoTemplate.State = GeoObject.GeoObjectState.Changed;
				vGeoTemplate.DBWrite();
				foreach(GeoMap vTemplateMap in vTemplateMaps.Values)
				{
					vGeoTemplate.AppendMap(vTemplateMap);
				}
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_TEMPLATE_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Template permissions follow the templates so that each written permission belongs to
			// a template already present in the target.
			IDictionary<string, GeoTemplatePermission> vGeoTemplatePermissions = vSourceDBConnector.FindGeoTemplatePermissions(null, null, "");
			iState = GeoException.A_PROGRESS_SUB_SAVE_TEMPLATE_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoTemplatePermission vGeoTemplatePermission in vGeoTemplatePermissions.Values)
			{
				vGeoTemplatePermission.State = GeoObject.GeoObjectState.Changed;
				vGeoTemplatePermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_MAPVIEWS_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Map view permissions and map permissions come late in the order, after map views and
			// maps have both been written.
			IDictionary<string, GeoMapViewPermission> vGeoMapviewPermissions = vSourceDBConnector.FindGeoMapViewPermissions(null,null,"");
			iState = GeoException.A_PROGRESS_SUB_SAVE_MAPVIEWPERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoMapViewPermission vGeoMapViewPermission in vGeoMapviewPermissions.Values)
			{
				vGeoMapViewPermission.State = GeoObject.GeoObjectState.Changed;
				vGeoMapViewPermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_MAP_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoMapPermission> vGeoMapPermissions = vSourceDBConnector.FindGeoMapPermissions(null,null,"",null,true);
			iState = GeoException.A_PROGRESS_SUB_SAVE_MAPPERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoMapPermission vGeoMapPermission in vGeoMapPermissions.Values)
			{
				vGeoMapPermission.State = GeoObject.GeoObjectState.Changed;
				vGeoMapPermission.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_BASEMAP;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			// Base maps and then base map permissions form the last pair of steps; the final
			// Initiate_Processing call receives iProzess 57.
			IDictionary<string, GeoBaseMap> vGeoBaseMaps = vSourceDBConnector.FindGeoBaseMaps(null,"","","",null,false);
			iState = GeoException.A_PROGRESS_SUB_SAVE_BASEMAP;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoBaseMap vGeoBaseMap in vGeoBaseMaps.Values)
			{
				vGeoBaseMap.State = GeoObject.GeoObjectState.Changed;
				vGeoBaseMap.DBWrite();
			}
			iState = GeoException.A_PROGRESS_SUB_SEARCH_BASEMAP_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittName);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SERACH,A_PROGRESS_MAIN_SERACH_Name,iState,FortschritState);
			mDBConnector = vSourceDBConnector;
			IDictionary<string, GeoBaseMapPermission> vGeoBaseMapPermissions = vSourceDBConnector.FindGeoBaseMapPermissions(null,null,"");
			iState = GeoException.A_PROGRESS_SUB_SAVE_BASEMAP_PERMISSION;
			FortschritState = GeoException.GetExceptionName(iState,iFortschrittNameZiel);
			Initiate_Processing(iProzess++,A_PROGRESS_MAIN_SAVE,A_PROGRESS_MAIN_SAVE_Name,iState,FortschritState);
			mDBConnector = vTargetDBConnector;
			foreach(GeoBaseMapPermission vGeoBaseMapPermission in vGeoBaseMapPermissions.Values)
			{
				vGeoBaseMapPermission.State = GeoObject.GeoObjectState.Changed;
				vGeoBaseMapPermission.DBWrite();
			}
			// mDBConnector still points at the target from the last section when Save_Internal is
			// first called, here with the source label.
			Save_Internal(iFortschrittName);
			mDBConnector = vTargetDBConnector;
			//!!!!!!!!!!!!!!!! wegen der Funktion der Datenbank-Triggers (ChangeDate)
			bDataChanged = true;
			// The second Save_Internal runs with the target label and with bDataChanged forced to
			// true, per the trigger note above. A GeoException from it passes through, and
			// anything else becomes A_ERROR_LOADING_DATA_FOR_EXPORT with the original as the inner
			// exception.
			try
			{
				Save_Internal(iFortschrittNameZiel);
			}
			catch (GeoException e2)
			{
				throw e2;
			}
			catch (Exception e3)
			{
				throw new GeoException(GeoException.A_ERROR_LOADING_DATA_FOR_EXPORT,e3.Message,e3);
			}
			// Alles zurücksetzen und von vorne hochladen
			Reset();
			}
			finally
			{
			// The target connection is closed with true and mDBConnector is restored to the source
			// on both success and failure. When an exception escapes, the final Reset inside the
			// try is skipped.
			vTargetDBConnector.CloseDBConnection(true);							
			mDBConnector = vSourceDBConnector;
			}
			if(logger.IsDebugEnabled)
				logger.Debug("End ExportInternal");
		}
		
		/// <summary>
		/// Returns the schema version of the database described by pGeoOLEDB as text, using a
		/// connector that belongs to no instance.
		/// </summary>
		public static string GetDBVersion(GeoOLEDB pGeoOLEDB)
		{
			// The method is static, so it configures log4net from the application configuration
			// itself before its first log call.
			log4net.Config.DOMConfigurator.Configure();      
            
			logger.Info("Start DBVersion (GeoOLEDB)");

			// null is passed where the other calls pass this. Connect runs before the try, so if
			// connecting fails, CloseDBConnection is not called.
			GeoConnector vConnector = GetNewGeoConnector(null,pGeoOLEDB,false,false);
			vConnector.Connect();
			try 
			{
				double DBVersion = vConnector.SchemaVersion();
				// The format keeps at least one and at most three decimals. Examples: 3 gives
				// "3.0", 2.125 gives "2.125", and 2.12345 is rounded to "2.123". A comma decimal
				// separator is changed to a dot.
				return DBVersion.ToString("#0.0##").Replace(",",".");
			} 
			finally
			{
				vConnector.CloseDBConnection();
				logger.Info("End DBVersion (GeoOLEDB)");
			}
		}
		
		/// <summary>
		/// Runs the upgrade script in strFileName against the given database and returns the report
		/// from the connector. The upgrade is committed, with its new version stored, only when the
		/// report has no errors.
		/// </summary>
		public static GeoUpgradeReport UpgradeDatabase(GeoOLEDB pGeoOLEDB ,string strFileName,string pLogin,string pPassword)
		{
			log4net.Config.DOMConfigurator.Configure();      
			logger.Info("Start GeoUpgradeError UpgradeDatabase (GeoOLEDB, FileName)");

			GeoUpgradeReport errors = new GeoUpgradeReport();
			//
			// Connect to the given database
			//
			if(pGeoOLEDB.DBLogin().ToUpper().Equals(pLogin.ToUpper()) && pGeoOLEDB.DBPassword().ToUpper().Equals(pPassword.ToUpper()))		// Danger: use Service Connection
			{
				if(logger.IsDebugEnabled)
					logger.Debug("User identified by equal username/pwd as DB-User");
			}
			else if(pLogin.Equals(""))
				throw new GeoException(GeoException.A_USERNAME_REQIRED);
            
			// This is a fresh connector with no owning instance, as in GetDBVersion. Connect again
			// runs outside the try.
			GeoConnector vConnector = GetNewGeoConnector(null,pGeoOLEDB,false,false);
			vConnector.Connect();
			try 
			{
				// The report created above is replaced by the one the connector returns, so the
				// initial instance is only used if this call never returns.
				errors = vConnector.UpgradeDatabase(strFileName);
				// If the report has no errors, the stored version is set from the report and the
				// transaction is committed. Otherwise everything done by the script in this
				// transaction is rolled back.
				if(!errors.hasErrors)
				{
					vConnector.SetDBVersion(errors.Version);
					vConnector.CommitTransaction();
				}
				else
					vConnector.RollbackTransaction();
			} 
			finally
			{
				// The connection is closed with true in every case, including when UpgradeDatabase
				// throws before either commit or rollback.
				vConnector.CloseDBConnection(true);
			}
			logger.Info("End GeoUpgradeError[] UpgradeDatabase (GeoOLEDB, FileName)");

			return errors;
		}
		
		/// <summary>
		/// Public entry point for creating a project. It opens the connection, delegates, and
		/// closes the connection in finally. CreateProject_Internal calls CheckDBConnection and
		/// CloseDBConnection itself as well.
		/// </summary>
		public GeoProject CreateProject(string pName, string pDescription, string pConfigLocation)
		{
			try
			{
				CheckDBConnection();
				return CreateProject_Internal(pName, pDescription, pConfigLocation);
			}
			finally
			{
				CloseDBConnection();
			}
		}
		/// <summary>
		/// Builds a new project after a name check. This method itself calls no DBWrite, so the
		/// returned project is only constructed with this manager.
		/// </summary>
		internal GeoProject CreateProject_Internal(string pName, string pDescription, string pConfigLocation)
		{
			if(logger.IsInfoEnabled)
				logger.Info("Start CreateProject");
			if(logger.IsDebugEnabled)
			{
				logger.Debug("Name: " + pName);
				logger.Debug("Description: " + pDescription);
				logger.Debug("ConfigLocation: " + pConfigLocation);
			}
			try
			{
				CheckDBConnection();
				// Whatever FindProjects_Internal returns for the name with an empty description
				// counts as a clash. If the result holds one or more projects,
				// P_DUPLICATE_PROJECT_NAME_FOUND is thrown with pName and no project is created.
				if(FindProjects_Internal(pName,"").Length != 0)
				{
					throw new GeoException(GeoException.P_DUPLICATE_PROJECT_NAME_FOUND,pName);
				}
				else
				{
					GeoProject vProject = new GeoProject(this,pName,pDescription,pConfigLocation);
					if(logger.IsInfoEnabled)
					logger.Info("End CreateProject");
					return vProject;	
				}
			}
			finally
			{
				CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Public entry point for creating a template. The connection is checked before the call
		/// and closed in finally.
		/// </summary>
		public GeoTemplate CreateTemplate(string pName, GeoTemplateType pType)
		{
			try
			{
				CheckDBConnection();
				return CreateTemplate_Internal(pName, pType);
			}
			finally
			{
				CloseDBConnection();
			}
		}
		/// <summary>
		/// Unlike CreateProject_Internal, this method neither checks nor closes the connection, so
		/// it relies on its caller for both.
		/// </summary>
		internal GeoTemplate CreateTemplate_Internal(string pName, GeoTemplateType pType)
		{
			if(logger.IsInfoEnabled)
				logger.Info("Start CreateTemplate");
			if (logger.IsDebugEnabled)
			{
				logger.Debug("Name: " + pName);
				logger.Debug("Type: " + pType.ToString());
			}
			// Templates are searched by name with 0 as the second argument. Any result makes the
			// name a duplicate and throws TE_DUPLICATE_NAME_FOUND.
			if(FindTemplates_Internal(pName,0).Length != 0)
			{
				throw new GeoException(GeoException.TE_DUPLICATE_NAME_FOUND,pName);
			}
			else
			{
				GeoTemplate vTemplate = new GeoTemplate(this,pName,pType);
				if(logger.IsInfoEnabled)
					logger.Info("End CreateTemplate");
				return vTemplate;	
			}
		}
		
		/// <summary>
		/// Public entry point for creating a print profile. The connection is checked before the
		/// call and closed in finally.
		/// </summary>
		public GeoPrintProfile CreatePrintProfile(string pName, string pDescription)
		{
			try
			{
				CheckDBConnection();
				return CreatePrintProfile_Internal(pName, pDescription);
			}
			finally
			{
				CloseDBConnection();
			}
		}
		/// <summary>
		/// Checks the connection and the name, then builds a print profile. CloseDBConnection is
		/// called explicitly before the return on success, and in the catch on any failure,
		/// including the duplicate error.
		/// </summary>
		internal GeoPrintProfile CreatePrintProfile_Internal(string pName, string pDescription)
		{
			if(logger.IsInfoEnabled)
				logger.Info("Start CreatePrintProfile");
			if(logger.IsDebugEnabled)
			{
				logger.Debug("Name: " + pName);
				logger.Debug("Description: " + pDescription);
			}
			try
			{
				CheckDBConnection();
				// Any print profile returned for this name with an empty description makes the
				// name a duplicate and throws PP_DUPLICATE_NAME_FOUND.
				if(FindPrintProfiles_Internal(pName,"").Length != 0)
				{
					throw new GeoException(GeoException.PP_DUPLICATE_NAME_FOUND,pName);
				}
				else
				{
					GeoPrintProfile vPrintProfile = new GeoPrintProfile(this,pName,pDescription);
					if(logger.IsInfoEnabled)
						logger.Info("End CreatePrintProfile");
					CloseDBConnection();
					return vPrintProfile;	
				}
			}
			catch(Exception e)
			{  
				CloseDBConnection();
				throw e;
			}
		}
		
		/// <summary>
		/// Public search that wraps FindProjects_Internal between CheckDBConnection and
		/// CloseDBConnection. The connection is closed even when the search throws.
		/// </summary>
		public GeoProject[] FindProjects(string pName, string pDescription)
		{
			try
			{
				CheckDBConnection();
				return FindProjects_Internal(pName,pDescription);
			}
			finally
			{
				CloseDBConnection();
			}
		}
		#endregion
	}
}
