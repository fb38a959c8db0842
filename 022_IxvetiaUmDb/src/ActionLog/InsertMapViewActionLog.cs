/*
 * Records a map view inserted into a project, using the same four fields and the same layout as
 * InserBaseMapActionLog. Only the label in ToString differs.
 */
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class InsertMapViewActionLog : BaseActionLog
    {
        public string ExtCallId { get; private set; }

        public string Desc { get; private set; }

        public string ProjectGUID { get; private set; }

        public string ProjectName { get; private set; }

        public InsertMapViewActionLog(string extCallId, string desc, string projectGUID, string projectName)
        {
            ExtCallId = extCallId;
            Desc = desc;
            ProjectGUID = projectGUID;
            ProjectName = projectName;
        }

        public override string ToString()
        {
            // The external call id is quoted, and the project shows as its name followed by its
            // GUID in parentheses, the reverse of the constructor's argument order.
            return string.Format(GlobalisationHelper.LocaliseString("Insert map view | extCallId: '{0}' | Description: {1} | Project: {2}({3})", null),
                ExtCallId, Desc, ProjectName, ProjectGUID);
        }
    }
}
