using System;
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb.ActionLog
{
    public abstract class BaseActionLog
    {
        /// <summary>
        /// The value is set when the instance is created, in local time, and never changes
        /// afterwards.
        /// </summary>
        public DateTime CreationDate { get; } = DateTime.Now;
        
        protected BaseActionLog()
        {
        }

        /// <summary>
        /// Method to get only the Action Logs since the last Rollback/Commit. Everything before that is useless because all those actions have already been committed or rolled back
        /// </summary>
        /// <param name="logs"> All the action logs stored in the database</param>
        public static List<BaseActionLog> GetActionLogsFilteredByLastRollbackCommit(List<BaseActionLog> logs)
        {
            // Keeps the input order, so the result lists the actions in the order they were
            // logged.
            List<BaseActionLog> toReturn = new List<BaseActionLog>();
            foreach (var log in logs)
            {
                // Each commit or rollback empties the list, so only entries after the last one
                // survive, and that marker itself is left out. For example, A, Commit, B, C gives
                // B, C. A list ending in a commit gives an empty result, and a null list throws.
                if (log is CommitActionLog || log is RollbackActionLog)
                {
                    toReturn.Clear();
                }
                else
                {
                    toReturn.Add(log);
                }
            }

            return toReturn;
        }
    }
}
