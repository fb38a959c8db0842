/*
 * Reads and edits the print settings held in a project's XML configuration model. There are two
 * parallel layouts, picked by a flag: a standard print tool and an Esri print tool, each with its
 * own element names for templates and output formats. Callers get or create the print tool under
 * the webgis tools element first. Templates, output formats and the Esri printing service are then
 * added beneath it. Per-template text properties are child elements whose localized text goes
 * through BralemexSchemaResourceService. The getters return one entry per template so a caller can
 * compare values across templates, for example to find shared scales or texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaPrintService
    {
        /// <summary>
        /// Returns the XPath of the tool element for the chosen variant; IsPrintOutputFormatSet,
        /// GetPrintTool and the template and scale lookups build their paths on top of it.
        /// </summary>
        private string getPrintToolPath(bool isEsriPrintTool)
        {
            return isEsriPrintTool ? BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_ESRI_PRINT : BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_PRINT;
        }
        /// <summary>
        /// Gives the element name of a single output format entry; GetOrCreatePrintOutputFormat and
        /// IsPrintOutputFormatSet rely on it matching the container name from
        /// getPrintOutputFormatsName for the same flag.
        /// </summary>
        private string getPrintOutputFormatName(bool isEsriPrintTool)
        {
            return isEsriPrintTool
                ? BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_OUTPUTFORMAT
                : BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_OUTPUTFORMAT;
        }

        private string getPrintOutputFormatsName(bool isEsriPrintTool)
        {
            return isEsriPrintTool
                ? BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_OUTPUTFORMATS
                : BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_OUTPUTFORMATS;
        }
        /// <summary>
        /// Checks only the standard print path, or the toolgroup export print path when
        /// isInToolgroupExport is set; the Esri print tool path is not consulted here.
        /// </summary>
        public bool HasToolPrint(IXmlModel xmlModel, bool isInToolgroupExport)
        {
            if (isInToolgroupExport)
                return xmlModel.XMLDocument.EvaluateXPathSingleElement(
                           BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_TOOLGROUP_EXPORT_PRINT) != null;
            return
                xmlModel.XMLDocument.EvaluateXPathSingleElement(
                    BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_PRINT) != null;
        }

        /// <summary>
        /// Builds PrintTemplate objects from every standard print element anywhere in the document,
        /// because of the '//' prefix, whichever tool it sits under.
        /// </summary>
        public List<PrintTemplate> GetPrintTemplates(IXmlModel model)
        {
            var printTemplates = new List<PrintTemplate>();

            model.XMLDocument.EvaluateXPath($"//{BralemexSchemaConstants.ELEMENT_SEARCH_PRINT}").ForEach(x =>
            {
                var printTemplate = new PrintTemplate();
                // The page id attribute becomes the template's key; AddPrintTemplate writes the
                // same attribute when a template is created.
                printTemplate.PrintPageId = x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTPAGE_ID);

                // The template goes into the list before its generic elements are filled, which is
                // fine because the list holds the same object that the inner loop fills.
                printTemplates.Add(printTemplate);

                // The './/' path also collects generic elements nested deeper than direct children
                // of the print element.
                x.EvaluateXPath($".//{BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_GENERIC_ELEMENT}")
                    .ForEach(
                        genericElement =>
                        {
                            printTemplate.PrintGenericElements.Add(new PrintGenericElement()
                            {
                                TextElementCaption =
                                    new BralemexSchemaResourceService().GetResourcesFromXmlElement(genericElement,
                                        BralemexSchemaConstants.ATTRIBUTE_TEXTELEMENT_CAPTION),
                                TextElementField =
                                    new BralemexSchemaResourceService().GetResourcesFromXmlElement(genericElement,
                                        BralemexSchemaConstants.ATTRIBUTE_TEXTELEMENT_FIELD),
                                TechnicalNameCaption =
                                    genericElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME_CAPTION),
                                TechnicalNameField =
                                    genericElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME_FIELD),
                            });
                        });
            });

            return printTemplates;
        }

        public void SetPrintTemplateHighResolution(IXmlElement printTemplateElement, bool isHighResolution)
        {
            printTemplateElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_HIRES, isHighResolution);
        }
        /// <summary>
        /// Writes the localized template name into the alias attribute for the given project
        /// languages; GetPrintTemplateName with a language argument reads it back.
        /// </summary>
        public void SetPrintTemplateName(IXmlModel xmlModel, IXmlElement printTemplateElement, string name, string projectLanguages)
        {
            new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, printTemplateElement, name, projectLanguages,
                BralemexSchemaConstants.ATTRIBUTE_PRINTPAGE_ALIAS);
        }

        public string GetPrintTemplateName(IXmlElement printTemplateElement, string projectLanguages)
        {
            return new BralemexSchemaResourceService().GetResourceFromElement(printTemplateElement,
                BralemexSchemaConstants.ATTRIBUTE_PRINTPAGE_ALIAS, projectLanguages);
        }
        /// <summary>
        /// Index plot mode is not a flag attribute: it is true exactly when the template has an
        /// index child element, which SetPrintTemplateIndexPlot adds or removes.
        /// </summary>
        public bool GetIsPrintTemplateIndexPlot(IXmlElement printTemplateElement)
        {
            if (printTemplateElement == null) return false;
            return printTemplateElement.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_INDEX);
        }

        public bool GetIsHighResolution(IXmlElement printTemplateElement)
        {
            if (printTemplateElement == null) return false;
            // Comparing with true turns any value other than true into false.
            return printTemplateElement.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_HIRES) == true;
        }

        /// <summary>
        /// Enabling adds the index child through the schema so that its sub-elements and resources
        /// are created with it; disabling removes every index child.
        /// </summary>
        public void SetPrintTemplateIndexPlot(IProjectConfiguration projectConfiguration, IXmlElement printTemplateElement, bool isIndexPlot)
        {
            if (isIndexPlot)
            {
                projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                    projectConfiguration.XmlModel,
                    BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_INDEX, printTemplateElement,
                    true,
                    ProjectconfigurationType.WOProject);

            }
            else
            {
                // A null template is tolerated only when disabling, since nothing has to be
                // removed; the enabling branch passes the template on unchecked.
                if (printTemplateElement != null)
                {
                    printTemplateElement.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_INDEX);
                }
            }
        }

        /// <summary>
        /// Mirrors SetPrintTemplateIndexPlot for the series child element, which
        /// GetIsPrintTemplateSeriesPrint tests for.
        /// </summary>
        public void SetIsPrintTemplateSeriesPrint(IProjectConfiguration projectConfiguration, IXmlElement printTemplateElement,
            bool isSerialPrint)
        {
            if (isSerialPrint)
            {
                projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                    projectConfiguration.XmlModel,
                    BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_SERIES,
                    printTemplateElement, true,
                    ProjectconfigurationType.WOProject);
            }
            else
            {
                if (printTemplateElement != null)
                {
                    printTemplateElement.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_SERIES);
                }
            }
        }

        /// <summary>
        /// Resolves the template's category reference to that category's localized name, and
        /// returns an empty string when there is no match.
        /// </summary>
        public string GetPrintTemplateCategory(IXmlModel xmlModel, IXmlElement existingElement,
            string projectLanguages)
        {
            // With no template the id stays null and the lookup below compares each category id
            // against null.
            var attributeId = existingElement != null
                ? existingElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_PLOTCATEGORY)
                : null;


            // Each tuple from GetPlotCategories is (element, id, localized name), so this matches
            // on the id and returns the name.
            var res = this.GetPlotCategories(xmlModel, projectLanguages)
                .FirstOrDefault(x => string.Equals(x.Item2, attributeId));
            if (res != null)
            {
                return res.Item3;
            }

            return string.Empty;
        }

        /// <summary>
        /// Links a template to a category given by its display name, creating the category when the
        /// name is new, and returns the category element.
        /// </summary>
        public IXmlElement SetPrintTemplateCategory(BralemexSchema schema, IXmlModel xmlModel, IXmlElement printTemplateElement,
            string plotCategory, string projectLanguages)
        {
            // The match uses the localized name in the current project languages, so two
            // categories with the same text in these languages count as one.
            var existing = this.GetPlotCategories(xmlModel, projectLanguages)
                .FirstOrDefault(x => string.Equals(x.Item3, plotCategory));
            // New categories go into the container from GetOrCreatePlotCategories and get a
            // generated id, which the reference on the template points to.
            if (existing == null)
            {
                var pt = xmlModel.AddElementToParent(
                    BralemexSchemaConstants.ELEMENT_SEARCH_PLOTCATEGORY,
                    this.GetOrCreatePlotCategories(schema, xmlModel),
                    true,
                    BralemexSchema.GetNewGeneratedId);
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, pt,
                    plotCategory, projectLanguages, BralemexSchemaConstants.ATTRIBUTE_PLOTCATEGORY_ALIAS);
                // Only the element and id are needed after this point, so the name slot is left
                // empty.
                existing = new Tuple<IXmlElement, string, string>(pt,
                    pt.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_PLOTCATEGORY), string.Empty);
            }

            // The template holds only the id; the name is looked up again each time through
            // GetPrintTemplateCategory.
            printTemplateElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_PLOTCATEGORY, existing.Item2);
            return existing.Item1;
        }

        public bool GetIsPrintTemplateSeriesPrint(IXmlElement printTemplateElement)
        {
            if (printTemplateElement == null) return false;
            return printTemplateElement.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_SERIES);
        }

        /// <summary>
        /// The categories element from the search service must exist before the plot categories
        /// container can be added under it.
        /// </summary>
        public IXmlElement GetOrCreatePlotCategories(BralemexSchema schema, IXmlModel xmlModel)
        {
            var printTool = new BralemexSchemaSearchService().GetCategoriesOrCreateIfNotExisting(schema, xmlModel);
            return xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_PLOTCATEGORIES, printTool, true,
                BralemexSchema.GetNewGeneratedId);
        }

        /// <summary>
        /// Lists only category elements that sit directly under a plot categories container,
        /// pairing each with its id and its localized alias.
        /// </summary>
        public List<Tuple<IXmlElement, string, string>> GetPlotCategories(IXmlModel xmlModel, string projectLanguage)
        {
            return
                xmlModel.XMLDocument.EvaluateXPath(
                        $"//{BralemexSchemaConstants.ELEMENT_SEARCH_PLOTCATEGORIES}/{BralemexSchemaConstants.ELEMENT_SEARCH_PLOTCATEGORY}")
                    .Select(x => new Tuple<IXmlElement, string, string>(x,
                        x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_PLOTCATEGORY),
                        new BralemexSchemaResourceService().GetResourceFromElement(x,
                            BralemexSchemaConstants.ATTRIBUTE_PLOTCATEGORY_ALIAS,
                            projectLanguage))).ToList();
        }

        /// <summary>
        /// This getter and the other text getters below return one entry per template of the chosen
        /// tool, in document order, with null where a template lacks that element.
        /// </summary>
        public List<string> GetAuthorFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_AUTHOR, projectLanguage);
        }
        public List<string> GetCopyrightFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_COPYRIGHT, projectLanguage);
        }

        public List<string> GetCreatorFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_CREATOR, projectLanguage);
        }
        /// <summary>
        /// Converts the stored multiline marker back into its display form; SetAddress does the
        /// reverse before saving, and nulls pass through unchanged.
        /// </summary>
        public List<string> GetAddressFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration,
            string projectLanguage)
        {
            return this
                .getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                    BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_ORGADR, projectLanguage)
                .Select(x => x?.Replace(BralemexSchemaConstants.MultilineReplaceString,
                    BralemexSchemaConstants.MultilineDisplayString)).ToList();
        }
        public List<string> GetOrganisationFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration,
            string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_ORGNAME, projectLanguage);
        }
        public List<string> GetDisclaimerFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration,
            string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_DISCLAIMER, projectLanguage);
        }
        public List<string> GetLogoFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration,
            string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_COMPANY_LOGO, projectLanguage);
        }

        /// <summary>
        /// This getter and the other Changable getters below skip templates that have no such
        /// element or no changeable value, so the list may be shorter than the template list.
        /// </summary>
        public List<bool> GetIsCopyrightChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_COPYRIGHT);
        }

        public List<bool> GetIsCreatorChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_CREATOR);
        }

        /// <summary>
        /// The title element name differs between the two tool variants, so the flag picks it here
        /// and in GetTitleFromPrintTemplates.
        /// </summary>
        public List<bool> GetIsTitleChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration,
                isEsriPrintTool
                    ? BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_TITLE
                    : BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_TITLE);
        }

        public List<bool> GetIsAuthorChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration, BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_AUTHOR);
        }

        public List<bool> GetIsOrganisationChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_ORGNAME);
        }

        public List<bool> GetIsAddressChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_ORGADR);
        }

        public List<bool> GetIsDisclaimerChangableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration)
        {
            return this.getChangeableFromPrintTemplates(isEsriPrintTool, projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_DISCLAIMER);
        }

        public List<string> GetTitleFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string projectLanguage)
        {
            return this.getPropertyListFromTemplates(isEsriPrintTool, projectConfiguration,
                isEsriPrintTool
                    ? BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_TITLE
                    : BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_TITLE, projectLanguage);
        }


        /// <summary>
        /// Takes the first direct child with the given name from each template and reads its
        /// localized field text; nulls keep list positions aligned with the templates.
        /// </summary>
        private List<string> getPropertyListFromTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string templateElementName, string projectLanguage)
        {
            return this.GetPrintTemplates(projectConfiguration.XmlModel, isEsriPrintTool).Select(x => x.Children.FirstOrDefault(z => string.Equals(z.Name, templateElementName)))
                .Select(z => z != null ? new BralemexSchemaResourceService().GetResourceFromElement(z, BralemexSchemaConstants.ATTRIBUTE_TEXTELEMENT_FIELD, projectLanguage) : null)
                .ToList();
        }

        /// <summary>
        /// Reads the user-changeable flag from each template's named child and keeps only templates
        /// where a value exists.
        /// </summary>
        private List<bool> getChangeableFromPrintTemplates(bool isEsriPrintTool, IProjectConfiguration projectConfiguration, string templateElementName)
        {
            return this.GetPrintTemplates(projectConfiguration.XmlModel, isEsriPrintTool)
                .Select(x => x.Children.FirstOrDefault(z => string.Equals(z.Name, templateElementName)))
                .Select(x => x?.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_USER_CHANGEABLE))
                .Where(x => x != null).Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Throws when there is no print tool, so GetOrCreatePrintTool has to run first.
        /// </summary>
        public IXmlElement GetOrCreatePrintOutputFormats(IXmlModel xmlModel, IXmlElement printTool, bool isEsriService)
        {
            if (printTool == null)
            {
                throw new Exception("Please first create print tool.");
            }

            return xmlModel.AddElementToParent(this.getPrintOutputFormatsName(isEsriService),
                printTool, true, BralemexSchema.GetNewGeneratedId);
        }

        /// <summary>
        /// Matches the output attribute case-insensitively, so a name in any casing removes every
        /// matching entry.
        /// </summary>
        public void RemovePrintOutputFormat(IXmlElement outputFormatsElement, string name)
        {
            outputFormatsElement.Children.Where(x =>
                    string.Equals(x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTOUTPUT)?.ToLower(), name?.ToLower()))
                .ToList().ForEach(x => x.RemoveFromParent(false));
        }
        /// <summary>
        /// Removing before adding keeps each format name at most once under the container, in any
        /// casing.
        /// </summary>
        public void GetOrCreatePrintOutputFormat(IXmlModel xmlModel, IXmlElement outputFormatsElement, string name)
        {
            this.RemovePrintOutputFormat(outputFormatsElement, name);

            // The entry type follows the container: an Esri output formats parent gives an Esri
            // entry, and any other parent, including null, gives a standard entry.
            var outputFormat = xmlModel.AddElementToParent(
                this.getPrintOutputFormatName(string.Equals(outputFormatsElement?.Name,
                    BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_OUTPUTFORMATS)), outputFormatsElement, true,
                BralemexSchema.GetNewGeneratedId, false);

            outputFormat.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTOUTPUT, name);
        }

        /// <summary>
        /// The default format is stored in the output attribute on the tool element itself, the
        /// same attribute name that individual format entries use.
        /// </summary>
        public IXmlElement SetDefaultOutputFormat(IProjectConfiguration projectConfiguration, bool isEsriTool, string defaultOutputFormat)
        {
            var tool = this.GetOrCreatePrintTool(projectConfiguration, isEsriTool);
            tool?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTOUTPUT, defaultOutputFormat);
            return tool;
        }

        /// <summary>
        /// Creates print service given tool webgis tools.
        /// </summary>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="selectedPrintServiceUrl">Rest-service url of the printservice.</param>
        /// <param name="selectedPrintServiceName">Service name.</param>
        /// <param name="selectedPrintServiceIsFederated">Whether the service is federated or not.</param>
        /// <param name="selectedPrintServiceUsername">The username used to login on the print service.</param>
        /// <param name="selectedPrintServicePassword">The password used to login on the print service.</param>
        /// <param name="selectedPrintServiceMapExportTask">Name of the print task to call.</param>
        /// <param name="selectedPrintServiceGetLayoutTemplateInfoTask">Name of the task that can retrieve layout template info.</param>
        /// <param name="language">The language.</param>
        public IXmlElement CreatePrintingToolService(IProjectConfiguration projectConfiguration,
            string selectedPrintServiceUrl,
            string selectedPrintServiceName, bool selectedPrintServiceIsFederated, string selectedPrintServiceUsername,
            string selectedPrintServicePassword, string selectedPrintServiceMapExportTask, string selectedPrintServiceGetLayoutTemplateInfoTask,
            string language)
        {
            // Passing true makes this the Esri print tool, so the call throws when the webgis
            // tools element is missing.
            var printTool = this.GetOrCreatePrintTool(projectConfiguration, true);

            var printingService = projectConfiguration.XmlModel.AddElementToParent(
                BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPPRINTINGTOOLS, printTool, true,
                BralemexSchema.GetNewGeneratedId);

            printingService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, selectedPrintServiceUrl, false);
            // Credentials are written only for non-federated services, so a federated service
            // keeps no username or password here.
            if (!selectedPrintServiceIsFederated)
            {
                printingService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, selectedPrintServiceUsername);
                printingService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, selectedPrintServicePassword);
            }

            // Empty optional arguments leave their attributes unset, which lets schema defaults
            // apply when they are read through GetAttribute with a schema element.
            if (!string.IsNullOrEmpty(selectedPrintServiceName))
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, printingService, selectedPrintServiceName, language,
                    BralemexSchemaConstants.ATTRIBUTE_SERVICENAME);
            }

            if (!string.IsNullOrEmpty(selectedPrintServiceMapExportTask))
            {
                printingService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXPORT_WEB_MAP_TASK, selectedPrintServiceMapExportTask);
            }

            if (!string.IsNullOrEmpty(selectedPrintServiceGetLayoutTemplateInfoTask))
            {
                printingService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_GET_LAYOUT_TEMPLATES_INFO_TASK, selectedPrintServiceGetLayoutTemplateInfoTask);
            }

            return printingService;
        }

        /// <summary>
        /// Looks first for the printing service under the Esri print tool, then for one under any
        /// toolgroup export; a null model or document yields null.
        /// </summary>
        public IXmlElement GetEsriPrintService(IXmlModel model)
        {
            return model?.XMLDocument?.EvaluateXPathSingleElement(
                       BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS_TOOL_ESRI_PRINT + "/" +
                       BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPPRINTINGTOOLS) ?? model?.XMLDocument
                       ?.EvaluateXPathSingleElement(
                           $"//{BralemexSchemaConstants.ELEMENT_SEARCH_TOOLGROUP_EXPORT}/{BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPPRINTINGTOOLS}");
        }

        public string GetEsriPrintServiceUrl(IXmlElement printService)
        {
            if (printService == null)
                return null;
            return printService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER);
        }

        /// <summary>
        /// Reads through the schema element overload of GetAttribute, so a value missing on the
        /// service can come from the default provider.
        /// </summary>
        public string GetEsriPrintServiceExportWebMapTask(IXmlElement printService, IDefaultAttributeProvider schemaElement)
        {
            if (printService == null)
                return null;
            return
                printService.GetAttribute(schemaElement,
                    BralemexSchemaConstants.ATTRIBUTE_EXPORT_WEB_MAP_TASK);
        }

        public string GetEsriPrintServiceGetLayoutTemplatesInfoTask(IXmlElement printService, IDefaultAttributeProvider schemaElement)
        {
            if (printService == null)
                return null;
            return printService.GetAttribute(schemaElement,
                    BralemexSchemaConstants.ATTRIBUTE_GET_LAYOUT_TEMPLATES_INFO_TASK);
        }

        public string GetEsriPrintServiceUsername(IXmlElement printService)
        {
            if (printService == null)
                return null;
            return printService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);
        }
        /// <summary>
        /// Matches the format against the output attribute by exact string, while
        /// RemovePrintOutputFormat compares in lower case.
        /// </summary>
        public bool IsPrintOutputFormatSet(IXmlModel model, string format, bool isEsriPrintTool)
        {
            return
                model.XMLDocument.EvaluateXPathSingleElement(this.getPrintToolPath(isEsriPrintTool) + "/" + this.getPrintOutputFormatName(isEsriPrintTool) + "[@" + BralemexSchemaConstants.ATTRIBUTE_PRINTOUTPUT + "='" + format + "']") !=
                null;
        }
        /// <summary>
        /// Returns null when the tool element for the chosen variant does not exist.
        /// </summary>
        public string GetDefaultOutputFormat(IXmlModel model, bool isEsriPrintTool)
        {
            return this.GetPrintTool(model, isEsriPrintTool)?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTOUTPUT);
        }

        public IXmlElement GetPrintTool(IXmlModel model, bool isEsriPrintTool)
        {
            return model.XMLDocument.EvaluateXPathSingleElement(this.getPrintToolPath(isEsriPrintTool));
        }
        /// <summary>
        /// Throws when the webgis tools element is missing; otherwise asks the schema to add the
        /// print tool of the chosen variant under it, with its sub-elements and resources.
        /// </summary>
        public IXmlElement GetOrCreatePrintTool(IProjectConfiguration projectConfiguration, bool isEsriPrintTool)
        {
            var tool = projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS);
            if (tool == null)
                throw new Exception("Please first create webgis tools element.");
            return projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                projectConfiguration.XmlModel, 
                isEsriPrintTool
                    ? BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_ESRI_PRINT
                    : BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_PRINT,
               tool, true,
                ProjectconfigurationType.WOProject);
        }

        /// <summary>
        /// Only standard print templates carry an address, so other elements are ignored; the
        /// display multiline marker is converted into the stored marker before saving.
        /// </summary>
        public void SetAddress(IProjectConfiguration projectConfiguration, IXmlElement template,
            string value, bool? isChangeAble, string projectLanguage)
        {
            if (!string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return; //we can't do anything if we don't know the root

            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                        BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_ORGADR, template,
                    value?.Replace(BralemexSchemaConstants.MultilineDisplayString,
                        BralemexSchemaConstants.MultilineReplaceString),
                    isChangeAble, projectLanguage);
        }

        /// <summary>
        /// Passes no changeable value, so an empty or multiple-values logo leaves the template
        /// untouched.
        /// </summary>
        public void SetLogo(IProjectConfiguration projectConfiguration, IXmlElement template,
            string value, string projectLanguage)
        {
            if (!string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return; //we can't do anything if we don't know the root

            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                        BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_COMPANY_LOGO, template,
                    value,
                    null, projectLanguage);
        }

        /// <summary>
        /// Author applies only to Esri templates, so the check is the reverse of the standard-only
        /// setters: a standard print template returns at once.
        /// </summary>
        public void SetAuthor(IProjectConfiguration projectConfiguration, IXmlElement template,
            string value, bool? isChangeAble, string projectLanguage)
        {
            if (string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return;

            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                    BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_AUTHOR, template,
                    value,
                    isChangeAble, projectLanguage);
        }

        public void SetCopyright(IProjectConfiguration projectConfiguration, IXmlElement template,
            string value, bool? isChangeAble, string projectLanguage)
        {
            if (string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return;

            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                    BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_COPYRIGHT, template,
                    value, isChangeAble, projectLanguage);
        }

        public void SetDisclaimer(IProjectConfiguration projectConfiguration, IXmlElement template,
            string value, bool? isChangeAble, string projectLanguage)
        {
            if (!string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return; //we can't do anything if we don't know the root
            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                        BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_DISCLAIMER, template,
                    value, isChangeAble, projectLanguage);
        }

        public void SetOrganisation(IProjectConfiguration projectConfiguration, IXmlElement template,
            string value, bool? isChangeAble, string projectLanguage)
        {
            if (!string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return; //we can't do anything if we don't know the root

            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                        BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_ORGNAME, template,
                    value?.Replace(BralemexSchemaConstants.MultilineDisplayString,
                        BralemexSchemaConstants.MultilineReplaceString),
                    isChangeAble, projectLanguage);
        }

        public void SetCreator(IProjectConfiguration projectConfiguration, IXmlElement template, string value,
            bool? isChangeAble, string projectLanguage)
        {
            if (!string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)) return; //we can't do anything if we don't know the root

            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_CREATOR, template,
                value, isChangeAble, projectLanguage);
        }

        /// <summary>
        /// Works for both template kinds, picking the title element name from the template's
        /// element name.
        /// </summary>
        public void SetTitle(IProjectConfiguration projectConfiguration, IXmlElement template, string value,
            bool? isTitleChangeable, string projectLanguage)
        {
            setStandardPrintTemplatePropertyWithChangeable(projectConfiguration,
                string.Equals(template.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PRINT)
                    ? BralemexSchemaConstants.ELEMENT_SEARCH_PRINT_TITLE
                    : BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_TITLE, template, value,
                isTitleChangeable, projectLanguage);
        }

        /// <summary>
        /// Adds or updates one named text child of a template, setting its changeable flag and its
        /// localized text.
        /// </summary>
        private static void setStandardPrintTemplatePropertyWithChangeable(IProjectConfiguration projectConfiguration,
            string propertyName, IXmlElement template, string value, bool? isChangeAble, string projectLanguage)
        {
            // An empty value and the multiple-values marker are both treated as having no value,
            // so a marker shown for mixed selections is never saved.
            var isValueNull = (string.IsNullOrEmpty(value))
                              || (string.Equals(value,
                                      BralemexSchemaConstants.MultipleValuesString));

            var isChangeableNull = !isChangeAble.HasValue;
            // Without a value, work goes on only when changeable is explicitly false; for example,
            // value "" with false adds the element with changeable false and no text, while ""
            // with null returns.
            if (isValueNull && isChangeAble != false) return;

            var element = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                projectConfiguration.XmlModel, propertyName, template, true,
                ProjectconfigurationType.WOProject);

            // A null changeable argument leaves any existing attribute as it is.
            if (!isChangeableNull)
                element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USER_CHANGEABLE,
                    isChangeAble.Value);
            
            if(!isValueNull)
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, element, value, projectLanguage,
                    BralemexSchemaConstants.ATTRIBUTE_TEXTELEMENT_FIELD);
        }

        /// <summary>
        /// Compares scale strings only across templates that have a scales attribute, so templates
        /// without one are ignored, and no such templates at all gives true.
        /// </summary>
        public bool IsAllNotEmptyPrintScalesEquals(IXmlModel model, bool isEsriPrintTool)
        {
            var scales = this.GetPrintScales(model, isEsriPrintTool);
            // Each entry is already normalized by GetPrintScales, so "500|1000" and "500 | 1000"
            // both become "500, 1000" and count as equal.
            return scales.All(x => string.Equals(x, scales.FirstOrDefault()));
        }

        /// <summary>
        /// Returns only template elements that are direct children of the chosen tool, unlike the
        /// object-building overload, which searches the whole document.
        /// </summary>
        public List<IXmlElement> GetPrintTemplates(IXmlModel model, bool isEsriPrintTool)
        {
            return model.XMLDocument.EvaluateXPath(this.getPrintToolPath(isEsriPrintTool) + "/" + this.getPrintTemplateName(isEsriPrintTool)).ToList();
        }

        /// <summary>
        /// Only templates with a scales attribute take part, so the list can be shorter than
        /// GetPrintTemplates for the same flag.
        /// </summary>
        public List<string> GetPrintScales(IXmlModel model, bool isEsriPrintTool)
        {
            return model.XMLDocument
                .EvaluateXPath(this.getPrintToolPath(isEsriPrintTool) + "/" + this.getPrintTemplateName(isEsriPrintTool) + "[@" +
                               BralemexSchemaConstants.ATTRIBUTE_PRINTSCALES + "]").Select(x => this.GetPrintScales(x))
                .ToList();
        }

        public string GetPrintScales(IXmlElement element)
        {
            // Converts the stored pipe-separated list into a display string, for example "
            // 500|1000 " becomes "500, 1000"; a null element or missing attribute yields an empty
            // string.
            return element == null ? string.Empty : string.Join(", ",
                element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTSCALES)?.Split('|')?.Select(x => x?.Trim()) ?? Enumerable.Empty<string>());
        }

        public void SetPrintScales(IXmlElement element, string scales)
        {
            element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTSCALES, scales);
        }

        /// <summary>
        /// Adds a template of the chosen variant under the given tool and stores templateId in the
        /// page id attribute; a null configuration returns null without changes.
        /// </summary>
        public IXmlElement AddPrintTemplate(IProjectConfiguration projectConfiguration, IXmlElement printTool,
            string templateId, bool isEsriTool)
        {
            if (projectConfiguration == null)
            {
                return null;
            }

            var printTemplate = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel,
                this.getPrintTemplateName(isEsriTool), printTool, true, ProjectconfigurationType.WOProject, false);

            printTemplate.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTPAGE_ID, templateId);
            return printTemplate;
        }

        /// <summary>
        /// Gives the template element name for a variant; the standard name is also what the
        /// setters compare template names against.
        /// </summary>
        private string getPrintTemplateName(bool isEsriPrintTool)
        {
            if (!isEsriPrintTool)
            {
                return BralemexSchemaConstants.ELEMENT_SEARCH_PRINT;
            }

            return BralemexSchemaConstants.ELEMENT_SEARCH_ESRI_PRINT_TEMPLATE;
        }
        /// <summary>
        /// Returns the page id attribute, not the localized alias, which the two-argument
        /// GetPrintTemplateName reads.
        /// </summary>
        public string GetPrintTemplateName(IXmlElement element)
        {
            if (element == null) return null;
            return element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PRINTPAGE_ID);
        }



    }
}
