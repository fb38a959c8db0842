/*
 * Records a project description change, keeping the project GUID and the value passed as
 * projectName. ToString writes the GUID after "guid:" and that value after "description:".
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class SetProjectDescriptionActionLog : BaseActionLog
    {
        public string ProjectGUID { get; private set; }

        public string ProjectName { get; private set; }

        public SetProjectDescriptionActionLog(string projectGUID, string projectName)
        {
            ProjectGUID = projectGUID;
            ProjectName = projectName;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Set project | guid: {0} | description:  {1}", null), ProjectGUID, ProjectName);
        }
    }
}
