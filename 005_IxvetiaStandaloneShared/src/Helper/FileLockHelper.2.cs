/*
 * Decides whether a project file may be locked, asking the user about forcing the lock when the
 * file reports read-only access. On success it marks the configuration locked and the file
 * read-only. TryLockFile calls IsProjectLockedAndForceDeniedByUser, which shows the dialog through
 * AskUserForceProjectLock. A static list of decision ids, shared by all callers, lets a remembered
 * answer skip the check.
 */
using System.Collections.Generic;
using System.IO;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Shared.Helper
{
    public static class FileLockHelper
    {
        /// <summary>
        /// Holds the ids for which an answer was remembered. The presence of an id alone makes the
        /// check return false, whatever the answer was.
        /// </summary>
        private static List<long> forceProjectLockChoices = new List<long>();
        public static bool TryLockFile(IMessageDialogService messageDialogService, IProjectConfiguration projectConfiguration, long rememberDecisionId = -1)
        {
            if (projectConfiguration == null)
                return false;

            // A configuration already marked locked skips the check and goes straight to being
            // marked again.
            if (!projectConfiguration.IsFileLocked && IsProjectLockedAndForceDeniedByUser(messageDialogService, projectConfiguration.AbsolutePath, rememberDecisionId))
                return false;
            
            projectConfiguration.IsFileLocked = true;
            FileHelper.TrySetFileReadOnly(projectConfiguration.AbsolutePath);
            return true;
        }

        public static bool IsProjectLockedAndForceDeniedByUser(IMessageDialogService service, string path, long rememberDecisionId = -1)
        {
            var rememberYourDecision = rememberDecisionId >= 0;
            if (rememberYourDecision && forceProjectLockChoices.Contains(rememberDecisionId))
                return false;

            if (FileHelper.CheckFileAccessIsReadonlyAlsoUncPaths(path))
            {
                if (AskUserForceProjectLock(service, path, rememberDecisionId, rememberYourDecision))
                    return true;
            }

            return false;
        }

        private static bool AskUserForceProjectLock(IMessageDialogService service, string path, long rememberDecisionId, bool rememberYourDecision)
        {
            var result = service.ShowDialogByMessage(
                rememberYourDecision ? MessageDialogType.AktProjektSperrenUndFestlegenMesageDialog : MessageDialogType.AktProjektSperrenMesageDialog,
                string.Format(GlobalisationHelper.LocaliseString("AktProjektSperrenTextMsg", null), Path.GetFileName(path))
            );

            // false means the user declined. Null with a remembered id is stored and lets locking
            // go on. Example: with id 5, an answer of false stores 5 and blocks this call, but the
            // next call with 5 returns false at the list check and locks.
            if (result == false)
            {
                if (rememberYourDecision)
                    forceProjectLockChoices.Add(rememberDecisionId);
                return true;
            }
            else if (result == null && rememberYourDecision)
            {
                forceProjectLockChoices.Add(rememberDecisionId);
                return false;
            }
            return false;
        }
    }
}
