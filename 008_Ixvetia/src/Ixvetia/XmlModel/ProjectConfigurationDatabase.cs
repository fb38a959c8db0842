/*
 * Loads the project-configuration XSD for a folder and keeps track of open project configurations
 * by full path. SetXsdDirectory checks that the folder holds the schema file and starts a load
 * only when the path differs from the last one. The load reports back through callbacks, and the
 * version properties and GetMissingRowIdElements then read that schema. OpenProjectConfiguration,
 * CloseProjectConfiguration and RemoveProjectConfiguration normalise the path with GetFullPath
 * and, under one lock, use the IsLocked flag of entries in _projects to refuse a second open. The
 * static helpers list the project XML files in a folder and probe folders for schema files.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Strings;
using Ixvetia.Shared.Version;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XsdModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.Helper;

namespace Ixvetia.XmlModel
{
	/// <summary>
	/// The repository of all settings of Wo-Projects.
	/// </summary>
	public class ProjectConfigurationDatabase : IDisposable
	{
		public static readonly bool DEBUG_MODE = false;
		/// <summary>
		/// Hier laden wir alle Strukturinformationen zu der XSD-Datei.
		/// </summary>
		private IXsdModelBase _xsdModelBase;
		public IXsdModelBase XsdModelBase => _xsdModelBase;

		/// <summary>
		/// Every read creates a new wrapper around the current schema model, so the result follows
		/// later calls to SetXsdDirectory or SetXsdModel.
		/// </summary>
		public BralemexSchema BralemexSchema
		{
			get
			{
				return new BralemexSchema(XsdModelBase);
			}
		}

		/// <summary>
		/// The keys are GetFullPath results, so every lookup must normalise its path the same way;
		/// the open, close and remove methods use it under _lockObject.
		/// </summary>
		private readonly Dictionary<string, ProjectConfiguration> _projects = new Dictionary<string, ProjectConfiguration>();

		private readonly Object _lockObject = new Object();

		/// <summary>
		/// This is the schema file whose load was last started; the same path again skips the
		/// reload, and ClearLoadedXsdPath resets it so the next call loads again.
		/// </summary>
		private string _loadedXsdPath;

		/// <summary>
		/// True from the start of a schema load until its success or error callback runs.
		/// </summary>
		private bool _loadingXsd;

		private readonly IConnectorInformationDecorator _connectorNamesDecorator;
		private IXmlCache _xmlCache;

		public ProjectConfigurationDatabase(IConnectorInformationDecorator connectorNamesDecorator)
		{
			_connectorNamesDecorator = connectorNamesDecorator;
			XmlSchemaException.InitException();
		}

		/// <summary>
		/// The database schema version is compared with the version read from the project's XML
		/// using an exact, case-sensitive match.
		/// </summary>
		public bool IsProjectConfigurationXSDVersionMatching(ProjectConfiguration project)
		{
			var _configVersion = XsdVersionNumber;
			var projectVersion = BralemexSchema.GetXmlVersion(project.XmlModel);
			return _configVersion.Equals(projectVersion);
		}

		/// <summary>
		/// Gibt alle vorhandenen Strukturinformationen als Liste von Dateipfaden zurück.
		/// </summary>
		public static List<string> GetProjectsToOpen(string woProjectPath)
		{
			// A missing folder gives an empty list rather than an exception.
			if (!Directory.Exists(woProjectPath))
			{
				return new string[] { }.ToList();
			}

			// The endings are compared against the lowercased path, and files with the old
			// configuration ending are left out. The order is whatever Directory.GetFiles returns,
			// unlike the sorted lists below.
			var res = Directory.GetFiles(woProjectPath)
				.Where(e => e.ToLower().EndsWith(BralemexSchemaConstants.XML_SUFFIX))
				.Where((string e) => !e.ToLower().EndsWith(BralemexSchemaConstants.OLD_PROJECTCONFIGURATION_FILE_ENDING))
				.ToList();

			return res;
		}

		public static List<string> GetActiveProjects(string woProjectPath)
		{
			if (!Directory.Exists(woProjectPath))
			{
				return new string[] { }.ToList();
			}

			var res = Directory.GetFiles(woProjectPath)
				.Where(e => e.ToLower().EndsWith(BralemexSchemaConstants.XML_SUFFIX))
				.Where(e => !e.ToLower().EndsWith(BralemexSchemaConstants.OLD_PROJECTCONFIGURATION_FILE_ENDING))
				.OrderBy(e => e)
				.ToList();

			return res;
		}

		public static List<string> GetInactiveProjects(string woProjectPath)
		{
			if (!Directory.Exists(woProjectPath))
			{
				return new string[] { }.ToList();
			}

			// The filter is the same as in GetActiveProjects; the caller passes the out-of-service
			// folder, into which deactivating moves a project under its own name.
			var res = Directory.GetFiles(woProjectPath)
				.Where(e => e.ToLower().EndsWith(BralemexSchemaConstants.XML_SUFFIX))
				.Where(e => !e.ToLower().EndsWith(BralemexSchemaConstants.OLD_PROJECTCONFIGURATION_FILE_ENDING))
				.OrderBy(e => e)
				.ToList();

			return res;
		}

		public void ClearLoadedXsdPath()
		{
			_loadedXsdPath = null;
		}

		/// <summary>
		/// Setzt den Pfad für die Strukturinformationen zu der XSD-Datei.
		/// </summary>
		/// <returns>Gibt false zurück wenn der Pfad nicht erreichbar ist.</returns>
		public bool SetXsdDirectory(IFileSystem filesystem, string xsdFolderPath, 
			Action<Exception> errorCallback,
			Action loadedCallback,
			bool asynchron)
		{
			// False means the schema file is missing; nothing is loaded and no callback runs.
			if (!IsPathContainingXSD(filesystem, xsdFolderPath))
			{
				return false;
			}

			var configXsdPath = Path.Combine(xsdFolderPath, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION);
			// For example, two calls with the same folder load the schema once; the second call
			// only reports completion.
			if (_loadedXsdPath == null || !_loadedXsdPath.Equals(configXsdPath))
			{
				// The path is recorded before the load starts, so a repeat call made during the
				// load goes to the else branch.
				_loadedXsdPath = configXsdPath;
				_loadingXsd = true;
				
				_xsdModelBase = XsdModel.XsdModel.CreateNewXsdModelCached(
					XsdModel.XsdModel.LoadSchema(configXsdPath), 
					(string fileName, Exception e) => {
						if(errorCallback != null)
						{
							errorCallback(e);
						}
						// On error the model is dropped, but _loadedXsdPath stays set, so only a
						// different path or ClearLoadedXsdPath starts a new load.
						_xsdModelBase = null;
						_loadingXsd = false;
					},
					(XsdModel.XsdModel sender) =>
					{
						_xsdModelBase = sender;
						if(loadedCallback != null)
						{
							loadedCallback();
						}
						_loadingXsd = false;
					},
					asynchron
					);
			}
			else
			{
				// While the first load is still running, a repeat call returns true without
				// calling loadedCallback; such a caller can wait with SchemaLoadedWait.
				if (!_loadingXsd)
				{
					if (loadedCallback != null)
					{
						loadedCallback();
					}
				}
			}
			return true;
		}

		public void SetXsdModel(IXsdModelBase xmlModelBase)
		{
			_xsdModelBase = xmlModelBase;
		}

		public bool SchemaLoadedWait(int max = 15000)
		{
			// Returns false at once when there is no model or signal; otherwise it returns the
			// result of waiting on the loaded signal for up to max milliseconds.
			return _xsdModelBase != null && _xsdModelBase.LoadedSignal != null && _xsdModelBase.LoadedSignal.Wait(max);
		}

		/// <summary>
		/// Da wir in den Einstellungen zuerst nur den Pfad wählen, aber später bei der Eingabe der XSD den übergeordneten Pfad haben wollen,
		/// wird hier der zu probierende Pfad angepasst.
		/// </summary>
		public static string TryToEnhanceWebOfficeProjectDirectoryPath(IFileSystem filesystem, string path)
		{
			// Only a folder without the schema file is changed. The four subfolders are tried in
			// order, each for up to 2000 ms, and the first that exists is used even if it lacks
			// the schema. If none exists, the original path is returned after up to 8000 ms of
			// probing.
			if (!IsPathContainingXSD(filesystem, path))
			{
				var newpath = Path.Combine(path, Configuration.WOProjectPathEnhancement1);
				var newpath2 = Path.Combine(path, Configuration.WOProjectPathEnhancement2);
				var newpath3 = Path.Combine(path, Configuration.WOProjectPathEnhancement3);
				var newpath4 = Path.Combine(path, Configuration.WOProjectPathEnhancement4);

				var maxTimeToProberPath = 2000;

				if (FileHelper.DirectoryExistsWithTimeout(filesystem, newpath, maxTimeToProberPath))
				{
					path = newpath;
				}
				else if (FileHelper.DirectoryExistsWithTimeout(filesystem, newpath2, maxTimeToProberPath))
				{
					path = newpath2;
				}
				else if (FileHelper.DirectoryExistsWithTimeout(filesystem, newpath3, maxTimeToProberPath))
				{
					path = newpath3;
				}
				else if (FileHelper.DirectoryExistsWithTimeout(filesystem, newpath4, maxTimeToProberPath))
				{
					path = newpath4;
				}
			}
			return path;
		}

		public static bool IsPathContainingXSD(IFileSystem filesystem, string directory)
		{
			return IsPathContainingFile(filesystem, directory, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION);
		}

		/// <summary>
		/// CommonGround settings files are stored in project directories. The application configuration XSD file is
		/// contained in parent directory.
		/// </summary>
		public static bool IsParentPathContainingApplicationXSD(IFileSystem filesystem, string directory)
		{
			// The search is in the parent of directory, for example C:\WO\ProjectA checks C:\WO.
			return IsPathContainingFile(filesystem, Directory.GetParent(directory)?.FullName, BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION);
		}

		public static bool IsParentPathContainingApplicationXml(IFileSystem filesystem, string directory)
		{
			return IsPathContainingFile(filesystem, Directory.GetParent(directory)?.FullName, Shared.ConfigurationProfile.WOApplicationConfigurationFileName);
		}

		public static bool IsPathContainingFile(IFileSystem fileSystem, string directory, string file)
		{
			if (!fileSystem.Directory.Exists(directory)) return false;

			var fileToSearch = Path.Combine(directory, file);
			if (!fileSystem.File.Exists(fileToSearch)) return false;

			return true;
		}

		public string XsdVersionNumber
		{
			get
			{
				// This reads the schema that SetXsdDirectory loaded or SetXsdModel set.
				return BralemexSchema.GetVersionNumber(_xsdModelBase);
			}
		}

		public bool IsSchema10402OrNewer
		{
			get
			{
				var versionNumber = XsdVersionNumber;
				if (versionNumber.Equals(VersionUtil.VERSION_UNKNOWN_STRING)) return false;
				// This is true for any major version above 104, for 104 with a minor version above
				// 0, or for exactly 104.0 with a revision of 2 or more. For example, 104.0.02,
				// 104.1.x and 105.x pass.
				return
					VersionUtil.GetXsdVersionNumberMajor(versionNumber, true) > 104
					||
					(VersionUtil.GetXsdVersionNumberMajor(versionNumber, true) == 104
					&& (VersionUtil.GetXsdVersionNumberMinor(versionNumber, true) > 0
					|| (VersionUtil.GetXsdVersionNumberMinor(versionNumber, true) == 0
					&& VersionUtil.GetXsdVersionNumberRevision(versionNumber) >= 0x02))
					);
			}
		}

		public bool IsSchema105OrNewer
		{
			get
			{
				var versionNumber = XsdVersionNumber;
				if (versionNumber.Equals(BralemexSchemaConstants.VERSION_UNKNOWN_STRING)) return false;
				// An unknown version gives false; otherwise any major version of 105 or more
				// passes, for example 105.0 but not 104.9.
				return VersionUtil.GetXsdVersionNumberMajor(versionNumber, true) >= 105;
			}
		}

		public bool IsSchemaMaster
		{
			get
			{
				// Upper-casing the version makes the check ignore its case, and a null version
				// compares unequal.
				return string.Equals(XsdVersionNumber?.ToUpper(), Localisation.MASTERVERSIONCONSTANT);
			}
		}

		public IProjectConfiguration OpenProjectConfiguration(string file, CommonGroundProjectConfiguration commonGroundProjectConfiguration = null)
		{
			lock (_lockObject)
			{
				// Normalising first makes relative and absolute spellings of one file find the
				// same entry.
				file = GetFullPath(file);

				if (_projects.ContainsKey(file))
				{
					// An unlocked entry is reused as it is; a locked one counts as already open,
					// and the call throws.
					if (!_projects[file].IsLocked)
					{
						return _projects[file];
					}

					throw new XmlSchemaException(string.Format(Localisation.Already_Open_File, file));
				}

				IProjectConfiguration projectConfiguration;
				// The CommonGround object is used only when one is supplied and the path contains
				// its marker; otherwise a plain configuration is created even if one was passed.
				if (commonGroundProjectConfiguration != null
					&& file.Contains(CommonGroundProjectConfiguration.COMMON_GROUND_PROJECT))
				{
					commonGroundProjectConfiguration.ConnectorNamesDecorator = _connectorNamesDecorator;
					projectConfiguration = commonGroundProjectConfiguration;
				}
				else
				{
					projectConfiguration = new ProjectConfiguration(_connectorNamesDecorator, file);
				}
				// The returned object is locked, but this method does not add it to _projects.
				projectConfiguration.IsLocked = true;
				return projectConfiguration;
			}
		}
		public void CloseProjectConfiguration(string file)
		{
			lock (_lockObject)
			{
				file = GetFullPath(file);

				if (_projects.ContainsKey(file))
				{
					// Closing only unlocks the entry; it stays in _projects, so a later open
					// returns it.
					_projects[file].IsLocked = false;
				}
			}
		}

		public List<string> GetMissingRowIdElements()
		{
			// This needs a loaded schema. It returns the distinct names of schema elements without
			// a ROWID attribute, leaving out the master-data element.
			var res = _xsdModelBase.NamedElementRegistry.OfType<SchemaElementNode>()
				.Where(e => !System.Linq.Enumerable.Any(e.Attributes, attribute => string.Equals(attribute.GetName(), BralemexSchemaConstants.ATTRIBUTE_ROWID)))
				.Where(e => !string.Equals(e.Name, Localisation.MASTERDATAELEMENT))
				.Select(e => e.Name)
				.Distinct()
				.ToList();
			return res;
		}

		public void RemoveProjectConfiguration(string file)
		{
			lock (_lockObject)
			{
				file = GetFullPath(file);

				if (_projects.ContainsKey(file))
				{
					// The entry is unlocked before it is removed, so a caller still holding the
					// object sees it as closed.
					_projects[file].IsLocked = false;
					_projects.Remove(file);
				}
			}
		}

		public static string GetFullPath(string file)
		{
			// Null or empty maps to the localised NEW text, so all unsaved projects share one key.
			// Other paths are made absolute without changing their case, so spellings that differ
			// in case give separate keys.
			if (string.IsNullOrEmpty(file))
			{
				return Localisation.NEW;
			}
			else
			{
				return System.IO.Path.GetFullPath(file);
			}
		}

		public void Dispose()
		{
			// Only references are dropped; the project configurations are not unloaded here.
			_projects.Clear();
			_xsdModelBase = null;
		}
	}
}
