/*
 * Declares the kinds of project configuration and the contract that a loaded configuration offers.
 * That contract covers its kind and type name, file path, XSD and XML models, schema, connector
 * decorator, per-language project name, transformer and lock flags. Loading takes an XSD model and
 * an XML cache. It reports failure through a callback that receives a message and an exception,
 * and reports completion through a parameterless callback.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;
using System;


namespace Ixvetia.XmlModel
{
    public enum ProjectconfigurationType
    {
        WOProject,
        ApplicationConfiguration,
        EsriProxyConfiguration,
        MobilePlusConfiguration,
        Unknown,
        CommonGroundWOProject,
        PlanningInformationConfiguration,
        // kinds the Standalone's tree services leave out (no context-menu enrichment, no automatic backup); the type
        // detection of ProjectConfiguration yields none of them
        LandingPage,
        Basic,
        Repmodel,
    }

    public interface IProjectConfiguration
    {
        bool IsFileLocked { get; set; }

        ProjectconfigurationType ProjectconfigurationType { get; }
        string AbsolutePath { get; }

        Bralemex.BralemexSchema BralemexSchema { get; }

        Bralemex.Service.IConnectorInformationDecorator ConnectorNamesDecorator { get; }
        IXsdModelBase XsdModel { get; }
        IXmlModel XmlModel { get; }

        string XsdVersionNumber { get; }
        bool IsBralemexProjectConfiguration { get; }

        /// <summary>
        /// Callers that omit the last argument pass true for isSetWOProjectsReadonly.
        /// </summary>
        void Load(IXsdModelBase xsdModel, IXmlCache xmlCache, Action<string, Exception> errorCallback, Action loadedCallback, bool isSetWOProjectsReadonly = true);
        void Unload();

        Transformer.IConfigurationTransformer GetProjectTransformer();

        string GetProjectName(string projectLanguage);

        string WOProjectID { get;}

        bool UseOldCrypto { get;}

        string ProjectconfigurationTypeName { get; }
        /// <summary>
        /// This flag is declared separately from IsFileLocked; both can be read and set.
        /// </summary>
        bool IsLocked { get; set; }
    }
}
