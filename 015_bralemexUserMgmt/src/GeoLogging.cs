/*
 * Represents one audit record of a user action and stores it through the connector of the owning
 * GeoUserMgmt. The constructors that take no GUID create a new record: they check the user GUID,
 * user name and acting user, assign a fresh GUID, mark the object Changed and write it at once.
 * The constructor with a GUID rebuilds a record read from storage, fills the Orig fields from the
 * same values and marks it Loaded without writing. After a save, DBWrite copies the current values
 * into the Orig fields and sets the state to Saved, and Delete removes the record inside an open
 * and close of the manager's connection.
 */
namespace bralemex.UserMgmt
{
    using log4net;
    using log4net.Config;
    using System;

    /// <summary>
    /// This class represents a logged user action in the database. This class inherits from GeoObject.
    /// </summary>
    public class GeoLogging : GeoObject
    {
        /// <summary>
        /// One logger shared by all instances, named after this type.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoLogging));

        /// <summary>
        /// Current values of the record. The action date defaults to the creation time, but every
        /// constructor overwrites it.
        /// </summary>
        protected string strUserID = "";
        protected string strUserName = "";
        protected string strActionUser = "";
        protected DateTime dtActionDate = DateTime.Now;
        protected GeoLoggingActionType strAction = GeoLoggingActionType.Registration;
        protected string strDescription = "";

        /// <summary>
        /// Values as last saved or loaded. They start as defaults for a new record and are filled
        /// in by DBWrite right after the first save.
        /// </summary>
        protected string strUserIDOrig = "";
        protected string strUserNameOrig = "";
        protected string strActionUserOrig = "";
        protected DateTime dtActionDateOrig = DateTime.Now;
        protected GeoLoggingActionType strActionOrig = GeoLoggingActionType.Registration;
        protected string strDescriptionOrig = "";

        #region SQL Strings "GeoLogging.DBSchema"
        /// <summary>
        /// Table and column names for the logging table, held as static strings.
        /// </summary>
        internal static string sqlTable = "UM_LOGGING";
        internal static string sqlUserID = "USER_ID";
        internal static string sqlUserNAME = "USER_NAME";
        internal static string sqlActionUser = "ACTION_USER";
        internal static string sqlActionDate = "ACTION_DATE";
        internal static string sqlAction = "ACTION_NAME";
        internal static string sqlDescription = "DESCRIPTION";
        #endregion

        /// <summary>
        /// Reduces a GeoUser to its GUID and name. A null user becomes two empty strings, so the
        /// next constructor throws A_NULLREFERENCE for the user GUID and no record is written.
        /// </summary>
        internal GeoLogging(GeoUserMgmt pUserMgmt, GeoUser pUser, GeoLoggingActionType pActionType, string pDescription, string pActionUser, DateTime pActionDate)
            : this(pUserMgmt, pUser == null ? "" : pUser.GUID, pUser == null ? "" : pUser.Name, pActionType, pDescription, pActionUser, pActionDate)
        {

        }

        /// <summary>
        /// The description is the only text that may be empty or null; the user GUID, user name and
        /// acting user must each be non-empty.
        /// </summary>
        internal GeoLogging(GeoUserMgmt pUserMgmt, string pUserGUID, string pUserName, GeoLoggingActionType pActionType, string pDescription, string pActionUser, DateTime pActionDate)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor");
            }

            if (string.IsNullOrEmpty(pUserGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLogging.UserGUID");
            }

            if (string.IsNullOrEmpty(pUserName))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLogging.UserName");
            }

            if (string.IsNullOrEmpty(pActionUser))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLogging.ActionUser");
            }

            // The object is Initiated while its fields are being filled and is marked Changed only
            // afterwards, so DBWrite sees a complete record that needs saving.
            this.State = GeoObjectState.Initiated;

            this.mUserMgmt = pUserMgmt;

            // A new record always gets a fresh GUID; callers cannot pick one here.
            this.strGUID = GeoObject.NewGUID();
            this.strUserID = pUserGUID;
            this.strUserName = pUserName;
            this.strAction = pActionType;
            this.strDescription = pDescription;
            this.strActionUser = pActionUser;
            this.dtActionDate = pActionDate;

            this.State = GeoObjectState.Changed;
            // The entry is saved during construction, so a successfully built object already
            // exists in the database.
            this.DBWrite();

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor");
            }
        }

        /// <summary>
        /// No checks are run here because the values come from a record that was already stored.
        /// </summary>
        internal GeoLogging(GeoUserMgmt pUserMgmt, string pGUID, string pUserGUID, string pUserName, GeoLoggingActionType pActionType, string pDescription, string pActionUser, DateTime pActionDate)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor:GUID");
            }

            this.State = GeoObjectState.Initiated;

            this.mUserMgmt = pUserMgmt;

            this.strGUID = pGUID;
            this.strUserID = pUserGUID;
            this.strUserName = pUserName;
            this.strAction = pActionType;
            this.strDescription = pDescription;
            this.strActionUser = pActionUser;
            this.dtActionDate = pActionDate;

            // The Orig fields match the current ones, so a freshly loaded record has nothing
            // unsaved.
            this.strUserIDOrig = pUserGUID;
            this.strUserNameOrig = pUserName;
            this.strActionOrig = pActionType;
            this.strDescriptionOrig = pDescription;
            this.strActionUserOrig = pActionUser;
            this.dtActionDateOrig = pActionDate;

            // Marked Loaded, unlike the creating constructor, so no write happens.
            this.State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor:GUID");
            }
        }

        /// <summary>
        /// Gets the UserID who perfromed the action.
        /// </summary>
        public string UserID
        {
            get
            {
                return this.strUserID;
            }
        }

        /// <summary>
        /// Gets the Username who perfromed the action.
        /// </summary>
        public string UserName
        {
            get
            {
                return this.strUserName;
            }
        }

        /// <summary>
        /// Gets description of the action.
        /// </summary>
        public string Description
        {
            get
            {
                return this.strDescription;
            }
        }

        /// <summary>
        /// Gets the Action.
        /// </summary>
        public GeoLoggingActionType Action
        {
            get
            {
                return this.strAction;
            }
        }

        /// <summary>
        /// Gets the Action Username.
        /// </summary>
        public string ActionUser
        {
            get
            {
                return this.strActionUser;
            }
        }

        /// <summary>
        /// Gets the Date.
        /// </summary>
        public DateTime ActionDate
        {
            get
            {
                return this.dtActionDate;
            }
        }

        internal string UserIDOrig
        {
            get
            {
                return this.strUserID;
            }
        }

        internal string UserNameOrig
        {
            get
            {
                return this.strUserNameOrig;
            }
        }

        internal string DescriptionOrig
        {
            get
            {
                return this.strDescriptionOrig;
            }
        }

        internal GeoLoggingActionType ActionOrig
        {
            get
            {
                return this.strActionOrig;
            }
        }

        internal string ActionUserOrig
        {
            get
            {
                return this.strActionUserOrig;
            }
        }

        internal DateTime ActionDateOrig
        {
            get
            {
                return this.dtActionDateOrig;
            }
        }

        /// <summary>
        /// Writes the DB entry. No validation is done.
        /// </summary>
        /// <returns>Always true.</returns>
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite");
            }

            // IsSaveNecessary comes from GeoObject and decides from the object's state whether
            // anything has to be written.
            if (this.IsSaveNecessary)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start DBWrite.Save");
                }

                // The Orig fields are updated only after Save returns, so if Save throws they keep
                // their earlier values.
                this.mUserMgmt.GeoConnector.Save(this);

                this.strUserIDOrig = this.strUserID;
                this.strUserNameOrig = this.strUserName;
                this.strActionOrig = this.strAction;
                this.strDescriptionOrig = this.strDescription;
                this.strActionUserOrig = this.strActionUser;
                this.dtActionDateOrig = this.dtActionDate;

                // Marks the record as saved after the copy, so the Orig fields and the state
                // agree.
                this.State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End DBWrite.Save");
                }
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End DBWrite");
            }

            return true;
        }

        /// <summary>
        /// Deletes the log entry from the database.
        /// </summary>
        public override void Delete()
        {
            // CheckDBConnection is called before the delete, and the finally block calls
            // CloseDBConnection even when the delete throws.
            try
            {
                this.mUserMgmt.CheckDBConnection();
                this.Delete_Internal();
            }
            finally
            {
                // Runs on both success and failure, so each Delete call is paired with a close.
                this.mUserMgmt.CloseDBConnection();
            }
        }

        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Delete");
            }

            // The state changes to Deleted before the connector call and stays Deleted even if
            // that call throws.
            this.State = GeoObjectState.Deleted;

            this.mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Delete");
            }
        }

        /// <summary>
        /// Orders records by GUID string, so the sort follows GUID order rather than time.
        /// Comparing with any other type throws.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is GeoLogging)
            {
                return this.GUID.CompareTo(((GeoLogging)obj).GUID);
            }
            else
            {
                throw new Exception("Object for Comparison is not an GeoLogging");
            }
        }

        public override string DisplayName(bool bToolTip)
        {
            // For an empty description the text is "name - userID", for example "jdoe - 42".
            if (this.Description.Equals(""))
            {
                return this.strUserName + " - " + this.strUserID;
            }
            else
            {

                // Joins with a dash, two spaces and the description in parentheses, for example
                // "jdoe -  (password changed)".
                return this.strUserName + " -  (" + this.Description + ")";
            }
        }
    }
}
