/*
 * Adds a GP service element under the map export tool and the extract profile raster tool of WO
 * project configurations, taking its server URL, credentials and service names from the existing
 * geometry service. ConfigurationTransformerMapCopyPrintingTools holds all the steps.
 * ConfigurationTransformerPdfExportPrintingTools reuses them and only swaps the tool element and
 * the message, so it works on the print tool instead. TransformToNew runs the steps with execute
 * set to true and changes the document. GetNeededBackup runs the same path with execute set to
 * false, which only sets HasChanges, so it can decide whether a backup entry is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;

namespace Ixvetia.XmlModel.ConfigurationTransformer
{
    /// <summary>
    /// Analogically to <see cref="ConfigurationTransformerMapCopyPrintingTools"/> but for PdfCore</summary>
    public class ConfigurationTransformerPdfExportPrintingTools : ConfigurationTransformerMapCopyPrintingTools, IConfigurationTransformer
    {
        /// <summary>
        /// Only the tool element and the message are overridden, so the PDF variant still targets
        /// the same service element and still checks the extract profile raster element.
        /// </summary>
        public override string ToolElement => BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_PRINT;
        public override string TransformationMessage => Ixvetia.XmlModel.Resources.IXVETIA_PROJECT_PDF_EXPORT_ADDED_ON_OPEN;
    }

    /// <summary>
    /// Base transformer for the map export tool, whose virtual element names let a subclass
    /// retarget the same steps at another tool.
    /// </summary>
    public class ConfigurationTransformerMapCopyPrintingTools : IConfigurationTransformer
    {
        /// <summary>
        /// When execute is false, the result still reports whether changes would be made, but the
        /// document is left untouched.
        /// </summary>
        private ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger, bool execute)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();
            // Any configuration that is not a WO project returns an empty result with HasChanges
            // false.
            if (IsTransformNotNeeded(databaseToTransform, trigger)) return result;

            AddGPServiceToTool(databaseToTransform, result, execute);
            return result;
        }

        public virtual string ToolElement => BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_MAPEXPORT;
        public virtual string ServiceElement => BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_MAPEXPORT_GPSERVICE;
        public virtual string ExtractProfileRasterElement => BralemexSchemaConstants.ELEMENT_EXTRACTPROFILE_RASTER;
        public virtual string TransformationMessage => Ixvetia.XmlModel.Resources.IXVETIA_PROJECT_MAPC_ADDED_ON_OPEN;

        /// <summary>
        /// Handles the tool and the extract profile raster element separately, each under the same
        /// rule, and adds at most one info message for both.
        /// </summary>
        protected virtual void AddGPServiceToTool(IProjectConfiguration databaseToTransform, ConfigurationTransformerResult result, bool execute)
        {
            // FirstOrDefault gives null when the XPath finds nothing, and the check below then
            // skips that element.
            var tool = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.Resources.SEARCH_TOOLS_XPATH + ToolElement).FirstOrDefault();
            var extractprofileRator = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.Resources.SEARCH_TOOLS_XPATH + ExtractProfileRasterElement).FirstOrDefault();
            // The geometry service is the source of the new element's URL and credentials; without
            // it, neither element gets a GP service.
            var geometryService = databaseToTransform.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.Resources.SEARCH_TOOLS_XPATH + BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GEOMETRYSERVICE).FirstOrDefault();
            bool hasAdded = false;
            if (IsToolExistingAndHasNoGpServiceThatCanBeAdded(databaseToTransform, tool, geometryService))
            {
                if (execute)
                {
                    CreateGpService(databaseToTransform, tool, geometryService);
                }
                // HasChanges is set whether or not execute is true, which is what lets
                // GetNeededBackup detect pending work.
                result.HasChanges = true;
                hasAdded = true;
            }
            if (IsToolExistingAndHasNoGpServiceThatCanBeAdded(databaseToTransform, extractprofileRator, geometryService))
            {
                if (execute)
                {
                    CreateGpService(databaseToTransform, extractprofileRator, geometryService);
                }
                result.HasChanges = true;
                hasAdded = true;
            }

            // One message is added even when both elements received a service.
            if (hasAdded)
            {
                result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString(TransformationMessage, null)));
            }
        }

        /// <summary>
        /// Creates the service element through the schema, with its sub-elements and resources, and
        /// fills its attributes only when the geometry service's server attribute contains
        /// TOOLNAME_GEOMETRY; otherwise the new element keeps what the schema gave it.
        /// </summary>
        protected void CreateGpService(IProjectConfiguration databaseToTransform, IXmlElement tool, IXmlElement geometryService)
        {
            if (tool != null && geometryService != null)
            {
                IXmlElement newServiceElement = databaseToTransform.BralemexSchema.AddElementToParentWithSubElementsAndResources(databaseToTransform.XmlModel,
                    ServiceElement, tool, true, ProjectconfigurationType.WOProject, true);

                if (newServiceElement != null)
                {
                    string serverOfGeometryService = geometryService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, false);
                    // A missing server attribute comes back as null here and leaves the attributes
                    // unset.
                    if (serverOfGeometryService != null && serverOfGeometryService.Contains(BralemexSchemaConstants.TOOLNAME_GEOMETRY))
                    {
                        string newGeometryUrl = geometryService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, false);
                        // The GP service URL is derived from the geometry service URL by the
                        // project service helper.
                        newGeometryUrl =
                            BralemexSchemaProjectService.GetPrintingToolGPServiceUrlFromGeometryServiceUrl(newGeometryUrl);
                        newServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, newGeometryUrl, false);
                        // The normalised URL is generated from the element itself, so it must come
                        // after the server attribute is set above.
                        newServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED,
                            new BralemexSchemaGisServicesService().GenerateNormalisedUrl(newServiceElement), false);
                        // Username and password are copied unchanged from the geometry service.
                        newServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, geometryService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, false), false);
                        newServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, geometryService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, false), false);

                        // For each language that has a service name resource on the geometry
                        // service, a default-named resource is set on the new element.
                        var createdResourceLanguages = new BralemexSchemaResourceService().GetSetResourceLanguagesFromXmlElement(geometryService, BralemexSchemaConstants.ATTRIBUTE_SERVICENAME);
                        foreach (string createdResourceLanguage in createdResourceLanguages)
                        {
                            new BralemexSchemaResourceService().SetResourceNameFromParentNode(databaseToTransform.XmlModel, newServiceElement,
                                Resources.NEW_GP_SERVICE_DEFAULT_NAME,
                                createdResourceLanguage, BralemexSchemaConstants.ATTRIBUTE_SERVICENAME, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when both elements are present, the element has no child named ServiceElement
        /// yet, and the schema lists ServiceElement as a possible child.
        /// </summary>
        protected bool IsToolExistingAndHasNoGpServiceThatCanBeAdded(IProjectConfiguration databaseToTransform, IXmlElement tool, IXmlElement geometryService)
        {
            if (tool == null || geometryService == null)
                return false;

            // The null-conditional keeps null children from throwing; they just yield a null name
            // that never matches.
            bool serviceAlreadyChild = tool.Children.Select(child => child?.Name).Contains(ServiceElement);
            if (serviceAlreadyChild)
                return false;

            // The schema is looked up by ToolElement even when the extract profile raster element
            // is the one passed in.
            var isAllowedChild = databaseToTransform.XsdModel.GetSchemaElementByName(ToolElement).PossibleChildren.Any<SchemaElementNode>(node => string.Equals(node.Name, ServiceElement));

            return isAllowedChild;
        }

        private bool IsTransformNotNeeded(IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            // Only the configuration type decides; every trigger value passes.
            return databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject;
        }

        /// <summary>
        /// Public entry point that applies the change for real.
        /// </summary>
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return TransformToNew(configuration, databaseToTransform, trigger, true);
        }

        /// <summary>
        /// Dry run: a single backup entry is returned when the transform would change anything,
        /// otherwise an empty list.
        /// </summary>
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            if (TransformToNew(configuration, databaseToTransform, trigger, false).HasChanges)
            {
                return new[] {new ConfigurationTransformerNeededBackupResult(databaseToTransform, Ixvetia.XmlModel.Resources.IXVETIA_PROJECT_GP_UPDATE)}.ToList();
            }

            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}
