/*
 * Records a commit in the action log. Because it is a CommitActionLog,
 * BaseActionLog.GetActionLogsFilteredByLastRollbackCommit clears every entry collected before it,
 * so only later entries remain.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb.ActionLog
{
    public class CommitActionLog : BaseActionLog
    {
        /// <summary>
        /// Set once by the constructor and shown by ToString as True or False.
        /// </summary>
        public bool HasChanges { get; private set; }

        public CommitActionLog(bool hasChanges)
        {
            HasChanges = hasChanges;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Commit | HasChanges {0}", null), HasChanges);
        }
    }
}
