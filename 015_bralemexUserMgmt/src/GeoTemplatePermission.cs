/*
 * Stores one group's permission on a template: the owning template's GUID, the group's GUID and a
 * deny-access flag, each with a copy of the value as last persisted. The first constructor
 * validates its inputs, assigns a fresh GUID and writes the record immediately, while the second
 * rebuilds a stored record in the Loaded state without writing. Changing DenyAccess writes at once
 * through DBWrite, which saves via the shared connector and then syncs the Orig values. Group and
 * Template are resolved on each read through connector lookups, and the public members wrap
 * _Internal ones between opening and closing the database connection.
 */
using System;
using System.Linq;

namespace bralemex.UserMgmt
{
    public class GeoTemplatePermission : GeoObject, IGeoTemplatePermission
    {

        static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoTemplatePermission));

        /// <summary>
        /// Table and column names for permission records; they are internal static, so other
        /// classes in the assembly can read them.
        /// </summary>
        internal static string sqlTable = "UM_TEMPLATEPERMISSION";
        internal static string sqlTemplateGUID = "TEMPLATE_ID";
        internal static string sqlGroupID = "GROUP_ID";
        internal static string sqlDenyAccess = "DENYACCESS";


        string strGroupID = "";
        string strGroupIDOrig = "";
        bool bDenyAccess;
        bool bDenyAccessOrig;
        /// <summary>
        /// GUID of the owning template; GeoTemplate compares it with its own GUID before deleting a
        /// permission through it.
        /// </summary>
        internal string mGeoTemplateGUID;

        /**********************************
        **	CONSTRUCTOR
        **********************************/
        internal GeoTemplatePermission(GeoUserMgmt pUserMgmt, string pGeoTemplateGUID, GeoGroup pGroup, bool pDenyAccess)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor");
            }

            // The template GUID must be non-empty and the group non-null.
            if (string.IsNullOrEmpty(pGeoTemplateGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoTemplateGUID");
            }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            }

            mUserMgmt = pUserMgmt;

            State = GeoObjectState.Initiated;

            mGeoTemplateGUID = pGeoTemplateGUID;
            // Only the group's GUID is kept, not the group object. The Orig fields stay at their
            // defaults, empty string and false, until DBWrite saves and copies the current values
            // into them.
            GroupID = pGroup.GUID;
            bDenyAccess = pDenyAccess;
            strGUID = NewGUID();

            State = GeoObjectState.Changed;

            DBWrite();

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor");
            }
        }
        /**********************************
         **	CONSTRUCTOR
        **********************************/
        internal GeoTemplatePermission(GeoUserMgmt pUserMgmt, 
                                        string pGeoTemplateGUID, 
                                        string pGUID,
                                        string pGroupGUID,
                                        bool pDenyAccess)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor:GUID");
            }

            if (string.IsNullOrEmpty(pGeoTemplateGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoTemplateGUID");
            }

            // No group object is needed here: the stored group GUID is taken as is, current and
            // Orig values start equal, and the state ends at Loaded with no write.
            mUserMgmt = pUserMgmt;

            State = GeoObjectState.Initiated;

            mGeoTemplateGUID = pGeoTemplateGUID;
            strGroupID = pGroupGUID;
            strGroupIDOrig = pGroupGUID;
            bDenyAccess = pDenyAccess;
            bDenyAccessOrig = pDenyAccess;
            strGUID = pGUID;

            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor:GUID");
            }
        }

        /************************************
        *	GroupGUID
        *	description Returns GUID of Group
        ************************************/
        internal string GroupGUID
        {
            get
            {          
                return strGroupID;
            }
        }

        /************************************
        *	Group()
        *	description Returns Group
        ************************************/
        public GeoGroup Group
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Group_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        internal GeoGroup Group_Internal
        {
            get
            {
                // An empty group id yields null. Otherwise the group is looked up by its GUID and
                // the first value is taken; if the lookup returns nothing, Enumerable.First throws
                // InvalidOperationException.
                if (!strGroupID.Equals(""))
                {
                    return mUserMgmt.GeoConnector.FindGeoGroups("", "", strGroupID, "",
                                                                "", "", "","").Values.First();
                }
                return null;
            }
        }


        /************************************
		*	GroupID
		************************************/
        internal string GroupID
        {
            get
            {
                return strGroupID;
            }
            // Assigns the value without changing the state or writing; it is persisted, and copied
            // into GroupIDOrig, only when a later DBWrite actually saves.
            set
            {
                strGroupID = value;
            }
        }

        /************************************
		*	GroupIDOrig
		************************************/
        internal string GroupIDOrig
        {
            get
            {
                return strGroupIDOrig;
            }
        }

        /************************************
		*	DenyAccess
		************************************/
        public bool DenyAccess
        {
            get
            {
                return bDenyAccess;
            }
            set
            {
                // Only a different value is applied; it is marked Changed and written at once.
                if (bDenyAccess != value)
                {
                    bDenyAccess = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /************************************
		*	DenyAccessOrig
		************************************/
        public bool DenyAccessOrig
        {
            get
            {
                return bDenyAccessOrig;
            }
            set
            {
                // Marks the object Changed without writing; the next DBWrite that saves overwrites
                // this value with DenyAccess.
                if (bDenyAccessOrig != value)
                {
                    bDenyAccessOrig = value;
                    State = GeoObjectState.Changed;
                }
            }
        }

        /************************************
		*	DBWRITE
		***********************************/
        internal void DBWrite()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite");
            }

            // Works like GeoTemplate.DBWrite: the save is skipped when none is needed, and the
            // Orig fields and the Saved state are set only after Save returns.
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start DBWrite.Save");
                }

                //Call Connector to do the Update
                mUserMgmt.GeoConnector.Save(this);

                strGroupIDOrig = GroupID;
                bDenyAccessOrig = DenyAccess;
                State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End DBWrite.Save");
                }
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End DBWrite");
            }

        }

        /************************************
        *	Template()
        *	description Returns Template
        ************************************/
        public GeoTemplate Template
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Template_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        GeoTemplate Template_Internal
        {
            get
            {
                // Looks the template up by its GUID in the second argument and takes the first
                // value; if none is found, First throws InvalidOperationException.
                return mUserMgmt.GeoConnector.FindGeoTemplates("", mGeoTemplateGUID, 0, "", null, false).Values.First();
            }
        }

        /************************************
        *	DELETE
        ***********************************/
        public override void Delete()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Delete");
            }

            try
            {
                mUserMgmt.CheckDBConnection();
                Delete_Internal();
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Delete");
            }
        }

        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Delete_Internal");
            }

            // The state becomes Deleted before the connector call, so it stays Deleted even if
            // that call throws.
            State = GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Delete_Internal");
            }
        }

        public override int CompareTo(Object obj)
        {
            if (obj is GeoTemplatePermission)
            {
                // Orders permissions by their own GUID with a culture-sensitive comparison. Any
                // other object, including null, throws.
                return GUID.CompareTo(((GeoTemplatePermission)obj).GUID);
            }
            else
            {
                throw new System.Exception("Object for Comparison is not an GeoTemplatePermission");
            }
        }

        public override string DisplayName(bool bToolTip)
        {
            // Shows the owning template rather than the group, for example "Plan (ePaper)".
            // Reading Template opens and closes the database connection.
            GeoTemplate mTemplate = this.Template;

            if (mTemplate.Type.Equals(""))
            {
                return mTemplate.Name;
            }
            else
            {
                return mTemplate.Name + " (" + mTemplate.Type.ToString() + ")";
            }
        }   
    }
}
