using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// This Class represents the GeoFeatureClass-Objects.
	/// A FeatureClass is a set of objects with the same geometrical appearance. A feature class can be part of a map.
	/// </summary>
	/// <remarks>
	/// <pre style="font-size:9">
	///	List of documented Methodes
	///	Constructor			- C'tor
	///	DBWrite()			- save Dataobject into DB
	///	DBValidate()		- Validates the unique constraints on DB
	///	State				- retrieves the actual state of the object
	///	Name				- retrieves/sets the name of the GeoFeatureClass
	///	Description			- retrieves/sets the description of the GeoFeatureClass
	///	Delete				- deletes the actual GeoFeatureClass in DB
	///	</pre>
	/// </remarks>
	public class GeoFeatureClass : GeoObject
	{
		/// <summary>
		/// Log4NetLogger
		/// </summary>
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region Member-Variables
		internal static string sqlTable				= "UM_FEATURECLASS";
		internal static string sqlFeatureClassName	= "NAME";
		internal static string sqlDesc				= "DESCRIPTION";
		internal static string sqlDataSourceID		= "DATASOURCE_ID";

		/// <summary>
		/// Member of Name
		/// </summary>
		private string strName	= "";
		/// <summary>
		/// Member of Description
		/// </summary>
		private string strDescription	= "";
		/// <summary>
		/// Member of DatSourceGUID
		/// </summary>
		private string strDataSourceGUID = "";		// GUID of the referenced DataSource on DB
		/// <summary>
		/// Member of Original Name
		/// </summary>
		private string strNameOrig = "";			// for check if a save is necessary
		/// <summary>
		/// Member of Original Description
		/// </summary>
		private string strDescriptionOrig = "";		// for check if a save is necessary
		/// <summary>
		/// Member of Original DataSourceGUID
		/// </summary>
		private string strDataSourceGUIDOrig = "";	// for check if a save is necessary
		#endregion

		#region GeoFeatureClass-General
		/// <summary>
		/// Constructor of GeoFeatureClass called for new created objects
		/// </summary>
		/// <param name="pUserMgmt">Reference to the user management</param>
		/// <param name="pName">New name of the GeoFeatureClass</param>
		/// <param name="pDescription">Description of the GeoFeatureClass</param>
		/// <param name="pDataSource">DataSource of the GeoFeatureClass</param>
		/// <remarks>
		///	Exceptions: ArgumentException -> pName,
		///				NullReferenceException -> pDataSource
		/// </remarks>
		internal GeoFeatureClass(GeoUserMgmt pUserMgmt, string pName, string pDescription, GeoDataSource pDataSource)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Constructor");
			if (pUserMgmt == null) throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
			if (pName == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			if (pName.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");

			State = GeoObject.GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;
			strName = pName;
			strDescription = pDescription;
			// pDataSource is dereferenced here without a null check, so passing null raises an
			// exception from the runtime rather than a GeoException.
			strDataSourceGUID = pDataSource.GUID;

			strGUID = GeoObject.NewGUID();

			// The feature class is written as soon as it is constructed; the Changed state is what
			// makes DBWrite save it.
			State = GeoObject.GeoObjectState.Changed ;
			DBWrite();
			if (logger.IsInfoEnabled) logger.Info("End Constructor");
		}

		/// <summary>
		/// Constructor of GeoFeatureClass called for loaded objects
		/// </summary>
		/// <param name="pUserMgmt">Reference to the user management</param>
		/// <param name="pGUID">GUID of the GeoFeatureClass</param>
		/// <param name="pName">Name of the GeoFeatureClass</param>
		/// <param name="pDescription">Description of the GeoFeatureClass</param>
		/// <param name="pDataSourceGUID">DataSourceGUID of the GeoFeatureClass</param>
		/// <remarks>
		///	Exceptions: NullReferenceException -> pGeoUserMgmt
		/// </remarks>
		internal GeoFeatureClass(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pDescription, string pDataSourceGUID)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
			if (pUserMgmt == null) throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");

			State = GeoObject.GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;
			strName = pName;
			strNameOrig = pName;
			strDescription = pDescription;
			strDescriptionOrig = pDescription;
			this.strGUID = pGUID;
			
			strDataSourceGUID = pDataSourceGUID;
			strDataSourceGUIDOrig = pDataSourceGUID;

			State = GeoObject.GeoObjectState.Loaded ;
			if (logger.IsInfoEnabled) logger.Info("End Constructor:GUID");
		}

		/// <summary>
		/// Deletes the permission of the FeatureClass. The permission is identified bi the Group object.
		/// </summary>
		/// <execptions>
		///	Exceptions: ArgumentException -> pGroup
		/// </execptions>
		public bool DeletePermission(GeoGroup pGroup)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				return DeletePermission_Internal(pGroup);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Deletes the permission of the FeatureClass. The permission is identified bi the Group object.
		/// </summary>
		/// <execptions>
		///	Exceptions: ArgumentException -> pGroup
		/// </execptions>
		internal bool DeletePermission_Internal(GeoGroup pGroup)
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteFeatureClassPermission:GeoGroup");
			if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");

			// Empty strings and this feature class limit the search to the permission that belongs
			// to this class and the given group.
			IDictionary<String,GeoFeatureClassPermission> ht = mUserMgmt.GeoConnector.FindGeoFeatureClassPermissions(this, pGroup,"","");
			// Deleting a permission that does not exist is not treated as an error: a warning is
			// logged and false is returned.
			if (ht.Count == 0) 
			{
				logger.Warn("Try to delete non-existing FeatureClassPermission");
				return false;
			}
			
			// At most one permission per group is expected, because AddPermission_Internal refuses
			// a second one, so only the first result is deleted.
			ht.Values.First().State = GeoObject.GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete((ht.Values.First()));
			if (logger.IsInfoEnabled) logger.Info("End DeletePermission:GeoGroup");
			return true;
		}
		
		/// <summary>
		/// Deletes the permission of the FeatureClass. The permission is identified bi the GeoFeatureClassPermission object.
		/// </summary>
		/// <execptions>
		///	Exceptions: ArgumentException -> DeletePermission
		///				NullReferenceException -> pPermission
		/// </execptions>
		public bool DeletePermission(GeoFeatureClassPermission pPermission)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				return DeletePermission_Internal(pPermission);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Deletes the permission of the FeatureClass. The permission is identified bi the GeoFeatureClassPermission object.
		/// </summary>
		/// <execptions>
		///	Exceptions: ArgumentException -> DeletePermission
		///				NullReferenceException -> pPermission
		/// </execptions>
		internal bool DeletePermission_Internal(GeoFeatureClassPermission pPermission)
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteFeatureClassPermission:GeoFeatureClassPermission");
			if (pPermission == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoFeatureClassPermission");

			// This overload calls the connector delete before setting the state, which is the
			// reverse of the group overload. It does not check that the permission belongs to this
			// feature class.
			mUserMgmt.GeoConnector.Delete(pPermission);
			pPermission.State = GeoObject.GeoObjectState.Deleted;
			if (logger.IsInfoEnabled) logger.Info("End DeletePermission:GeoFeatureClassPermission");
			return true;
		}
		#endregion

		#region Property-Methods
			/// <summary>
			/// Get/Set Name of the GeoFeatureClass
			/// </summary>
			public string Name
			{
				get{ return strName;}
				set
				{
					// A null or empty name is refused, so strName never becomes null through this
					// setter and the Equals call below is always on a real string.
					if (value == null || value.Equals(""))
						throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
					
					if (strName.Equals(value)==false)
					{
						strName = value;
						State = GeoObject.GeoObjectState.Changed;	
						DBWrite();
					}
				}
			}

			/// <summary>
			/// Get/Set Description of the GeoFeatureClass
			/// </summary>
			public string Description
			{
				get{ return strDescription;}
				set
				{
					// The description may be null, because the != operator compares strings
					// without dereferencing them; the constructor also accepts a null description.
					if (strDescription != value)
					{
						strDescription = value;
						State = GeoObject.GeoObjectState.Changed;	
						DBWrite();
					}
				}
			}

			/// <summary>
			/// Get/Set DataSource of the GeoFeatureClass
			/// </summary>
			public GeoDataSource DataSource
			{
				get
				{
					try 
					{
						// The public getter opens and closes the connection around the lookup.
						// DataSource_Internal skips this and expects the caller to manage the
						// connection.
						mUserMgmt.CheckDBConnection();
						return _GetDataSource();
					}
					finally
					{
						mUserMgmt.CloseDBConnection();
					}
				}
				// Unlike the getter, the setter does not open a connection before DBWrite is
				// called.
				set {_SetDataSource(value);}
			}

			/// <summary>
			/// Get/Set DataSource of the GeoFeatureClass
			/// </summary>
			public GeoDataSource DataSource_Internal
			{
				get {return _GetDataSource();}
				set {_SetDataSource(value);}
			}

			/// <summary>
			/// _Get DataSource of the GeoFeatureClass
			/// </summary>
			private GeoDataSource _GetDataSource()
			{
				// An empty GUID means no data source is assigned, so null is returned without a
				// lookup.
				if (strDataSourceGUID.Equals("")) return null;
				return mUserMgmt.FindDataSourceByGUID_Internal(strDataSourceGUID);
			}
		
			/// <summary>
			/// _Set DataSource of the GeoFeatureClass
			/// </summary>
			private void _SetDataSource(GeoDataSource value)
			{
				// A feature class always needs a data source, so null is refused.
				if (value == null) throw new GeoException(GeoException.FC_DATASOURCE_REQUIRED);
				if (value.GUID.Equals(strDataSourceGUID) == false)
				{
					strDataSourceGUID = value.GUID;
					State = GeoObject.GeoObjectState.Changed;	
					DBWrite();
				}
			}
		#endregion

		#region Additional-Property-Methods
			/// <summary>
			/// Get original Name of the GeoFeatureClass
			/// </summary>
			internal string NameOrig
			{
				get{ return strNameOrig;}
			}

			/// <summary>
			/// Get original Description of the GeoFeatureClass
			/// </summary>
			internal string DescriptionOrig
			{
				get{ return strDescriptionOrig;}
			}

			/// <summary>
			/// Get original DataSource of the GeoFeatureClass
			/// </summary>
			internal string DataSourceGUIDOrig
			{
				get{ return strDataSourceGUIDOrig;}
			}

			/// <summary>
			/// Get DataSource of the GeoFeatureClass
			/// </summary>
			internal string DataSourceGUID
			{
				get{ return strDataSourceGUID;}
			}

			/// <summary>
			/// Get all Fields of the GeoFeatureClass
			/// </summary>
			public GeoField[] Fields
			{
				get
				{
					try 
					{
						mUserMgmt.CheckDBConnection();
						return Fields_Internal;
					}
					finally
					{
						mUserMgmt.CloseDBConnection();
					}
				}
			}

			/// <summary>
			/// Get all Fields of the GeoFeatureClass
			/// </summary>
			internal GeoField[] Fields_Internal
			{
				get
				{
					if (logger.IsInfoEnabled) logger.Info("Start Fields");
					// An empty name and GUID together with a null group list every field of this
					// feature class.
					IDictionary<String,GeoField> ht = mUserMgmt.GeoConnector.FindGeoFields(this, "", "","",null,true);
					if (logger.IsInfoEnabled) logger.Info("End Fields");
					// Order follows the dictionary returned by the connector; no sorting is done
					// here.
					return ht.Values.ToArray();
				}
			}
		#endregion

		#region GeoFeatureClass-Field-Methods
		/// <summary>
		/// Get a specified Field.
		/// </summary>
		public GeoField Field(string pName)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return Field_Internal(pName);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}

		/// <summary>
		/// Get a specified Field.
		/// </summary>
		internal GeoField Field_Internal(string pName)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Field");
			IDictionary<String,GeoField> ht = mUserMgmt.GeoConnector.FindGeoFields(this, pName, "","",null,true);
			if (ht.Count == 0) 
			{
				if (logger.IsInfoEnabled) logger.Info("End Field not found");
				// A missing field throws an exception rather than returning null.
				throw new GeoException(GeoException.FC_FIELD_NOT_FOUND, pName);
			}
			if (logger.IsInfoEnabled) logger.Info("End Field found");
			return ht.Values.First();
		}

		/// <summary>
		/// Get all Fields for a specified Group.
		/// </summary>
		public GeoField[] Field(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return Field_Internal(pGroup, pWhereGeoPermissionforGroupExists);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}

		/// <summary>
		/// Get all Fields for a specified Group.
		/// </summary>
		internal GeoField[] Field_Internal(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Field (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");
			IDictionary<String,GeoField> ht = mUserMgmt.GeoConnector.FindGeoFields(this, "", "","",pGroup,pWhereGeoPermissionforGroupExists);
			if (logger.IsInfoEnabled) logger.Info("End Field (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");
			return ht.Values.ToArray();
		}

		/// <summary>
		/// Get a specified Field.
		/// </summary>
		public GeoField FieldByGUID(string pGUID)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return FieldByGUID_Internal(pGUID);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Get a specified Field.
		/// </summary>
		internal GeoField FieldByGUID_Internal(string pGUID)
		{
			if (logger.IsInfoEnabled) logger.Info("Start FieldbyGUID");
			IDictionary<String,GeoField> ht = mUserMgmt.GeoConnector.FindGeoFields(this, "", "",pGUID,null,true);
			if (ht.Count == 0) 
			{
				if (logger.IsInfoEnabled) logger.Info("End FieldbyGUID not found");
				throw new GeoException(GeoException.FC_FIELD_NOT_FOUND, pGUID);
			}
			if (logger.IsInfoEnabled) logger.Info("End FieldbyGUID found");
			return ht.Values.First();
		}

		/// <summary>
		/// Insert a new Field
		/// </summary>
		public GeoField InsertField(string pName, string pDescription)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return InsertField_Internal(pName, pDescription);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Insert a new Field
		/// </summary>
		internal GeoField InsertField_Internal(string pName, string pDescription)
		{
			if (logger.IsInfoEnabled) logger.Info("Start InsertField");
			if (logger.IsDebugEnabled) logger.Debug("Name: " + pName);
			if (logger.IsDebugEnabled) logger.Debug("Description: " + pDescription);

			if (pName == null || pName.Equals("")) throw new GeoException(GeoException.GF_NAME_REQUIRED);
			// Field names must be unique within a feature class, so the name is looked up before
			// the field is created.
			if (mUserMgmt.GeoConnector.FindGeoFields(this, pName,"","",null,true).Count > 0) throw new GeoException(GeoException.GF_DUPLICATE_NAME, pName);
			// The GeoField constructor is given this class's GUID as its owner.
			GeoField pField = new GeoField(mUserMgmt, this.GUID, pName, pDescription);
			if (logger.IsInfoEnabled) logger.Info("End InsertField");
			return pField;
		}

		/// <summary>
		/// Delete all Fields for a specified Feature-Class.
		/// </summary>
		public bool DeleteAllFields()
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return DeleteAllFields_Internal();
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}

		/// <summary>
		/// Delete all Fields for a specified Feature-Class.
		/// </summary>
		internal bool DeleteAllFields_Internal()
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteAllFields");
			// Set Flag that Data CacheHas changed
			mUserMgmt.bDataChanged = true;

			mUserMgmt.GeoConnector.DeleteAllFields(this);
			if (logger.IsInfoEnabled) logger.Info("End DeleteAllFields");
			return true;
		}
		
		/// <summary>
		/// Delete an Field by using a Field-Object.
		/// </summary>
		public bool DeleteField(GeoField pField)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return DeleteField_Internal(pField);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}

		/// <summary>
		/// Delete an Field by using a Field-Object.
		/// </summary>
		internal bool DeleteField_Internal(GeoField pField)
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteField:GeoField");
			if (pField == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoField");
			if (logger.IsDebugEnabled) logger.Debug("Name: " + System.Convert.ToString(pField.Name));

			// The state becomes Deleted before the connector delete; the field is not checked to
			// belong to this feature class.
			pField.State = GeoObject.GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(pField);
			if (logger.IsInfoEnabled) logger.Info("End DeleteField:GeoField");
			return true;
		}
		
		/// <summary>
		/// Delete an Field by using the Filed-Name.
		/// </summary>
		public bool DeleteField(string pFieldName)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return DeleteField_Internal(pFieldName);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Delete an Field by using the Filed-Name.
		/// </summary>
		internal bool DeleteField_Internal(string pFieldName)
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteField:FieldName");
			if (logger.IsDebugEnabled) logger.Debug("Name: " + pFieldName);

			IDictionary<String,GeoField> ht = mUserMgmt.GeoConnector.FindGeoFields(this, pFieldName, "","",null,true);

			// An unknown field name is not an error: a warning is logged and false is returned.
			if (ht.Count > 0)
			{
				ht.Values.First().State = GeoObject.GeoObjectState.Deleted;
				mUserMgmt.GeoConnector.Delete(ht.Values.First());
				if (logger.IsInfoEnabled) logger.Info("End DeleteField:Name");
				return true;
			}

			logger.Warn("Try to delete non-existing Field");
			return false;
		}
		#endregion

		#region GeoFeatureClass-Internal-Methods
		/// <summary>
		/// Validation of Database-Ids
		/// </summary>
		internal bool DBValidate()
		{
			// There are no unique-constraint checks here; this always returns true.
			if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
			bool bCheck = true;

			if (logger.IsInfoEnabled) logger.Info("End DBValidate");
			return bCheck;
		}

		/// <summary>
		/// Saves modifications of the GeoFeatureClass in the Database
		/// </summary>
		internal bool DBWrite()
		{
			if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
			if (IsSaveNecessary == true)
			{
				if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
				mUserMgmt.GeoConnector.Save(this);
				// Name and Description are read through their getters, which return the same
				// fields without side effects.
				strNameOrig				= Name;
				strDescriptionOrig		= Description;
				strDataSourceGUIDOrig	= strDataSourceGUID;

				State = GeoObject.GeoObjectState.Saved;	
				if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
			}
			return true;
		}
		
		/// <summary>
		/// Deletes the actual GeoFeatureClass in the Database
		/// </summary>
		public override void Delete()
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				Delete_Internal();
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Deletes the actual GeoFeatureClass in the Database
		/// </summary>
		internal  void Delete_Internal()
		{
			if (logger.IsInfoEnabled) logger.Info("Start Delete");
			if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency");
			// Deletion is refused while any layer is based on this feature class; the message
			// names the first layer as map name/layer name.
			GeoLayer[] pLayer = mUserMgmt.FindLayersByFeatureClass_Internal(strGUID);
			// pLayer[0].Map is dereferenced, so a layer with no map raises a runtime exception
			// instead of the consistency error.
			if (pLayer.Length != 0) throw new GeoException(GeoException.FC_DELETE_CONSISTENCY_ERROR,System.Convert.ToString(pLayer.Length),pLayer[0].Map.Name + "/" + pLayer[0].Name, pLayer[0].GUID);
			if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency");
			
			State = GeoObject.GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(this);
			if (logger.IsInfoEnabled) logger.Info("End Delete");
		}

		/// <summary>
		/// Outputs the content of one GeoFeatureClass-Object
		/// </summary>
		/// <param name="plogger">log4net-Logger that should be used for debug-output.</param>
		internal void Debug(log4net.ILog plogger)
		{
			plogger.Error("*************Content of GeoApplicationRoleAccessFlag****");
			plogger.Error("GUID:" + GUID);
			plogger.Error("Name:" + strName + "/" + strNameOrig);
			plogger.Error("Description:" + strDescription + "/" + strDescriptionOrig);
			plogger.Error("DataSolurce-GUID:" + strDataSourceGUID + "/" + strDataSourceGUIDOrig);
			plogger.Error("********************************************************");
		}

		/// <summary>
		/// Compares two GeoFeatureClass-Objects, typical situation is sorting.
		/// </summary>
		/// <param name="obj">Refernced object to compare.</param>
		/// <returns>integer value to identify the result of the comparison</returns>
		public override int CompareTo(object obj)
		{
			// Sorting is by name only and uses the culture-sensitive string CompareTo; any other
			// type throws.
			if (obj is GeoFeatureClass)
				return this.Name.CompareTo(((GeoFeatureClass)obj).Name);
			else
				throw new Exception("Object for Comparison is not an GeoFeatureClass");
		}
		#endregion

		#region GeoFeatureClassPermission-Methods

		/// <summary>
		/// Gets all Permissions for a GeoFeatureClass.
		/// </summary>
		/// <value>All Permission-Objects.</value>
		public GeoFeatureClassPermission[] Permissions
		{
			get
			{
				try 
				{
					mUserMgmt.CheckDBConnection();
					return Permissions_Internal;
				}
				finally
				{
					mUserMgmt.CloseDBConnection();
				}
			}
		}

		/// <summary>
		/// Gets all Permission for a GeoFeatureClass.
		/// </summary>
		/// <value>All Permission-Objects.</value>
		internal GeoFeatureClassPermission[] Permissions_Internal
		{
			get
			{
				if (logger.IsInfoEnabled) logger.Info("Start Permissions");
				// A null group and empty GUIDs return every permission of this feature class.
				return mUserMgmt.GeoConnector.FindGeoFeatureClassPermissions(this,null,"","").Values.ToArray();
			}
		}
		
		/// <summary>
		/// Checks if  a special Permissions for a FeatureClass exists.
		/// </summary>
		/// <param name="pGroup">GeoGroup-Object.</param>
		/// <returns>Identifies if a special Permissions for a FeatureClass exists.</returns>
		/// <exception>ArgumentException -> "Group"</exception>
		public bool hasPermission(GeoGroup pGroup)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return hasPermission_Internal(pGroup);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Checks if  a special Permissions for a FeatureClass exists.
		/// </summary>
		/// <param name="pGroup">GeoGroup-Object.</param>
		/// <returns>Identifies if a special Permissions for a FeatureClass exists.</returns>
		/// <exception>ArgumentException -> "Group"</exception>
		internal bool hasPermission_Internal(GeoGroup pGroup)
		{
			if (logger.IsInfoEnabled) logger.Info("Start hasPermission:Group");
			if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
			IDictionary<String,GeoFeatureClassPermission> ht = mUserMgmt.GeoConnector.FindGeoFeatureClassPermissions(this,pGroup,"","");
			if (logger.IsInfoEnabled) logger.Info("End hasPermission:Group");
			return ht.Count > 0;
		}
		
		/// <summary>
		/// Gets the Permission of the FeatureClass for a group.
		/// </summary>
		/// <param name="pGroup">GeoGroup-Object.</param>
		/// <returns>The Permission of the FeatureClass for the group.</returns>
		/// <exception>NullReferenceException -> "Group", Permission for the group not found</exception>
		public GeoFeatureClassPermission Permission(GeoGroup pGroup)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return Permission_Internal(pGroup);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Gets the Permission of the FeatureClass for a group.
		/// </summary>
		/// <param name="pGroup">GeoGroup-Object.</param>
		/// <returns>The Permission of the FeatureClass for the group.</returns>
		/// <exception>NullReferenceException -> "Group", Permission for the group not found</exception>
		internal GeoFeatureClassPermission Permission_Internal(GeoGroup pGroup)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Permissions:Group");
			if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
			IDictionary<String,GeoFeatureClassPermission> ht = mUserMgmt.GeoConnector.FindGeoFeatureClassPermissions(this, pGroup,"","");
			if (ht.Count == 0) 
			{
				if (logger.IsInfoEnabled) logger.Info("End Permissions:Group -> not found");
				throw new GeoException(GeoException.FC_PERMISSION_GROUP_NOT_FOUND, pGroup.Name);
			}
			if (logger.IsInfoEnabled) logger.Info("End Permissions:Group -> found");
			return ht.Values.First();
		}

		/// <summary>
		/// Gets a Permission of the FeatureClass by its GUID.
		/// </summary>
		/// <param name="pGUID">GUID of the GeoFeatureClassPermission-Object.</param>
		/// <returns>The Permission with the given GUID.</returns>
		/// <exception>NullReferenceException -> "pGUID", Permission not found</exception>
		public GeoFeatureClassPermission PermissionByGUID(string pGUID)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return PermissionByGUID_Internal(pGUID);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Gets a Permission of the FeatureClass by its GUID.
		/// </summary>
		/// <param name="pGUID">GUID of the GeoFeatureClassPermission-Object.</param>
		/// <returns>The Permission with the given GUID.</returns>
		/// <exception>NullReferenceException -> "pGUID", Permission not found</exception>
		internal GeoFeatureClassPermission PermissionByGUID_Internal(string pGUID)
		{
			if (logger.IsInfoEnabled) logger.Info("Start PermissionByGUID:pGUID");
			// Only null is checked; an empty GUID passes through to the connector lookup.
			if (pGUID == null) throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			IDictionary<String,GeoFeatureClassPermission> ht = mUserMgmt.GeoConnector.FindGeoFeatureClassPermissions(this,null,pGUID,"");
			if (ht.Count == 0) 
			{
				if (logger.IsInfoEnabled) logger.Info("End Permissions:Group -> not found");
				// The group-not-found code is reused here, with the GUID as the detail.
				throw new GeoException(GeoException.FC_PERMISSION_GROUP_NOT_FOUND, pGUID);
			}
			if (logger.IsInfoEnabled) logger.Info("End Permissions:Group -> found");
			return ht.Values.First();
		}

		/// <summary>
		/// Adds a new permission.
		/// </summary>
		/// <param name="pGroup">GeoGroup-Object.</param>
		/// <param name="pFilter">GeoFilter-Object.</param>
		/// <param name="pView">Grants permission to retrive data.</param>
		/// <param name="pSelect">Grants permission to select objects in the map.</param>
		/// <param name="pQueryAttr">Grants permission to query attributes.</param>
		/// <param name="pQueryMetaInfo">Grants permission to query meta-information.</param>
		/// <param name="pCreate">Grants permission to create new objects.</param>
		/// <param name="pModify">Grants permission to modifiy existing objects.</param>
		/// <param name="pDelete">Grants permission to delete existing objects.</param>
		/// <returns>created GeoFeatureClassPermission-Objects.</returns>
		/// <exception>NullReferenceException -> "GeoGroup", permission for the group does already exist</exception>
		public GeoFeatureClassPermission AddPermission(GeoGroup pGroup, GeoFilter pFilter, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return AddPermission_Internal(pGroup,pFilter,pView,pSelect,pQueryAttr,pQueryMetaInfo,pCreate,pModify,pDelete);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		
		/// <summary>
		/// Adds a new permission.
		/// </summary>
		/// <param name="pGroup">GeoGroup-Object.</param>
		/// <param name="pFilter">GeoFilter-Object.</param>
		/// <param name="pView">Grants permission to retrive data.</param>
		/// <param name="pSelect">Grants permission to select objects in the map.</param>
		/// <param name="pQueryAttr">Grants permission to query attributes.</param>
		/// <param name="pQueryMetaInfo">Grants permission to query meta-information.</param>
		/// <param name="pCreate">Grants permission to create new objects.</param>
		/// <param name="pModify">Grants permission to modifiy existing objects.</param>
		/// <param name="pDelete">Grants permission to delete existing objects.</param>
		/// <returns>created GeoFeatureClassPermission-Objects.</returns>
		/// <exception>NullReferenceException -> "GeoGroup", permission for the group does already exist</exception>
		internal GeoFeatureClassPermission AddPermission_Internal(GeoGroup pGroup, GeoFilter pFilter, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete)
		{
			if (logger.IsDebugEnabled) logger.Debug("Start AddPermission");
			// Checks
			if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");

			IDictionary<String,GeoFeatureClassPermission> ht = mUserMgmt.GeoConnector.FindGeoFeatureClassPermissions(this, pGroup,"","");
			// Only one permission per group is allowed for each feature class, which is what lets
			// the lookups above use the first result.
			if (ht.Count > 0) 
			{
				if (logger.IsDebugEnabled) logger.Debug("End AddPermission_Internal -> group already found");
				throw new GeoException(GeoException.FC_DUPLICATE_PERMISSION_GROUP_FOUND, pGroup.Name);
			}

			// pFilter is passed on without a null check here; whether a permission without a
			// filter is valid is left to GeoFeatureClassPermission.
			GeoFeatureClassPermission pFeatureClassPermission = new GeoFeatureClassPermission(mUserMgmt, this.GUID, pGroup, pFilter, pView, pSelect, pQueryAttr, pQueryMetaInfo, pCreate, pModify, pDelete);	
			if (logger.IsDebugEnabled) logger.Debug("End AddPermission");
			return pFeatureClassPermission;			
		}
		#endregion

		#region GeoFeatureClass-Layer-Methods
		/// <summary>
		/// Get all Layers which are based in this FeatureClass.
		/// </summary>
		public GeoLayer[] Layers
		{
			get 
			{
				try 
				{
					mUserMgmt.CheckDBConnection();
					return Layers_Internal;
				}
				finally
				{
					mUserMgmt.CloseDBConnection();
				}
			}
		}
		
		/// <summary>
		/// Get all Layers which are based in this FeatureClass.
		/// </summary>
		private GeoLayer[] Layers_Internal
		{
			get 
			{
				return mUserMgmt.FindLayersByFeatureClass_Internal(strGUID);
			}
		}
		#endregion

		/// <summary>
		/// This function dislpays the name of the object in the GUI.
		/// </summary>
		/// <param name="bToolTip">A flag indicating wether the name is used in a tool tip or not.</param>
		/// <returns>The name of the object which is usually displayed in the GUI.</returns>
		public override string DisplayName(bool bToolTip)
		{
			// A null or empty Description, which the loaded constructor and the Description
			// setter both allow, shows the name alone.
			if (string.IsNullOrEmpty(Description)) return Name;
			return Name + " (" + Description + ")";
		}
	}
}
