/*
 * Holds one replacement rule for an export: an original string, the target string that replaces
 * it, the kind of value the rule applies to, and a ReplaceSubstrings flag. The constructors fill
 * different subsets of these fields, and any field left unset keeps its default of an empty
 * string, ALL or false. Each field can also be read and written through a property.
 * GeoExportReplacements collects these items in a list.
 */
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// GeoExportReplacementItem
	/// </summary>
	public class GeoExportReplacementItem
	{
        /// <summary>
        /// Kind of value a rule targets; items built without a type keep ALL.
        /// </summary>
        public enum GeoExportReplacementType
        {
            ALL = 1,
            UM_DATASOURCE_SERVER = 2,
            UM_DATASOURCE_INSTANCE = 3,
            UM_DATASOURCE_DATABASENAME = 4,
            UM_DATASOURCE_USERNAME = 5,
            UM_DATASOURCE_NAME = 6,
            UM_SERVICE_NAME = 7
        }

        protected static readonly ILog logger = log4net.LogManager.GetLogger(typeof(GeoExportReplacements));
		

        private bool bReplaceSubstrings;
        private string strOriginalString = "";
        private string strTargetString = "";
        private GeoExportReplacementType mReplacementType = GeoExportReplacementType.ALL;


        /// <summary>
        /// Sets all four fields from the arguments.
        /// </summary>
        public GeoExportReplacementItem(string OriginalString,
            string TargetString,
            GeoExportReplacementType ReplacementType,
            bool pReplaceSubstrings)
		{
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GeoExportReplacementItem");
            }

			strOriginalString = OriginalString;
			strTargetString = TargetString;
			mReplacementType = ReplacementType;
			bReplaceSubstrings = pReplaceSubstrings;

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End GeoExportReplacementItem");
            }
		}

        /// <summary>
        /// Sets the strings and type; ReplaceSubstrings keeps its default of false.
        /// </summary>
        public GeoExportReplacementItem(string OriginalString,
            string TargetString,
            GeoExportReplacementType ReplacementType)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GeoExportReplacementItem");
            }

            strOriginalString = OriginalString;
            strTargetString = TargetString;
            mReplacementType = ReplacementType;

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End GeoExportReplacementItem");
            }
        }

        public GeoExportReplacementItem(GeoExportReplacementItem mItem)
		{
		}

        /// <summary>
        /// Sets only the two strings; the type stays ALL and ReplaceSubstrings stays false.
        /// </summary>
        public GeoExportReplacementItem(string OriginalString, string TargetString)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GeoExportReplacementItem");
            }

            strOriginalString = OriginalString;
            strTargetString = TargetString;

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End GeoExportReplacementItem");
            }
        }


        public string OriginalString
        {
            get { return strOriginalString; }
            set { strOriginalString = value; }
        }

        public string TargetString
        {
            get { return strTargetString; }
            set { strTargetString = value; }
        }

        public GeoExportReplacementType ReplacementType
        {
            get { return mReplacementType; }
            set { mReplacementType = value; }
        }

        public bool ReplaceSubstrings
        {
            get { return bReplaceSubstrings; }
            set { bReplaceSubstrings = value; }
        }
    }
}
