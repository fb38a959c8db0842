/*
 * Holds one configuration file and works out what kind it is. Load builds a new XML model from
 * AbsolutePath against a given XSD model. Once the model reports it has loaded, Load creates the
 * BralemexSchema wrapper and may mark a WO project file read-only. The type, its localised name
 * and the schema version are worked out from the current XmlModel on every read, so they give
 * Unknown before Load and after Unload. ProjectConfigurationDatabase sets IsLocked when it hands
 * the object out and clears it when the file is closed.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Strings;
using Ixvetia.Shared.Version;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;
using System;

namespace Ixvetia.XmlModel
{
	/// <summary>
	/// The settings of a Wo-Project.
	/// </summary>
	public class ProjectConfiguration : IProjectConfiguration
	{
		/// <summary>
		/// Each call builds a new factory and passes this object to it; no transformer is cached
		/// here.
		/// </summary>
		public virtual IConfigurationTransformer GetProjectTransformer()
		{
			var factory = new ConfigurationTransformerFactory();
			return factory.GetTransformer(this);
		}

		/// <summary>
		/// Only WO projects and application configurations get a real version, each through its own
		/// lookup; every other type, Unknown included, gives the unknown-version constant.
		/// </summary>
		public string XsdVersionNumber
		{
			get
			{
				if (ProjectconfigurationType == ProjectconfigurationType.WOProject)
				{
					return BralemexSchema.GetVersionNumber(XsdModel);
				}

				if (ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration)
				{
					return BralemexSchema.GetVersionNumberApplication(XsdModel);
				}

				return BralemexSchemaConstants.VERSION_UNKNOWN_STRING;
			}
		}

		/// <summary>
		/// This calls the schema check directly rather than the virtual ProjectconfigurationType,
		/// so an override of that property does not change this result.
		/// </summary>
		public bool IsBralemexProjectConfiguration
		{
			get { return XmlModel != null && BralemexSchema.IsWOProject(XmlModel.XMLDocument); }
		}

		/// <summary>
		/// The checks run in a fixed order and the first match wins, so a WO project is never
		/// reported as a later type; a null model gives Unknown.
		/// </summary>
		public virtual ProjectconfigurationType ProjectconfigurationType
		{
			get
			{
				if (XmlModel == null)
				{
					return ProjectconfigurationType.Unknown;
				}

				if (BralemexSchema.IsWOProject(XmlModel.XMLDocument))
				{
					return ProjectconfigurationType.WOProject;
				}

				if (BralemexSchema.IsApplicationConfiguration(XmlModel))
				{
					return ProjectconfigurationType.ApplicationConfiguration;
				}

				if (BralemexSchema.IsEsriProxyConfiguration(XmlModel))
				{
					return ProjectconfigurationType.EsriProxyConfiguration;
				}

				if (BralemexSchema.IsMobilePlusConfiguration(XmlModel))
				{
					return ProjectconfigurationType.MobilePlusConfiguration;
				}

				if (BralemexSchema.IsPlanningInformationConfiguration(XmlModel))
				{
					return ProjectconfigurationType.PlanningInformationConfiguration;
				}

				return ProjectconfigurationType.Unknown;
			}
		}

		public string ProjectconfigurationTypeName
		{
			get
			{
				// The base getter never returns CommonGroundWOProject, so that case is reached
				// only through an override; any value without a case gives the localised Unknown
				// text.
				switch (ProjectconfigurationType)
				{
					case ProjectconfigurationType.CommonGroundWOProject:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_CommonGround);
					case ProjectconfigurationType.ApplicationConfiguration:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_ApplicationConfiguration);
					case ProjectconfigurationType.WOProject:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_WOProject);
					case ProjectconfigurationType.MobilePlusConfiguration:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_MobilePlusConfiguration);
					case ProjectconfigurationType.PlanningInformationConfiguration:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_PlanningInformationConfiguration);
					case ProjectconfigurationType.EsriProxyConfiguration:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_EsriProxyConfiguration);
					default:
						return GlobalisationHelper.LocaliseString(Localisation.ProjectconfigurationTypeName_Unknown);
				}
			}
		}

		public string WOProjectID
		{
			get { return System.IO.Path.GetFileNameWithoutExtension(AbsolutePath); }
		}

		public string GetProjectName(string projectLanguage)
		{
			if (BralemexSchema != null)
			{
				if (XmlModel != null)
				{
					return new BralemexSchemaProjectService().GetXmlProjectName(XmlModel, projectLanguage);
				}
			}
			return null;
		}
		private string _absolutePath;
		public string AbsolutePath
		{
			get
			{
				return _absolutePath;
			}
			set
			{
				_absolutePath = value;
			}
		}

		/// <summary>
		/// Is this project open only for reading, or also for writing
		/// </summary>
		private bool _isLocked;
		public bool IsLocked
		{
			get { return _isLocked; }
			set {
				_isLocked = value;
			}
		}
		private IXmlModel _xmlModel;
		public IXmlModel XmlModel => _xmlModel;

		public BralemexSchema BralemexSchema => _bralemexSchema;

		public IXsdModelBase XsdModel => _xmlModel?.XsdModel;

		private BralemexSchema _bralemexSchema;

		private IConnectorInformationDecorator _connectorNamesDecorator;
		public virtual IConnectorInformationDecorator ConnectorNamesDecorator
		{
			get { return _connectorNamesDecorator; }
			set { _connectorNamesDecorator = value; }
		}
		public bool UseOldCrypto
		{
			// A major XSD version below 105 selects the old crypto, so 104.x gives true and 105.x
			// gives false.
			get { return(VersionUtil.GetXsdVersionNumberMajor(XsdVersionNumber, true) < 105); }
		}
		private bool _isFileLocked ;
		public bool IsFileLocked {
			get { return _isFileLocked; } 
			set { _isFileLocked = value; }
		}

		public ProjectConfiguration(IConnectorInformationDecorator connectorNamesDecorator, string absolutePath) : base()
		{
			ConnectorNamesDecorator = connectorNamesDecorator;
			AbsolutePath = absolutePath;
			IsLocked = false;
		}

		public virtual IXmlModel GetNewXmlModel()
		{
			return new XmlModel.XmlModel();
		}
		/// <summary>
		/// A call replaces any earlier model without disposing it, so call Unload before reloading.
		/// Errors, whether reported through the model's callback or thrown by InitXML, clear the
		/// read-only flag and go to errorCallback.
		/// </summary>
		public void Load(IXsdModelBase xsdModel, Shared.XmlAdapter.IXmlCache xmlCache, Action<string, Exception> errorCallback, Action loadedCallback, bool isSetWOProjectsReadonly=true)
		{
			_xmlModel = GetNewXmlModel();
			try
			{
				_xmlModel.InitXML(AbsolutePath, xsdModel, xmlCache, 
					(string fileName, Exception e) =>
					{
						FileHelper.TrySetFileNotReadOnly(AbsolutePath);
						errorCallback(fileName, e);
					},
					() =>
					{
						// The schema wrapper is built only after the model reports it has loaded,
						// so BralemexSchema stays null until then and GetProjectName returns null.
						_bralemexSchema = new BralemexSchema(XmlModel.XsdModel);
						// Only WO projects are made read-only, and only when
						// isSetWOProjectsReadonly is true; loadedCallback runs in both cases.
						if (isSetWOProjectsReadonly && BralemexSchema.IsWOProject(XmlModel.XMLDocument))
						{
							FileHelper.TrySetFileReadOnly(AbsolutePath);
						}
						loadedCallback();
					}, true, _xmlModel.XMLDocument);
			}
			catch (Exception e)
			{
				errorCallback(System.IO.Path.GetFileName(AbsolutePath), e);
				FileHelper.TrySetFileNotReadOnly(AbsolutePath);
			}
		}

		public void Unload()
		{
			// After this, XmlModel and XsdModel are null and the type is Unknown, but
			// BralemexSchema keeps its last value.
			_xmlModel?.Dispose();
			_xmlModel = null;
		}
	}
}
