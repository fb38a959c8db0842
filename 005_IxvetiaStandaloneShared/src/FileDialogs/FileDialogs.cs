using Microsoft.Win32;
using Ixvetia.Standalone.Shared.Constants;

namespace Ixvetia.Standalone.Shared.FileDialogs
{
	/// <summary>
	/// Wrapper um die OpenFileDialog und SaveFileDialog von WPF und auch den Pfadauswahldialog.
	/// </summary>
	public class FileDialogs : IFileDialogsService
	{
		#region Interface members

		/// <summary>
		/// Öffnet Dateiauswahldialog zum Öffnen der Datei
		/// </summary>
		/// <param name="initialDirectory">definiert das Startverzeichnis für den Dialog</param>
		public string OpenDialog(string initialDirectory = null)
		{
			// This overload always filters for configuration files.
			var dlg = new OpenFileDialog();
			dlg.Filter = StandaloneConstants.ErGisConfigFileDialogFilter;
			if (initialDirectory != null)
			{
				dlg.InitialDirectory = initialDirectory;
			}
			// A null dialog result counts as cancel, and a cancelled dialog returns null.
			return (dlg.ShowDialog() ?? false) ? dlg.FileName : null;
		}

		/// <summary>
		/// Öffnet Ordnerauswahldialog
		/// </summary>
		public string ChooseDirectoryDialog()
		{
			return ChooseDirectoryDialog(null);
		}

		/// <summary>
		/// Öffnet Ordnerauswahldialog
		/// </summary>
		public string ChooseDirectoryDialog(string current)
		{
			// Uses the Windows Forms folder browser. Any result other than OK returns null.
			var dlg = new System.Windows.Forms.FolderBrowserDialog();
			if (current != null)
			{
				dlg.SelectedPath = current;
			}

			return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dlg.SelectedPath : null;
		}

		/// <summary>
		/// Öffnet den Speicherdialog
		/// </summary>
		/// <param name="targetType"><see cref="FileDialogTargetType"/> definiert Ziel der Datei</param>
		/// <param name="initialDirectory">definiert das Startverzeichnis für den Dialog</param>
		/// <param name="title">Der Titel des Dialogs</param>
		/// <param name="fileName">Dateiname, standard null. Wird der Dateiname nicht gesetzt, wird im Dateidialog default Name impliziert.</param>
		public string SaveDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null, string fileName = null)
		{
			var dlg = new SaveFileDialog();
			// Assigned even when null, so no file name is preset.
			dlg.FileName = fileName;
			if (title != null)
			{
				dlg.Title = title;
			}

			if (initialDirectory != null)
			{
				dlg.InitialDirectory = initialDirectory;
			}

			// The target types are compared one by one, and at most one branch matches. A type
			// with no branch here, such as MDB, leaves the filter unset.
			if (targetType == FileDialogTargetType.ErGisConfig)
			{
				dlg.Filter = StandaloneConstants.ErGisConfigFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.UmdbImportExport)
			{
				dlg.Filter = StandaloneConstants.UmdbImportExportFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.SQLiteFiles)
			{
				dlg.Filter = StandaloneConstants.SQLiteFilesFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.TXT)
			{
				dlg.Filter = StandaloneConstants.TXTFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.EsriProjectFiles)
			{
				dlg.Filter = StandaloneConstants.EsriProjectFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.EsriPackageFiles)
			{
				dlg.Filter = StandaloneConstants.PackageFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.PNG)
			{
				dlg.Filter = StandaloneConstants.PngFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.PNGBMPJPEG)
			{
				dlg.Filter = StandaloneConstants.PNGBMPJPEGFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.CSV)
			{
				dlg.Filter = StandaloneConstants.CSVFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.JSON)
			{
				dlg.Filter = StandaloneConstants.JsonFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.ZIP)
			{
				dlg.Filter = StandaloneConstants.ZipFileDialogFilter;
			}

			// Both null and false mean the user cancelled; either way null is returned.
			bool? result = dlg.ShowDialog();
			if (result != null && result.Value)
			{
				return dlg.FileName;
			}
			return null;
		}


		/// <summary>
		/// Öffnet den Dateiauswahldialog zum Öffnen einer Datei
		/// </summary>
		/// <param name="targetType"><see cref="FileDialogTargetType"/> definiert Ziel der Datei</param>
		/// <param name="initialDirectory">definiert das Startverzeichnis für den Dialog</param>
		/// <param name="title">Der Titel des Dialogs</param>
		public string OpenDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null)
		{
			var dlg = new OpenFileDialog();
			if (title != null)
			{
				dlg.Title = title;
			}
			if (initialDirectory != null)
			{
				dlg.InitialDirectory = initialDirectory;
			}

			// Same mapping as in SaveDialog, except that MDB has a branch here while
			// UmdbImportExport and ZIP do not.
			if (targetType == FileDialogTargetType.ErGisConfig)
			{
				dlg.Filter = StandaloneConstants.ErGisConfigFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.TXT)
			{
				dlg.Filter = StandaloneConstants.TXTFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.JSON)
			{
				dlg.Filter = StandaloneConstants.JsonFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.EsriProjectFiles)
			{
				dlg.Filter = StandaloneConstants.EsriProjectFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.EsriPackageFiles)
			{
				dlg.Filter = StandaloneConstants.PackageFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.PNGBMPJPEG)
			{
				dlg.Filter = StandaloneConstants.PNGBMPJPEGFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.PNG)
			{
				dlg.Filter = StandaloneConstants.PngFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.CSV)
			{
				dlg.Filter = StandaloneConstants.CSVFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.MDB)
			{
				dlg.Filter = StandaloneConstants.MDBFileDialogFilter;
			}

			if (targetType == FileDialogTargetType.SQLiteFiles)
			{
				dlg.Filter = StandaloneConstants.SQLiteFilesFileDialogFilter;
			}

			bool? result = dlg.ShowDialog();
			if (result != null && result.Value)
			{
				return dlg.FileName;
			}

			return null;
		}

		#endregion
	}
}
