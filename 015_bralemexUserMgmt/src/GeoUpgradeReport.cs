/*
 * Collects the results of upgrade steps as entries, along with a version string set separately
 * through SetVersion. Adding an entry whose Successful flag is false latches hasErrors to true for
 * the life of the report, and nothing resets it. Each entry also exposes a Status that reads
 * "error" only when the step was required and failed.
 */
using System.Collections;

namespace bralemex.UserMgmt
{

    public class GeoUpgradeReport
    {
        protected static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoUpgradeReport));

        bool bhasErrors = false;

        ArrayList arrEntries;
        string mVersion = "";

        internal GeoUpgradeReport()
        {
            arrEntries = new ArrayList();

            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor:GeoUpgradeReport");
            }
        }

        public bool hasErrors
        {
            get
            {
                return bhasErrors;
            }
        }

        internal void AddEntry(GeoUpgradeReportEntry mEntry)
        {
            arrEntries.Add(mEntry);

            // The latch ignores Required: an entry with Required false and Successful false sets
            // hasErrors even though its Status reads "OK".
            if (!bhasErrors && !mEntry.Successful)
            {
                bhasErrors = true;
            }
        }

        public GeoUpgradeReportEntry[] UpgradeReportEntries
        {
            get
            {
                // Each read copies the entries into a new typed array, so changing that array does
                // not change the report's own list.
                GeoUpgradeReportEntry[] arrReportEntries = new GeoUpgradeReportEntry[arrEntries.Count];
                arrEntries.CopyTo(arrReportEntries);
                return arrReportEntries;
            }
        }

        public string Version
        {
            get
            {
                return mVersion;
            }
        }

        internal void SetVersion(string value)
        {
            mVersion = value;
        }
    }


    public class GeoUpgradeReportEntry 
    {

        string strName = "";
        string strStatement = "";
        string strError = "";
        bool bRequired;
        bool bSuccessful;

        /// <summary>
        /// When the shorter constructors are used, Statement and Error keep their default of an
        /// empty string.
        /// </summary>
        internal GeoUpgradeReportEntry(string pName, bool pRequired, bool pSuccessful)
        {
            strName = pName;
            bRequired = pRequired;
            bSuccessful = pSuccessful;
        }

        internal GeoUpgradeReportEntry(string pName, string pStatement, bool pRequired, bool pSuccessful)
        {
            strName = pName;
            strStatement = pStatement;
            bRequired = pRequired;
            bSuccessful = pSuccessful;
        }

        internal GeoUpgradeReportEntry(string pName, string pStatement, string pError, bool pRequired, bool pSuccessful)
        {
            strName = pName;
            strStatement = pStatement;
            strError = pError;
            bRequired = pRequired;
            bSuccessful = pSuccessful;
        }

        public string Name
        {
            get
            {
                return strName;
            }
        }

        public string Statement
        {
            get
            {
                return strStatement;
            }
        }

        public string Error
        {
            get
            {
                return strError;
            }
        }
        public bool Required
        {
            get
            {
                return bRequired;
            }
        }
        public bool Successful
        {
            get
            {
                return bSuccessful;
            }
        }
        public string Status
        {
            get
            {
                // For example, Required true with Successful false gives "error", while Required
                // false with Successful false, or any successful entry, gives "OK".
                if (bRequired && !bSuccessful)
                {
                    return "error";
                }
                else
                {
                    return "OK";
                }
            }
        }
    }
}
