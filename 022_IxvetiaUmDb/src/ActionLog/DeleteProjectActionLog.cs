/*
 * Records the deletion of a project, keeping its GUID and name. ToString writes the name followed
 * directly by the GUID in parentheses, e.g. a project named Alpha with GUID g1 shows as Alpha(g1).
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class DeleteProjectActionLog : BaseActionLog
    {
        public string ProjectGuid { get; private set; }

        public string ProjectName { get; private set; }

        public DeleteProjectActionLog(string projectGuid, string projectName)
        {
            ProjectGuid = projectGuid;
            ProjectName = projectName;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Delete project | From {0}({1})", null), ProjectName, ProjectGuid);
        }
    }
}
