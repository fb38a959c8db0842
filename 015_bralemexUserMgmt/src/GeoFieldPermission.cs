/*
 * Stores a group's read and write permission on one geo field, and defines an abstract base for
 * named filters; both are persisted through the user-management connector. A permission keeps
 * current values plus "Orig" copies of its group and flags. Its setters mark it Changed and call
 * DBWrite, which saves when IsSaveNecessary holds, then copies current values into the Orig fields
 * and marks the object Saved. The public Group, Field and Delete members open the connection with
 * CheckDBConnection, delegate to *_Internal members and close the connection in finally. GeoFilter
 * rejects empty or duplicate names and leaves saving and deleting to subclasses.
 */
using System;
using System.Linq;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Represents Field-Level Permission of a GeoGroup. Is a wrapper class for:
    ///  - GeoGroup
    ///  -  GeoField
    /// </summary>
    public class GeoFieldPermission : GeoObject, IGeoFieldPermission
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoFieldPermission));

        /// <summary>
        /// Table and column names for stored field permissions.
        /// </summary>
        internal static string sqlTable = "UM_FIELDPERMISSION";
        internal static string sqlFieldGUID = "FIELD_ID";
        internal static string sqlGroupID = "GROUP_ID";
        internal static string sqlCanRead = "CANREAD";
        internal static string sqlCanWrite = "CANWRITE";

        private bool bRead;
        private bool bWrite;
        /// <summary>
        /// Last loaded or saved flag values; DBWrite refreshes them after each save.
        /// </summary>
        private bool bReadOrig;
        private bool bWriteOrig;

        internal string mGeoFieldGUID;

        private string strGroupID = "";
        private string strGroupIDOrig = "";

        /// <summary>
        /// Creates a new permission and saves it at once, so constructing one writes a row through
        /// the connector.
        /// </summary>
        internal GeoFieldPermission(GeoUserMgmt pUserMgmt, string pGeoFieldGUID, GeoGroup pGroup, bool pRead, bool pWrite)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor"); }
            if (string.IsNullOrEmpty(pGeoFieldGUID)) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoField"); }
            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup"); }
            mUserMgmt = pUserMgmt;
            // State stays Initiated while fields are filled; the switch to Changed is what lets
            // the DBWrite call below save.
            State = GeoObjectState.Initiated;
            mGeoFieldGUID = pGeoFieldGUID;
            GroupID = pGroup.GUID;
            bRead = pRead;
            bWrite = pWrite;
            strGUID = NewGUID();
            State = GeoObjectState.Changed;
            DBWrite();
            if (logger.IsInfoEnabled) { logger.Info("End Constructor"); }
        }

        /// <summary>
        /// Rebuilds a permission that is already stored: current and Orig values start equal and
        /// State is Loaded, so nothing is written. Unlike the other constructor, the group is taken
        /// only as a GUID and is not checked.
        /// </summary>
        internal GeoFieldPermission(GeoUserMgmt pUserMgmt, string pGeoFieldGUID, string pGUID, string pGroupGUID, bool pRead, bool pWrite)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }
            if (string.IsNullOrEmpty(pGeoFieldGUID)) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoField"); }
            mUserMgmt = pUserMgmt;
            State = GeoObjectState.Initiated;
            mGeoFieldGUID = pGeoFieldGUID;
            strGroupID = pGroupGUID;
            strGroupIDOrig = pGroupGUID;
            bRead = pRead;
            bReadOrig = pRead;
            bWrite = pWrite;
            bWriteOrig = pWrite;
            strGUID = pGUID;
            State = GeoObjectState.Loaded;
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }
        }

        /// <summary>
        /// Wrapped GeoGroup.
        /// </summary>
        public GeoGroup Group
        {
            get
            {
                try
                {
                    // The connection is closed in finally even when the group lookup throws.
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
                // An empty GroupID returns null without a lookup.
                if (strGroupID != "") { return mUserMgmt.FindGroupByGUID_Internal(strGroupID); }
                else { return null; }
            }
        }

        internal string GroupID
        {
            get { return strGroupID; }
            // Setting GroupID neither changes State nor saves; the new value is stored only by a
            // later DBWrite.
            set { strGroupID = value; }
        }

        internal string GroupIDOrig
        {
            get { return strGroupIDOrig; }
        }

        /// <summary>
        /// Is Group permitted to read a GeoField.
        /// </summary>
        public bool CanRead
        {
            get { return bRead; }
            set
            {
                // Assigning the current value does nothing. For example, changing true to false
                // marks the object Changed, stores false and saves, after which bReadOrig is also
                // false.
                if (bRead != value)
                {
                    State = GeoObjectState.Changed;
                    bRead = value;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Is Group permitted to write a GeoField.
        /// </summary>
        public bool CanWrite
        {
            get { return bWrite; }
            set
            {
                // Same change-then-save rule as CanRead.
                if (bWrite != value)
                {
                    State = GeoObjectState.Changed;
                    bWrite = value;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Lets callers align the saved copy without triggering a save.
        /// </summary>
        internal bool CanReadOrig
        {
            get { return bReadOrig; }
            set { bReadOrig = value; }
        }

        internal bool CanWriteOrig
        {
            get { return bWriteOrig; }
            set { bWriteOrig = value; }
        }

        internal void DBWrite()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBWrite");}
            // After a successful save, GroupIDOrig, CanReadOrig and CanWriteOrig equal the current
            // values and State is Saved.
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) { logger.Info("Start DBWrite.Save");}
                // If Save throws, the Orig fields and the Changed state are left as they were.
                mUserMgmt.GeoConnector.Save(this);
                strGroupIDOrig = GroupID;
                bReadOrig = bRead;
                bWriteOrig = bWrite;
                State = GeoObjectState.Saved;
                if (logger.IsInfoEnabled) { logger.Info("End DBWrite.Save"); }
            }
            if (logger.IsInfoEnabled) { logger.Info("End DBWrite"); }
        }

        /// <summary>
        /// Wrapped GeoField.
        /// </summary>
        public GeoField Field
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Field_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        private GeoField Field_Internal
        {
            // Looks up the field by its GUID alone; Enumerable.First throws
            // InvalidOperationException when the lookup returns no entries.
            get { return mUserMgmt.GeoConnector.FindGeoFields(null, "", "", mGeoFieldGUID, null, false).Values.First(); }
        }

        /// <summary>
        /// Remove the GeoFieldPermission from database.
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

        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Delete");}
            // State becomes Deleted before the connector call, so it stays Deleted even if that
            // call throws.
            State = GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(this);
            if (logger.IsInfoEnabled) { logger.Info("End Delete"); }
        }

        /// <summary>
        ///  Implements the IComparable-Interface.
        /// </summary>
        public override int CompareTo(object obj)
        {
            // Permissions sort by GUID string; any other object type throws.
            if (obj is GeoFieldPermission)
            {
                return this.GUID.CompareTo(((GeoFieldPermission)obj).GUID);
            }
            else throw new Exception("Object for Comparison is not an GeoFieldPermission");
        }

        public override string DisplayName(bool bToolTip)
        {
            // Reading Field opens and closes a database connection.
            GeoField lField = Field;
            // A null or empty Description selects the short form, e.g. "Depth - Pipes".
            if (string.IsNullOrEmpty(lField.Description))
            { return lField.Name + " - " + lField.FeatureClass.Name; }
            else return lField.Name + " (" + lField.Description + ") - " + lField.FeatureClass.Name;
        }
    }

    /// <summary>
    /// Base for named filters; subclasses provide the filter type, saving and deletion.
    /// </summary>
    public abstract class GeoFilter : GeoObject, IGeoFilter
    {
        protected string strName = "";
        protected string strNameOrig = "";
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoFilter));

        internal static string sqlFilterName = "NAME";
        internal static string sqlFilterType = "FILTERTYPE";
        /// <summary>
        /// Hides the base sqlTable with the filter table name.
        /// </summary>
        internal new static string sqlTable = "UM_FILTER";

        protected GeoFilter() { }

        internal abstract bool DBWrite();

        public abstract GeoFilterType FilterType { get; }

        internal abstract void Delete_Internal();

        public string Name
        {
            get { return strName; }
            set
            {
                // Both null and empty names are rejected with the same null-reference code.
                if (value == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Filter-Name"); }
                if (value.Equals("")) { throw new GeoException(GeoException.A_NULLREFERENCE, "Filter-Name"); }
                // Reassigning the same name does nothing. A new name is first looked up through
                // the connector, and any existing filter with that name throws
                // F_DUPLICATE_NAME_FOUND before anything changes.
                if (!value.Equals(strName))
                {
                    if (mUserMgmt.GeoConnector.FindGeoFilter(value).Count > 0) { throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, value); }
                    strName = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        internal string NameOrig
        {
            get { return strNameOrig; }
        }

        /// <summary>
        ///  Implements the IComparable-Interface.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is GeoFilter)
            {
                // Filters sort by name.
                return Name.CompareTo(((GeoFilter)obj).Name);
            }
            else throw new Exception("Object for Comparison is not an GeoFilter");
        }

        public override string DisplayName(bool bToolTip)
        {
            // The display name is the filter name whether or not bToolTip is set.
            return Name;
        }
    }
}
