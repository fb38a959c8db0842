using System.Collections.Generic;
using System.IO;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Globalisation.Helper;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Shared.Helper
{
	/// <summary>
	/// Helfer der das Prüfen auf das Sperren der Datei unterstützt
	/// </summary>
	public static class FileLockHelper
	{
		/// <summary>
		/// Holds decision ids, not paths. Once an id is stored, later checks with that id return
		/// false without showing the dialog.
		/// </summary>
		private static List<long> _alreadyDeniedPaths = new List<long>();

		/// <summary>
		/// Sperrt die Projekdatei im FileExplorer lesend.
		/// </summary>
		/// <param name="messageDialogService">Service des Nachrichtendialogs</param>
		/// <param name="projectConfiguration">Experimentkonfiguration</param>
		/// <param name="rememberDecisionId">Id wenn eine einmal getroffene Entscheidung gespeichert werden soll</param>
		/// <returns>True wenn die Projektdatei sowohl aus dem Dateisystem als auch vom Prozess gesperrt werden kann</returns>
		public static bool TryLockFile(IMessageDialogService messageDialogService, IProjectConfiguration projectConfiguration,
			long rememberDecisionId = -1)
		{
			if (projectConfiguration == null)
			{
				return false;
			}

			// A project that is already marked locked is not checked again, so the user is asked
			// at most until the first successful lock.
			if (!projectConfiguration.IsFileLocked && IsProjectLockedAndForceDeniedByUser(messageDialogService, projectConfiguration.AbsolutePath,
				rememberDecisionId))
			{
				return false;
			}

			// The flag is set before the file is made read-only.
			projectConfiguration.IsFileLocked = true;
			FileHelper.TrySetFileReadOnly(projectConfiguration.AbsolutePath);
			return true;
		}

		/// <summary>
		/// Überprüft ob die Datei gesperrt ist und fragt ggf. ob fortgesetzt werden soll.
		/// </summary>
		/// <param name="service">Service des Nachrichtendialogs</param>
		/// <param name="path">Dateipfad</param>
		/// <param name="rememberDecisionId">Id wenn eine einmal getroffene Entscheidung gespeichert werden soll</param>
		/// <returns>true wenn die Datei gesperrt ist und der Benutzer das Fortfahren abgelehnt hat</returns>
		public static bool IsProjectLockedAndForceDeniedByUser(IMessageDialogService service, string path,
			long rememberDecisionId = -1)
		{
			// Negative ids, including the default -1, mean the decision is not remembered.
			var hasRememberIdSet = rememberDecisionId >= 0;
			if (hasRememberIdSet && _alreadyDeniedPaths.Contains(rememberDecisionId))
			{
				return false;
			}

			var readOnly = FileHelper.CheckFileAccessIsReadonlyAlsoUncPaths(path);
			if (readOnly)
			{
				var result = service.ShowDialogByMessage(hasRememberIdSet
					? MessageDialogType.IxvetiaProjectFileAlreadyOpenedWithPossibilityToDontAskAgain
					: MessageDialogType.IxvetiaProjectFileAlreadyOpened,
					string.Format(GlobalisationHelper.LocaliseString("AktProjektSperrenTextMsg"),
						Path.GetFileName(path)));

				// Declined: the id is remembered if given, and true tells the caller to stop.
				if (result != null && !result.Value)
				{
					if (hasRememberIdSet)
					{
						_alreadyDeniedPaths.Add(rememberDecisionId);
					}
					return true;
				}

				// A null result with an id counts as "don't ask again". The id is stored and the
				// caller continues.
				if (result == null && hasRememberIdSet)
				{
					_alreadyDeniedPaths.Add(rememberDecisionId);
					return false;
				}

				// Accepted, or null without an id: the caller continues and nothing is remembered.
				return false;
			}
			return false;
		}
	}
}
