/*
 * Records a base map inserted into a project, keeping an external call id, a description and the
 * project's GUID and name. ToString combines these into one localised line.
 */
using log4net;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb.ActionLog
{
    public class InserBaseMapActionLog : BaseActionLog
    {
        public string ExtCallId { get; private set; }

        public string Desc { get; private set; }

        public string ProjectGUID { get; private set; }

        public string ProjectName { get; private set; }

        public InserBaseMapActionLog(string extCallId, string desc, string projectGUID, string projectName)
        {
            ExtCallId = extCallId;
            Desc = desc;
            ProjectGUID = projectGUID;
            ProjectName = projectName;
        }

        public override string ToString()
        {
            // The external call id is quoted, and the project shows as its name followed by its
            // GUID in parentheses, which reverses the constructor's GUID-then-name order.
            return string.Format(GlobalisationHelper.LocaliseString("Insert base map | extCallId: '{0}' | Description: {1} | Project: {2}({3})", null),
                ExtCallId, Desc, ProjectName, ProjectGUID);
        }
    }
}
