/*
 * Maps a configuration entry to UM_CONFIGURATIONITEM, identified by a category and a key and
 * carrying a string value. Creating an item, or renaming its key, saves immediately through
 * DBWrite. Setting Value only marks the item Changed, so the new value is persisted on a later
 * DBWrite. DBWrite sets the *Orig fields to the saved values. Key changes are checked against
 * existing items in the same category before they are written.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{
    public class GeoConfigurationItem : GeoObject
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoConfigurationItem));

        // DB-Table strings 
        internal static String sqlTable = "UM_CONFIGURATIONITEM";
        internal static String sqlCategory = "CATEGORY";
        /// <summary>
        /// Column names for the category, key and value of an item.
        /// </summary>
        internal static String sqlKey = "CONFIGURATION_KEY";
        internal static String sqlValue = "CONFIGURATION_VALUE";

        // Members
        private string strCategory = "";
        private string strCategoryOrig = "";
        private string strKey = "";
        private string strKeyOrig = "";
        private string strValue = "";
        private string strValueOrig = "";

        /// <summary>
        /// Creates and saves a new item with an empty Value. An empty category throws
        /// CI_CATEGORY_REQUIRED and an empty key throws CI_KEY_REQUIRED. DBState is set to Unsaved
        /// alongside State Changed before DBWrite runs.
        /// </summary>
        internal GeoConfigurationItem(GeoUserMgmt pUserMgmt, string pCategory, string pKey)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor");
            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }
            if (pCategory.Equals(""))
            {
                throw new GeoException(GeoException.CI_CATEGORY_REQUIRED);
            }
            if (pKey.Equals(""))
            {
                throw new GeoException(GeoException.CI_KEY_REQUIRED);
            }
            this.State = GeoObjectState.Initiated;
            mUserMgmt = pUserMgmt;
            strGUID = NewGUID();
            strKey = pKey;
            strCategory = pCategory;

            // Write the new ConfigurationItem into the database
            this.State = GeoObjectState.Changed;
            this.DBState = GeoObjectDBState.Unsaved;

            DBWrite();

            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        /// <summary>
        /// Rebuilds an item from stored data. Only the manager is checked here; category, key and
        /// value are taken as given, and current and *Orig values start equal.
        /// </summary>
        internal GeoConfigurationItem(GeoUserMgmt pUserMgmt, String pGUID, string pCategory, string pKey, string pValue)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }
            mUserMgmt = pUserMgmt;
            strCategory = pCategory;
            strCategoryOrig = pCategory;
            strKey = pKey;
            strKeyOrig = pKey;
            strValue = pValue;
            strValueOrig = pValue;
            strGUID = pGUID;
            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        public String Category
        {
            get { return strCategory; }
        }


        public String Key
        {
            get { return strKey; }
            set
            {
                // Null or empty keys throw CI_KEY_REQUIRED. A new key is rejected with
                // CI_DUPLICATE_KEY_FOUND when the connector finds any item with that key in the
                // same category. Otherwise the key is stored and saved immediately.
                if (value == null || value.Equals("")) throw new GeoException(GeoException.CI_KEY_REQUIRED);
                if (!value.Equals(strKey))
                {
                    if (mUserMgmt.GeoConnector.FindGeoConfigurationItems(strCategory, value).Count > 0)
                    {
                        throw new GeoException(GeoException.CI_DUPLICATE_KEY_FOUND, value);
                    }

                    strKey = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        public String Value
        {
            get { return strValue; }
            set
            {
                // Null becomes "". Example: setting null on "42" stores "" and marks the item
                // Changed. Unlike Key, no DBWrite happens here, so the *Orig value keeps the old
                // text until the next save.
                if (value == null)
                {
                    if (!strValue.Equals(""))
                    {
                        strValue = "";
                        State = GeoObjectState.Changed;
                    }
                }
                else
                {
                    if (!value.Equals(strValue))
                    {
                        strValue = value;
                        State = GeoObjectState.Changed;
                    }
                }
            }
        }

        internal String ValueOrig { get { return strValueOrig; } }
        internal String KeyOrig
        {
            get
            {
                return strKeyOrig;
            }
        }
        internal String CategoryOrig
        {
            get
            {
                return strCategoryOrig;
            }
        }

        internal Boolean DBValidate()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBValidate");

            if (logger.IsInfoEnabled) logger.Info("End DBValidate");
            return true;
        }

        /// <summary>
        /// Saves only when IsSaveNecessary reports true. After the save, State becomes Saved and
        /// all three *Orig fields are set to the current values.
        /// </summary>
        internal void DBWrite()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
                mUserMgmt.GeoConnector.Save(this);
                State = GeoObjectState.Saved;
                strKeyOrig = strKey;
                strValueOrig = strValue;
                strCategoryOrig = strCategory;
                if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
            }
            if (logger.IsInfoEnabled) logger.Info("End DBWrite");
        }

        public override void Delete()
        {
            if (logger.IsInfoEnabled) logger.Info("Start Delete");
            State = GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled) logger.Info("End Delete");
        }

        #region OVERRIDE ABSTRACT FUNCTIONS FROM

        /// <summary>
        /// Compares by Key alone, so items from different categories that share a key compare as
        /// equal. Any other argument type, including null, throws.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is GeoConfigurationItem)
            {
                return this.Key.CompareTo((obj as GeoConfigurationItem).Key);
            }
            else
            {
                throw new Exception("Object for Comparison is not an GeoConfigurationItem");
            }
        }

        /// <summary>
        /// Example: category "Mail" and key "SmtpHost" give "Mail - SmtpHost"; bToolTip does not
        /// affect the result.
        /// </summary>
        public override String DisplayName(Boolean bToolTip)
        {
            return Category + " - " + Key;
        }
        #endregion

    }
}
