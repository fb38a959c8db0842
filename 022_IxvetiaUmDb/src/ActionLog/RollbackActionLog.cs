/*
 * Records a rollback. Like a commit, it makes GetActionLogsFilteredByLastRollbackCommit drop every
 * entry collected before it.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb.ActionLog
{
    public class RollbackActionLog : BaseActionLog
    {
        public RollbackActionLog()
        {
        }

        public override string ToString()
        {
            // An empty argument array is passed, so no placeholder is filled.
            return String.Format(GlobalisationHelper.LocaliseString("Rollback", null), Array.Empty<object>());
        }
    }
}
