/*
 * Records the creation of a feature class, keeping its name and the GUID passed as dSGuid.
 * ToString shows the name in quotes and labels the GUID as the geodatabase.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateFeatureClassActionLog : BaseActionLog
    {
        public string FCName { get; private set; }

        public string DSGuid { get; private set; }

        public CreateFeatureClassActionLog(string fCName, string dSGuid)
        {
            FCName = fCName;
            DSGuid = dSGuid;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Create feature class | Name '{0}' | Geodatabase {1}", null), FCName, DSGuid);
        }
    }
}
