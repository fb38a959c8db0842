using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Class to represent one Group with its properties.
	/// This Class could only be created through GeoUserMgmt Objects.
	/// Method DBWrite and DBValidate are Methods to handly Database Transactions
    /// </summary>
    public class GeoGroup : GeoObject
	{
        //Logging
        static private readonly ILog logger =LogManager.GetLogger(typeof(GeoGroup));

        //Variables to identify the Group
        static internal string sqlTable =  "UM_GROUP";
        static internal string sqlName = "NAME";
        static internal string sqlDescription = "DESCRIPTION";
        static internal string sqlParentGroup = "PARENT_ID";
        static internal string sqlApplicationProfileID = "APP_PROFILE_ID";
        static internal string sqlFilterID = "FILTER_ID";
        static internal string sqlClientID = "CLIENT_ID";
        static internal string sqlCompany = "COMPANY";
        static internal string sqlDivision = "DIVISION";
        static internal string sqlDepartment = "DEPARTMENT";
        static internal string sqlAddress = "ADDRESS";
        static internal string sqlPostal_Code = "POSTAL_CODE";
        static internal string sqlCity = "CITY";
        static internal string sqlCountry = "COUNTRY";
        static internal string sqlNotification = "NOTIFICATION";

        //Variables for GeoGroup-Project Relation
        static internal string sqlTableGroupProject = "UM_GROUP_PROJECT";
        static internal string sqlGroupProject_ProjectID = "PROJECT_ID";
        static internal string sqlGroupProject_GroupID = "GROUP_ID";

        //Variables for GeoGroup-User Relation
        static internal string sqlTableGroupUser = "UM_GROUP_USER";
        static internal string sqlGroupUser_UserID = "USER_ID";
        static internal string sqlGroupUser_GroupID = "GROUP_ID";

        //For internal use
        private bool bNotification;
        private bool bNotificationOrig;

		private string strName = "";
		private string strDescription = "";

		private string strNameOrig = "";
		private string strDescriptionOrig = "";

        private string strClientID = "";
        private string strClientIDOrig = "";

        //Parent
        private string strParentGroupGUID = "";
        private string strParentGroupOrigGUID = "";

        //Filter
        private string strFilter = "";
        private string strFilterOrig = "";

        //Info
        private string strCompany = "";
        private string strDivision = "";
        private string strDepartment = "";
        private string strAddress = "";
        private string strPostal_Code = "";
        private string strCity = "";
        private string strCountry = "";

        private string strCompanyOrig = "";
        private string strDivisionOrig = "";
        private string strDepartmentOrig = "";
        private string strAddressOrig = "";
        private string strPostal_CodeOrig = "";
        private string strCityOrig = "";
        private string strCountryOrig = "";

        //Profile
        private string strApplicationProfileGUID = "";
        private string strApplicationProfileGUIDOrig = "";

		/// <summary>
		/// This Method creates a new Instance of an Geo Group Object.
		/// </summary>
		/// <param name="pUserMgmt">GeoUserMgmt Object to specify in which Usermangagement this Group will be created.</param>
		/// <param name="pName">Name of Group</param>
		/// <param name="pDescription">Description of Group</param>
		internal GeoGroup(GeoUserMgmt pUserMgmt, string pName, string pDescription)
		{
            logger.Info("Start Constructor");

            //Set UserMgmt
			mUserMgmt=pUserMgmt;

			//Do some Checks before creating Object
			//1. Name is not null
			if (String.IsNullOrEmpty(pName)) 
			{ 
				// This check rejects both null and "". The loading constructor below makes the
				// same check in two steps.
				throw new GeoException(GeoException.A_NULLREFERENCE,"GeoGroup.Name"); 
			}
			

			//Set Group-Properties
			State= GeoObjectState.Initiated;
			// The new-group constructor makes a fresh GUID and writes the row straight away
			// through DBWrite. A failed save throws out of the constructor, so no half-built group
			// is handed back.
			strGUID = NewGUID();
			strName=pName;
			strDescription=pDescription;

			//Database-Object does not exist -> Save it
			State = GeoObjectState.Changed;

            // Do start Write
            strParentGroupGUID = "";
            DBWrite();
            
            logger.Info("End Constructor");

		}

        /// <summary>
        /// Loads an existing group from stored values. Each current field is seeded with its Orig
        /// twin, so IsSaveNecessary sees no difference and nothing is written until a setter
        /// changes a value. The state ends as Loaded, not Changed.
        /// </summary>
        internal GeoGroup(GeoUserMgmt pUserMgmt, string pGUID, string pName,string pDescription,string pParentGroupGUID,
            string pApplicationProfileGUID, string pFilterGUID, string pClientID, string pCompany, string pDivision,
            string pDepartment,string pAddress,string pPostal_code,string pCity,string pCountry, bool pNotification)
		{
            logger.Info("Start Constructor");
            //Set UserMgmt
			mUserMgmt=pUserMgmt;

            //Do some Checks before creating Object
            //1. Name is not null
            if (pName == null) 
			{ 
				throw new GeoException(GeoException.A_NULLREFERENCE,"GeoGroup.Name"); 
			}
			if (pName.Equals(""))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE,"GeoGroup.Name");
			}
            
			//Set Group-Properties
            strParentGroupGUID = pParentGroupGUID;
            strParentGroupOrigGUID = pParentGroupGUID;
			State= GeoObjectState.Initiated;
			strName=pName;
			strNameOrig = pName;
			strDescription=pDescription;
			strDescriptionOrig = pDescription;
			strGUID = pGUID;
            strFilter = pFilterGUID;
            strFilterOrig = pFilterGUID;
            strApplicationProfileGUID = pApplicationProfileGUID;
            strApplicationProfileGUIDOrig = pApplicationProfileGUID;
            strClientID = pClientID;
            strClientIDOrig = pClientID;
            //info
            strCompany = pCompany;
            strCompanyOrig = pCompany;
            strDivision = pDivision;
            strDivisionOrig = pDivision;
            strDepartment = pDepartment;
            strDepartmentOrig = pDepartment;
            strAddress = pAddress;
            strAddressOrig = pAddress;
            strPostal_Code = pPostal_code;
            strPostal_CodeOrig = pPostal_code;
            strCity = pCity;
            strCityOrig = pCity;
            strCountry = pCountry;
            strCountryOrig = pCountry;
            //performance settings
            bNotification = pNotification;
            bNotificationOrig = pNotification;
			//Set State loaded
			State = GeoObjectState.Loaded;
            logger.Info("End Constructor");
		}
        #region PublicProperties
        /// <summary>
        /// Returns the Name of this Group. 
        /// If you change the Name of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
		public string Name
		{
			get {return strName;}
            set {
                    //Check if name is Null//""
                if (value == null) 
                { 
                    throw new GeoException(GeoException.A_NULLREFERENCE,"Group-Name"); 
                }
                if (value.Equals(""))
                {
                    throw new GeoException(GeoException.A_NULLREFERENCE,"Group-Name");
                }
 			
         		//Only set if changed
                if (!value.Equals(strName)) { strName = value; State = GeoObjectState.Changed; DBWrite(); }
                }
		}
        /// <summary>
        /// Returns a Description of this Group. 
        /// </summary>
		public string Description
		{
			get {return strDescription;}
			//Only set if changed
            set { if (!strDescription.Equals(value)) { State = GeoObjectState.Changed; strDescription = value; DBWrite(); } }
		}
        /// <summary>
        /// Returns the unique ID under which this  group can be accessed from external Clients like ESRI
        /// If you change the ClientID of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Client_ID
        {
            get { return strClientID; }
            //Only set if changed
            set { if (!strClientID.Equals(value)) { State = GeoObjectState.Changed; strClientID = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the Filter which will be applied to this group, until another (lower positioned) Group is beneath
        /// If you change the filter of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public GeoFilter Filter
        {
            // Each public wrapper opens the database connection, calls the _Internal twin, and
            // closes the connection in finally, even when the call throws. Internal code calls the
            // _Internal members directly so that it does not open and close the connection again.
            get { try { mUserMgmt.CheckDBConnection(); return Filter_Internal; } finally { mUserMgmt.CloseDBConnection(); } }
            //Only set if changed
            set { Filter_Internal = value; }
        }

        /// <summary>
        /// Returns the Company associated with this Group.
        /// If you change Company of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Company
        {
            get { return strCompany; }
            set { if (!strCompany.Equals(value)) { State = GeoObjectState.Changed; strCompany = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the Division associated with this Group.
        /// If you change Division of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Division
        {
            get { return strDivision; }
            set { if (!strDivision.Equals(value)) { State = GeoObjectState.Changed; strDivision = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the Department associated with this Group.
        /// If you change the Department of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Department
        {
            get { return strDepartment; }
            set {  if (!strDepartment.Equals(value)) { State = GeoObjectState.Changed; strDepartment = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the Address associated with this Group.
        /// If you change the Address of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Address
        {
            get { return strAddress; }
            set {  if (!strAddress.Equals(value)) { State = GeoObjectState.Changed; strAddress = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the Postal_Code associated with this Group.
        /// If you change the Postal_Code of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Postal_Code
        {
            get { return strPostal_Code; }
            set { if (!strPostal_Code.Equals(value)) { State = GeoObjectState.Changed; strPostal_Code = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the City associated with this Group.
        /// If you change the City of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string City
        {
            get { return strCity; }
            set { if (!strCity.Equals(value)) { State = GeoObjectState.Changed; strCity = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the Country associated with this Group.
        /// If you change the Country of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public string Country
        {
            get { return strCountry; }
            set { if (!strCountry.Equals(value)) { State = GeoObjectState.Changed; strCountry = value; DBWrite(); } }
        }
        /// <summary>
        /// Returns the flag if this group should receive all notification related to the projects stored in this group.
        /// If you change the Notification-Flag of this Group, the change will be immidiatly saved in the database.
        /// (You need a running transaction for this).
        /// </summary>
        public bool Notification
        {
            get { return bNotification; }
            //Only set if changed
            set { if (bNotification != value) { State = GeoObjectState.Changed; bNotification = value; DBWrite(); } }
        }
        #endregion
        #region InternalProperties
        internal GeoFilter Filter_Internal
        {
            get
            {
                // An empty GUID means "no filter", so null is returned without a lookup.
                if (strFilter == "") { return null; }
                return mUserMgmt.FindFilterByGUID_Internal(strFilter);
            }
            set 
            {
                //Only set if changed
                if (value == null) 
                { 
                    // Setting null clears the filter only when one is set. Setting the same filter
                    // again writes nothing.
                    if (strFilter != "")
                    {
                        strFilter = "";
                        State = GeoObjectState.Changed;
                        DBWrite(); 
                    }
                }
                else if (strFilter != value.GUID)
                {
                    State = GeoObjectState.Changed;
                    strFilter = value.GUID; 
                    DBWrite(); 
                }
            }
        }
        #endregion
        #region PublicProperties
        public GeoApplicationProfile ApplicationProfile
        {
             get { try { mUserMgmt.CheckDBConnection(); return ApplicationProfile_Internal; } finally { mUserMgmt.CloseDBConnection(); } }
             //Only set if changed
             set { ApplicationProfile_Internal = value; }
        }
        #endregion
        #region InternalProperties
        internal GeoApplicationProfile ApplicationProfile_Internal
        {
            get
            {
                // An empty GUID means "no application profile".
                if (strApplicationProfileGUID == "") { return null; }
                return mUserMgmt.FindApplicationProfileByGUID_Internal(strApplicationProfileGUID);
            }
            set
            {
                //Only set if changed
                if (value == null)
                {
                    if (strApplicationProfileGUID != "")
                    {
                        strApplicationProfileGUID = "";
                        State = GeoObjectState.Changed;
                        DBWrite();
                    }
                }
                else if (strApplicationProfileGUID != value.GUID)
                {
                    State = GeoObjectState.Changed;
                    strApplicationProfileGUID = value.GUID;
                    DBWrite();
                }
            }
        }
        #endregion
        #region InternalProperties
        internal string FilterGUIDOrig
        {
            get { return strFilterOrig; }
        }
        internal string FilterGUID
        {
            get { return strFilter; }
        }
        internal string ApplicationProfileGUIDOrig
        {
            get { return strApplicationProfileGUIDOrig; }
        }
        internal string ApplicationProfileGUID
        {
            get { return strApplicationProfileGUID; }
        }
        internal string NameOrig
        {
        	get {return strNameOrig;}
        }
        internal string DescriptionOrig
        {
        	get {return strDescriptionOrig;}
        }

        internal string CompanyOrig
        {
            get { return strCompanyOrig; }
        }
        internal string DivisionOrig
        {
            get { return strDivisionOrig; }
        }
        internal string DepartmentOrig
        {
            get { return strDepartmentOrig; }
        }
        internal string AddressOrig
        {
            get { return strAddressOrig; }
        }
        internal string Postal_CodeOrig
        {
            get { return strPostal_CodeOrig; }
        }
        internal string CityOrig
        {
            get { return strCityOrig; }
        }
        internal string CountryOrig
        {
            get { return strCountryOrig; }
        }
        internal bool NotificationOrig
        {
            get { return bNotificationOrig; }
        }
        internal string ClientIDOrig
        {
            get { return strClientIDOrig; }
        }

        /// <summary>
        /// Property to access the PArent GUID  of theis Group
        /// </summary>
        internal string ParentGroupGUID
        {
            get { return strParentGroupGUID; }
        }

        /// <summary>
        /// Property to access the Original Parent GUID of theis Group
        /// </summary>
        internal string ParentGroupGUIDOrig
        {
            get { return strParentGroupOrigGUID; }
        }
        #endregion
        #region KernelMethods
        //Methods - Kernel --------------------------->
        /// <summary>
        /// Kernelmethod to write Attributes of current GeoGroup Object to the database
        /// </summary>
        /// <returns></returns>
        internal bool DBWrite()
        {
            logger.Info("Start DBWrite");

            // Nothing is written unless IsSaveNecessary says so. The setters call DBWrite after
            // every single change, so each property change becomes its own save.
            if (IsSaveNecessary)
            {
                logger.Info("Start DBWrite.Save");

                mUserMgmt.GeoConnector.Save(this);
                //save Orig Values
                strNameOrig = strName;
                strDescriptionOrig = strDescription;
                strClientIDOrig = strClientID;
                strFilterOrig = strFilter;
                strApplicationProfileGUIDOrig = strApplicationProfileGUID;
                strParentGroupOrigGUID = strParentGroupGUID;
                strCompanyOrig = strCompany;
                strDivisionOrig = strDivision;
                strDepartmentOrig = strDepartment;
                strAddressOrig = strAddress;
                strPostal_CodeOrig = strPostal_Code;
                strCityOrig = strCity;
                strCountryOrig = strCountry;
                bNotificationOrig = bNotification;

                //write Success
                State = GeoObjectState.Saved;

                logger.Info("End DBWrite.Save");
            }

            logger.Info("End DBWrite");
            // This method always returns true. A failed save surfaces as an exception from the
            // connector, not as false.
            return true;
        }

        #endregion
        #region ParentGroup
        /// <summary>
        /// Gets the parent group of the group or sets a new one.
        /// Setting a new parent will immediatly be saved to the database.
        /// Setting null removes the parent group.
        /// </summary>
        public GeoGroup ParentGroup
        {
            get { try { mUserMgmt.CheckDBConnection(); return ParentGroup_Internal; } finally { mUserMgmt.CloseDBConnection(); } }
            set { try { mUserMgmt.CheckDBConnection(); ParentGroup_Internal = value; } finally { mUserMgmt.CloseDBConnection(); } }
        }

        internal GeoGroup ParentGroup_Internal
        {
            get
            {
                // An empty GUID means "no parent".
                if (strParentGroupGUID.Equals("")) { return null; }
                return mUserMgmt.FindGroupByGUID_Internal(strParentGroupGUID);
            }
            set
            {
                logger.Info("Start ParentGroup:set");

                if (value == null) 
                {
                    if (!strParentGroupGUID.Equals(""))
                    {
                        strParentGroupGUID = "";
                        State = GeoObjectState.Changed;
                        DBWrite();
                    }
                }
                else if (!strParentGroupGUID.Equals(value.GUID))
                {
                    logger.Debug("Start Check of Equality");

                    // Making a group its own parent is caught here, before the chain walk, and it
                    // raises its own error code.
                    if (value.GUID.Equals(GUID))
                    {
                        throw new GeoException(GeoException.G_CIRCULAR_REFERENCE_WITH_PARENTGROUP_ITSELF,value.Name);
                    }

                    logger.Debug("Start Check circular Reference");

                    // The loop walks up the parent chain from the proposed parent. If it meets
                    // this group's GUID, the new link would close a loop. For example, with A → B
                    // → C, setting C as the parent of A finds A while walking from C. The loop
                    // ends at the first group with no parent, or at the first hit.
                    bool bCheck = true;
                    GeoGroup geoG = value.ParentGroup_Internal;
                    // This uses a non-short-circuit &. Both sides are plain boolean reads, so the
                    // result is the same as with &&.
                    while (geoG != null & bCheck == true)
                    {
                        if (geoG.GUID.Equals(strGUID))
                        {
                            bCheck = false;
                        }
                        else
                        {
                            geoG = geoG.ParentGroup_Internal;
                        }
                    }

                    if (!bCheck)
                    {
                        logger.Debug("Found circular Parentgroup Relationship");
                        logger.Info("End ParentGroup:set:G_CIRCULAR_REFERENCE_WITH_PARENTGROUP");

                        throw new GeoException(GeoException.G_CIRCULAR_REFERENCE_WITH_PARENTGROUP, value.Name);
                    }

                    logger.Debug("End Check circular Reference");

                    // The GUID is only stored after both cycle checks pass, so a rejected parent
                    // leaves the current parent and state untouched.
                    strParentGroupGUID = value.GUID;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }

                logger.Info("End ParentGroup:set");
            }
        }

        #endregion
        #region DeleteMethod
        //Delete this Object
        //If Project configurations, child groups or permissions are still assoziated Group can not be deleted
        /// <summary>
        /// Deletes this group immediatly from the database
        /// This is a very software relavant option. The method performs a check to verify if any consistency problems could occur because of this deletion.
        /// </summary>
		public override void Delete()
		{
            try { mUserMgmt.CheckDBConnection(); Delete_Internal(true); }
            finally { mUserMgmt.CloseDBConnection(); }
		}
        #endregion

        #region Kernel/Database
        internal void Delete_Internal(bool bCheckParentConstraint)
        {
            logger.Info("Start Delete");

            // Next Check for missing Constraints
            // If check is successful we call Database-Class
            //-------------------------------Check for Consistency

            if (bCheckParentConstraint)        //1. Check for Consistency with PROJECT_CONFIGURATION
            {
                logger.Debug("Start Check for Consistency - GeoProjectConfiguration");

                // An empty string in a search slot means "any value" here. Only this group's GUID
                // narrows the search for project configurations.
                GeoProjectConfiguration[] geoPC = mUserMgmt.FindProjectConfiguration_Internal("", "",  strGUID,"");
                if (geoPC.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_PC, Convert.ToString(geoPC.Length), geoPC[0].Project.Name + "/" + geoPC[0].Group_Internal.Name, geoPC[0].GUID);
                }

                logger.Debug("End Check for Consistency - GeoProjectConfiguration");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - GeoProjectConfiguration (delete all)");
            }


            if (bCheckParentConstraint)        //2. Check for Consistency with child groups
            {
                logger.Debug("Start Check for Consistency - GeoGroup-Parent");

                // Child groups are found by passing this GUID in the parent slot. A group that
                // still has children cannot be deleted while checks are on.
                GeoGroup[] geoGroup = mUserMgmt.FindGroups_Internal("", "", "", strGUID, "", false);
                if (geoGroup.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_G, Convert.ToString(geoGroup.Length), geoGroup[0].Name, geoGroup[0].GUID);
                }

                logger.Debug("End Check for Consistency - GeoGroup-Parent");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - GeoGroup-Parent (delete all)");
            }

            if (bCheckParentConstraint)        //LayerPermissions
            {
                logger.Debug("Start Check for Consistency - Layerpermissions");

                GeoLayerPermission[] geoLayerPermissions = mUserMgmt.FindLayerPermissions_Internal(this);
                if (geoLayerPermissions.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_LP, Convert.ToString(geoLayerPermissions.Length), geoLayerPermissions[0].Layer.Map.Name + "-" + geoLayerPermissions[0].Layer.Name, geoLayerPermissions[0].GUID);
                }

                logger.Debug("End Check for Consistency - Layerpermissions");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - Layerpermissions (delete all)");
            }

            if (bCheckParentConstraint)        //Mapviewpermissions
            {
                logger.Debug("Start Check for Consistency - Mapviewpermission");

                GeoMapViewPermission[] geoMapViewPermissions = mUserMgmt.FindMapViewPermissions_Internal(this);
                if (geoMapViewPermissions.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_MV, Convert.ToString(geoMapViewPermissions.Length), geoMapViewPermissions[0].MapView.Project.Name + "-" + geoMapViewPermissions[0].MapView.Name, geoMapViewPermissions[0].GUID);
                }

                logger.Debug("End Check for Consistency - Mapviewpermission");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - Mapviewpermission (delete all)");
            }

            if (bCheckParentConstraint)        //BaseMapPermissions
            {
                logger.Debug("Start Check for Consistency - BaseMappermission");

                GeoBaseMapPermission[] geoBaseMapPermissions = mUserMgmt.FindBaseMapPermissions_Internal(this);
                if (geoBaseMapPermissions.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_BM, Convert.ToString(geoBaseMapPermissions.Length), geoBaseMapPermissions[0].BaseMap.Project.Name + "-" + geoBaseMapPermissions[0].BaseMap.Name, geoBaseMapPermissions[0].GUID);
                }

                logger.Debug("End Check for Consistency - BaseMappermission");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - BaseMappermission (delete all)");
            }


            if (bCheckParentConstraint)        //Check for Consistency with Tables
            {
                logger.Debug("Start Check for Consistency - Tablepermissions");

                GeoTablePermission[] geoTablePermissions = mUserMgmt.FindTablePermissions_Internal(this);
                if (geoTablePermissions.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_TBL, Convert.ToString(geoTablePermissions.Length), geoTablePermissions[0].Table.Name, geoTablePermissions[0].GUID);
                }
                logger.Debug("End Check for Consistency - Tablepermissions");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - Tablepermissions (delete all)");
            }

            if (bCheckParentConstraint)        //Check for Consistency with Fields
            {
                logger.Debug("Start Check for Consistency - Fieldpermissions");

                GeoFieldPermission[] geoFieldPermissions = mUserMgmt.FindFieldPermissions_Internal(this);
                if (geoFieldPermissions.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_FLD, Convert.ToString(geoFieldPermissions.Length), geoFieldPermissions[0].Field.FeatureClass.Name + "-" + geoFieldPermissions[0].Field.Name, geoFieldPermissions[0].GUID);
                }

                logger.Debug("End Check for Consistency - Fieldpermissions");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - Fieldpermissions (delete all)");
            }

            if (bCheckParentConstraint)        //Check for Consistency with FeatureClasses
            {
                logger.Debug("Start Check for Consistency - FeatureClassPermission");

                GeoFeatureClassPermission[] geoFeatureClassPermission = mUserMgmt.FindFeatureClassPermissions_Internal(this);
                if (geoFeatureClassPermission.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_FC, Convert.ToString(geoFeatureClassPermission.Length), geoFeatureClassPermission[0].FeatureClass.Name, geoFeatureClassPermission[0].GUID);
                }

                logger.Debug("End Check for Consistency - FeatureClassPermission");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - FeatureClassPermission (delete all)");
            }

            if (bCheckParentConstraint)        //Check for Consistency with Maps
            {
                logger.Debug("Start Check for Consistency - MapPermission");

                GeoMapPermission[] geoMapPermissions = mUserMgmt.FindMapPermissions_Internal(this);
                if (geoMapPermissions.Length != 0)
                {
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_M, Convert.ToString(geoMapPermissions.Length), geoMapPermissions[0].Map.Name, geoMapPermissions[0].GUID);
                }

                logger.Debug("End Check for Consistency - MapPermission");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - MapPermission (delete all)");
            }

            if (bCheckParentConstraint)        //Check for Consistency with Templates
            {
                logger.Debug("Start Check for Consistency - TemplatePermission");

                GeoTemplatePermission[] geoTemplatePermissions = mUserMgmt.FindTemplatePermissions_Internal(this);
                if (geoTemplatePermissions.Length != 0)
                {
                    // Template permissions report with the same error code as map permissions.
                    throw new GeoException(GeoException.G_DELETE_CONSISTENCY_ERROR_M, Convert.ToString(geoTemplatePermissions.Length), geoTemplatePermissions[0].Template.Name, geoTemplatePermissions[0].GUID);
                }

                logger.Debug("End Check for Consistency - TemplatePermissions");
            }
            else
            {
                logger.Debug("Check for Consistency skipped - TemplatePermissions (delete all)");
            }

            // Database-Object is about to be deleted
			State=GeoObjectState.Deleted;

			//Do delete
			mUserMgmt.GeoConnector.Delete(this);
			
			// Database-Object has been deleted
			// Internal Object will be still visible till session is over
			logger.Info("End Delete");
        }

        /// <summary>
        /// KernelMethod to validate Attributes of GeoGroup Object not written to the database
        /// </summary>
        /// <returns></returns>
        internal bool DBValidate()
        {
            logger.Info("Start DBValidate");

            // bSuccess is never set to false, so this method either returns true or throws.
            bool bSuccess = true; //Result-Variable

            // Looks up every group whose name matches strName. Any hit with a different GUID
            // counts as a duplicate.
            GeoGroup[] Groups = mUserMgmt.FindGroups_Internal(strName, "");
            for (int i = 0; i < Groups.Length; i++)
            {
                if (Groups[i].GUID != this.GUID)
                {
                    // If strName holds wildcards, the lookup may match other names. In that case
                    // only an exact name match counts as a duplicate. Without wildcards, any other
                    // match is a duplicate.
                    if (ContainsWildCards(strName))
                    {
                        if (strName.Equals(Groups[i].Name))
                        {
                            throw new GeoException(GeoException.G_DUPLICATE_NAME_FOUND, strName);
                        }
                    }
                    else throw new GeoException(GeoException.G_DUPLICATE_NAME_FOUND, strName);
                }
            }

            logger.Info("End DBValidate");

            return bSuccess;
        }
        #endregion

        #region GeoProject
        /// <summary>
        /// Appends a project to this group.
        /// (You need a running transaction for this)
        /// </summary>
        /// <returns>true if successful</returns>
        public bool AppendProject(GeoProject pGeoProject)
        {
            try { mUserMgmt.CheckDBConnection(); return AppendProject_Internal(pGeoProject); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool AppendProject_Internal(GeoProject pGeoProject)
        {
            logger.Info("Start AppendProject");

            if (pGeoProject == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoProject"); }

            // Marks the user management as changed before the relation row is written. The group's
            // state is set to Changed, but DBWrite is not called.
            mUserMgmt.bDataChanged = true;
            mUserMgmt.GeoConnector.AppendGeoGroupProject(this.GUID, pGeoProject.GUID);

            State = GeoObjectState.Changed; //update Notification
            
            return true;
        }
        /// <summary>
        /// Appends projects to this group.
        /// (You need a running transaction for this)
        /// </summary>
        /// <param name="pGeoProjects"></param>
        /// <returns></returns>
        public bool AppendProject(GeoProject[] pGeoProjects)
        {
            try { mUserMgmt.CheckDBConnection(); return AppendProject_Internal(pGeoProjects); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool AppendProject_Internal(GeoProject[] pGeoProjects)
        {
            logger.Info("Start AppendProjects");

            if (pGeoProjects == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "ArrayList GeoProjects"); }

            bool bSuccess = true;
            for (int i = 0; i < pGeoProjects.Length; i++)
            {
                // Because && short-circuits, once one append returns false the rest are skipped.
                // In the shown code each single append either returns true or throws.
                bSuccess = bSuccess && AppendProject_Internal(pGeoProjects[i]);
            }

            logger.Info("End AppendProjects");

            // The group is marked Changed even when the array is empty.
            State = GeoObjectState.Changed; //update Notification

            return bSuccess;
        }
        /// <summary>
        /// Removes a project from this group.
        /// (You need a running transaction for this)
        /// </summary>
        /// <param name="pGeoProject">GeoProject to be removed from this group</param>
        /// <returns>true if successful</returns>
        public bool RemoveProject(GeoProject pGeoProject)
        {
            try { mUserMgmt.CheckDBConnection(); return RemoveProject_Internal(pGeoProject); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool RemoveProject_Internal(GeoProject pGeoProject)
        {
            logger.Info("Start RemoveProject");

            if (pGeoProject == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoProject"); }
            if (!mUserMgmt.bDataChanged) { mUserMgmt.bDataChanged = true; }
            mUserMgmt.GeoConnector.RemoveGeoGroupProject(this.GUID, pGeoProject.GUID);

            logger.Info("End RemoveProject");

            State = GeoObjectState.Changed; //update Notification

            return true;
        }
        /// <summary>
        /// Removes all projects from this group.
        /// (You need a running transaction for this)
        /// </summary>
        /// <returns>true if successful</returns>
        public bool RemoveAllProjects()
        {
            try { mUserMgmt.CheckDBConnection(); return RemoveAllProjects_Internal(); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool RemoveAllProjects_Internal()
        {
            logger.Info("Start RemoveAllProjects");

            if (!mUserMgmt.bDataChanged) { mUserMgmt.bDataChanged = true; }
            // An empty project GUID tells the connector to remove every project link of this
            // group.
            mUserMgmt.GeoConnector.RemoveGeoGroupProject(this.GUID, "");

            logger.Info("End RemoveAllProject");

            State = GeoObjectState.Changed; //update Notification

            return true;
        }
        /// <summary>
        /// Validates if a Group still has the mentioned GeoProject
        /// (You need a running transaction for this)
        /// </summary>
        /// <param name="pProject">GeoProject</param>
        /// <returns>boolean as result of validation</returns>
        public bool hasProject(GeoProject pProject)
        {
            try { mUserMgmt.CheckDBConnection(); return hasProject_Internal(pProject); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool hasProject_Internal(GeoProject pProject)
        {
            logger.Info("Start hasProject");

            // This reads pProject.GUID with no null check, so a null project fails here with a
            // plain null reference.
            IDictionary<string, GeoProject> resultDictionary = mUserMgmt.GeoConnector.FindGeoProjects("", "", pProject.GUID, "", this.GUID, true, GeoUserMgmt.GeoProjectPermissionType.GeoProjectGroup);

            logger.Info("End hasProject");

            // The project counts as part of the group when the filtered search returns at least
            // one entry.
            return (resultDictionary.Count > 0);
        }

        /// <summary>
        /// Returns all the projects which are associated to this group
        /// (You need a running transaction for this)
        /// </summary>
        public GeoProject[] Projects
        {
            get { try { mUserMgmt.CheckDBConnection(); return Projects_Internal; } finally { mUserMgmt.CloseDBConnection(); } }
        }
        internal GeoProject[] Projects_Internal
        {
            get
            {
                logger.Info("Start Projects");

                IDictionary<string, GeoProject> resultDictionary = mUserMgmt.GeoConnector.FindGeoProjects("", "", "", "", this.GUID, true, GeoUserMgmt.GeoProjectPermissionType.GeoProjectGroup);

                logger.Debug("return " + resultDictionary.Count.ToString() + " Projects");
                logger.Info("End Projects_Internal");

                return resultDictionary.Values.ToArray<GeoProject>();
            }
        }

        #endregion

        #region GeoUser
        /// <summary>
        /// Associates a User with this group.
        /// If groups or users should be added this should never done inside of an ObjectCreation of an GeoGroup or Geo-User Object
        /// Creation of the relation will take place immidiatly in the db
        /// (You need a running transaction for this)
        /// </summary>
        /// <param name="pGeoUser"></param>
        /// <returns></returns>
        public bool AppendUser(GeoUser pGeoUser)
        {
            try { mUserMgmt.CheckDBConnection(); return AppendUser_Internal(pGeoUser); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool AppendUser_Internal(GeoUser pGeoUser)
        {
            logger.Info("Start AppendUser");

            if (pGeoUser == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUser"); }
            if (!mUserMgmt.bDataChanged) { mUserMgmt.bDataChanged = true; }
            mUserMgmt.GeoConnector.AppendGeoGroupUser(this.GUID, pGeoUser.GUID);

            logger.Info("End AppendUsers");

            return true;
        }
        public bool AppendUser(GeoUser[] pGeoUsers)
        {
            try { mUserMgmt.CheckDBConnection(); return AppendUser_Internal(pGeoUsers); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool AppendUser_Internal(GeoUser[] pGeoUsers)
        {
            logger.Info("Start AppendUsers");

            if (pGeoUsers == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "ArrayList GeoUsers"); }

            bool bSuccess = true;
            for (int i = 0; i < pGeoUsers.Length; i++)
            {
                bSuccess = bSuccess && AppendUser_Internal(pGeoUsers[i]);
            }

            logger.Info("End AppendUsers");

            return bSuccess;
        }
        /// <summary>
        /// Removes a Association between a group and a user.
        /// This should never done inside of an ObjectCreation of an GeoGroup or Geo-User Object
        /// Removal will take place immidiatly in the db
        /// (You need a running transaction for this)
        /// </summary>
        /// <param name="pGeoUser">GeoUser to remove it from the group</param>
        /// <returns></returns>
        public bool RemoveUser(GeoUser [] pGeoUser)
        {
            try { mUserMgmt.CheckDBConnection(); return RemoveUser_Internal(pGeoUser); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        public bool RemoveUser(GeoUser pGeoUser)
        {
            try { mUserMgmt.CheckDBConnection(); return RemoveUser_Internal(pGeoUser); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool RemoveUser_Internal(GeoUser[] pGeoUsers)
        {
            logger.Info("Start RemoveUser_Internal");

            if (pGeoUsers == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "ArrayList GeoUsers"); }

            bool bSuccess = true;
            for (int i = 0; i < pGeoUsers.Length; i++)
            {
                // Users are removed one at a time. An exception leaves the earlier removals in
                // place.
                bSuccess = bSuccess && RemoveUser_Internal(pGeoUsers[i]);
            }

            logger.Info("End RemoveUser_Internal");

            State = GeoObjectState.Changed; //update Notification

            return bSuccess;
            
        }
        internal bool RemoveUser_Internal(GeoUser pGeoUser)
        {

            logger.Info("Start RemoveUser");

            if (pGeoUser == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUser"); }
            // Unlike the other relation methods, the data-changed flag is only set after the
            // connector call. A failing call therefore leaves the flag untouched.
            mUserMgmt.GeoConnector.RemoveGeoGroupUser(this.GUID, pGeoUser.GUID);
            if (!mUserMgmt.bDataChanged) { mUserMgmt.bDataChanged = true; }

            return true;
        }
        /// <summary>
        /// Removes all associations between a (given) group and all user.
        /// This should never done inside of an ObjectCreation of an GeoGroup or Geo-User Object
        /// Removal will take place immidiatly in the db
        /// (You need a running transaction for this)
        /// </summary>
        /// <returns></returns>
        public bool RemoveAllUsers()
        {
            try { mUserMgmt.CheckDBConnection(); return RemoveAllUsers_Internal(); }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        internal bool RemoveAllUsers_Internal()
        {
            logger.Info("Start RemoveAllUsers");

            if (!mUserMgmt.bDataChanged) { mUserMgmt.bDataChanged = true; }
            // An empty user GUID tells the connector to remove all user links of this group.
            mUserMgmt.GeoConnector.RemoveGeoGroupUser(this.GUID, "");

            logger.Info("End RemoveAllUsers");
            

            return true;
        }


        /// <summary>
        /// Returns all users of this group.
        /// This should never done inside of an ObjectCreation of an GeoGroup or Geo-User Object
        /// </summary>
        /// <returns></returns>
        public GeoUser[] Users
        {
            get { try { mUserMgmt.CheckDBConnection(); return Users_Internal; } finally { mUserMgmt.CloseDBConnection(); } }
        }

        internal GeoUser[] Users_Internal
        {
            get
            {
                logger.Info("Start Users");

                // The last argument picks members (true) or non-members (false) of this group.
                IDictionary<string, GeoUser> resultDictionary = mUserMgmt.GeoConnector.FindGeoUsers("", "", "", "", this.GUID, true);

                logger.Debug("return " + resultDictionary.Count.ToString() + " GeoUsers");
                logger.Info("End Users_Internal");
                
                return resultDictionary.Values.ToArray<GeoUser>();
            }
        }
        /// <summary>
        /// Returns all users which are not part of this group
        /// This should never done inside of an ObjectCreation of an GeoGroup or Geo-User Object
        /// For RemoveAll see RemoveUser
        /// For Adding see AppendUser
        /// (You need a running transaction for this)
        /// </summary>
        /// <returns></returns>
        public GeoUser[] UsersNotAssociated
        {
            get { try { mUserMgmt.CheckDBConnection(); return UsersNotAssociated_Internal; } finally { mUserMgmt.CloseDBConnection(); } }
        }
        internal GeoUser[] UsersNotAssociated_Internal
        {
            get
            {
                logger.Info("Start UsersNotAssociated");

                // Same query as Users, with false to list users outside this group.
                IDictionary<string, GeoUser> resultDictionary = mUserMgmt.GeoConnector.FindGeoUsers("", "", "", "", this.GUID, false);

                logger.Debug("return " + resultDictionary.Count.ToString() + " GeoUsers");
                logger.Info("End UsersNotAssociated");
                
                return resultDictionary.Values.ToArray<GeoUser>();
            }
        }
        #endregion

        #region InterfaceImplementation
        //Implementation of Interface IComparable
        /// <summary>
        /// Compares two Groups, needed for Displaying Groups in Listboxes
        /// </summary>
        /// <param name="obj">Object to compare to</param>
        /// <returns></returns>
        public override int CompareTo(object obj)
        {
            if (obj is GeoGroup)
            {
                // Ordering is by name only, using the string's default comparison.
                return this.Name.CompareTo(((GeoGroup)obj).Name);
            }
            else
            {
                // Comparing with any other type throws instead of returning an order.
                throw (new Exception("Object for Comparison is not an GeoGroup"));
            }
        }

        public override string DisplayName(Boolean bToolTip)
        {
            // With no description only the name is shown, for example "Admins". Otherwise the
            // result looks like "Admins (Editors)". The bToolTip flag is not used.
            if (this.Description.Equals(""))
            {
                return this.Name;
            }
            else
            {
                return this.Name + " (" + this.Description + ")";
            }
        }
        #endregion
	}
}
