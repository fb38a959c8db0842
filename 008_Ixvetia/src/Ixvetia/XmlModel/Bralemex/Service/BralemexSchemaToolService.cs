using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex.Model.RibbonSets;
using Ixvetia.XmlModel.XmlModel;
using XmlHandler.Globalisation;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    /// <summary>
    /// Edits the tools, toolbar buttons and ribbons of a Bralemex project configuration through the
    /// schema and XML model.
    /// </summary>
    public class BralemexSchemaToolService
    {

        /// <summary>
        /// Creates all tool button elements in a toolbar. This expects an "LinuxGisToolsSearchToolBar" element where you want to add your new elements to. 
        /// Will add all tools that are defined in the specified search tool defaults element. Default is "LinuxGisToolsSearch"
        /// <para/>Setting to add only already by user created buttons, do so by setting onlyAddButtonsOldTools to true
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="model"></param>
        /// <param name="toolBarElement"><see cref="BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR"/></param>
        /// <param name="onlyAddButtonsOldTools">Decides if this will add old tools or not. Prefered is creating all tools.</param>
        public void CreateToolbarElements(BralemexSchema schema, IXmlModel model, IXmlElement toolBarElement, bool onlyAddButtonsOldTools = false)
        {
            // The button positions below are computed relative to this element, so any other
            // parent is rejected before the document is touched.
            if (!toolBarElement.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR))
            {
                throw new XmlSchemaException(string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E1"), GetType(), toolBarElement.Name, BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR));
            }

            // Only read in the else branch; if the schema has no such element it is null and that
            // branch throws when it reads PossibleChildren.
            var defaultPrioTools = schema.XsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SEARCH_DEFAULT_PRIO_TOOLS).OfType<SchemaElementNode>().FirstOrDefault();

            // Two modes: re-link buttons to tools already present in the document, or create one
            // button per tool type the schema lists as a default.
            if (onlyAddButtonsOldTools)
            {
                //only add Buttons with already existing tools after renaming and saving the toolbar!!!
                foreach (var entry in GetAllOldToolsDict(model))
                {
                    // The dictionary key is the tool id, so each button references a tool by id,
                    // not by element name.
                    string oldTool = entry.Key;
                    string oldToolBaseXPath = string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E2"), BralemexSchemaConstants.ELEMENT_SEARCH_TOOLBAR, BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON, oldTool);
                    // A button is added only when the toolbar already holds a button for this
                    // tool, so this mode never introduces a tool that had no button.
                    if (model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(oldToolBaseXPath) != null)
                    {
                        // Positions are queried again for every button because each insert can
                        // change where the next one may go or whether another is allowed at all.
                        var buttonPossiblePosition = model.GetAddablePosition(toolBarElement, null, true);
                        // When the schema allows no more buttons here, the tool is skipped
                        // silently rather than raising an error.
                        if (buttonPossiblePosition.ContainsKey(BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON))
                        {
                            schema.AddElementToParentWithSubElementsAndResources(model, BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON, toolBarElement, buttonPossiblePosition[BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON]).SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_TOOL_BASE, oldTool);
                        }
                    }
                }
            }
            else
            {
                // Iterates the child types allowed under the default tools element; types with no
                // instance in the document get no button.
                foreach (var subElement in defaultPrioTools.PossibleChildren)
                {
                    string elementName = subElement.Name;
                    string newToolBasePath = string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E3"), BralemexSchemaConstants.ELEMENT_SEARCH_TOOLS, elementName);
                    var toolBaseElement = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(newToolBasePath);
                    // Tools without an id attribute are skipped, because the button could not
                    // reference them.
                    if (toolBaseElement != null && toolBaseElement.HasAttribute(BralemexSchemaConstants.ID_TOOL_BASE))
                    {
                        string toolBaseId = toolBaseElement.GetAttribute(BralemexSchemaConstants.ID_TOOL_BASE);
                        // Asked again each pass for the same reason as above; a full toolbar ends
                        // in silent skips.
                        var buttonPossiblePosition = model.GetAddablePosition(toolBarElement, null, true);
                        if (buttonPossiblePosition.ContainsKey(BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON))
                        {
                            schema.AddElementToParentWithSubElementsAndResources(model, BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON, toolBarElement, buttonPossiblePosition[BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_BUTTON]).SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_TOOL_BASE, toolBaseId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets all old tool elements in a Dictionary with a separation of id and name of the element.
        /// </summary>
        /// <param name="xmlModel"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetAllOldToolsDict(IXmlModel xmlModel)
        {
            // Maps tool id to element name.
            var toolsDict = new Dictionary<string, string>();
            foreach (var toolElement in xmlModel.XMLDocument.EvaluateXPath(string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E4"), BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS, BralemexSchemaConstants.ELEMENT_SEARCH_TOOLS)))
            {
                string toolElementName = toolElement.Name;
                // Resource children under the tools element are excluded so that only real tool
                // elements become candidates.
                if (BralemexSchemaElementService.IsTool(toolElementName) && !BralemexSchemaElementService.IsResource(toolElementName))
                {
                    string id = toolElement.GetAttribute(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E5"));
                    // The first element with a given id wins; later duplicates are ignored instead
                    // of making Add throw.
                    if (!toolsDict.ContainsKey(id))
                    {
                        toolsDict.Add(id, toolElementName);
                    }
                }
            }
            return toolsDict;
        }

        /// <summary>
        /// Get <see cref="BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS"/> element.
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <returns></returns>
        /// <exception cref="XmlSchemaException"></exception>
        public IXmlElement GetToolsElement(IProjectConfiguration projectConfiguration)
        {
            // Throws rather than returning null, so callers can assume the element exists.
            IXmlElement toolsElement = projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS);
            if(toolsElement == null) 
            { 
                throw new XmlSchemaException(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E6"));
            }

            return toolsElement;
        }
        /// <summary>
        /// Create a new Maptip tool if needed, to use it outside of the generation so the generation is easier and can use it if the client uses the default maptip ident setting.
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <returns></returns>
        /// <exception cref="XmlSchemaException"></exception>
        public IXmlElement CreateMapTipToolIfNotExisting(IProjectConfiguration projectConfiguration)
        {
            // Gets or adds the maptip identify tool under the tools element; a new element gets a
            // generated id.
            return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_IDENTIFY_MAPTIP, GetToolsElement(projectConfiguration), true, BralemexSchema.GetNewGeneratedId, true);
        }
        /// <summary>
        /// Create a new Identify tool if needed, to use it outside of the generation so the generation is easier and can use it if the client uses the old default identify settings.
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <returns></returns>
        /// <exception cref="XmlSchemaException"></exception>
        public IXmlElement CreateIdentifyToolIfNotExisting(IProjectConfiguration projectConfiguration)
        {
            // Same as the maptip variant, for the layer identify tool.
            return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_IDENTIFY_LAYER, GetToolsElement(projectConfiguration), true, BralemexSchema.GetNewGeneratedId, true);
        }

        #region???
        /// <summary>
        /// Adds a new Ribbon set. Replaces the existing ribbons element and adds the required tools if they are missing.
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="xmlModel"></param>
        /// <param name="ribbonSet"></param>
        public void CreateRibbonSet(BralemexSchema schema, IXmlModel xmlModel, BaseRibbonSet ribbonSet)
        {
            // Missing tools element aborts before any ribbon is removed, so a failure leaves the
            // old ribbons intact.
            var toolsElement = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS);
            if (toolsElement == null)
            {
                throw new XmlSchemaException(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E7") + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS + Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E8"));
            }

            //add required tools
            ribbonSet.Tools.ForEach(tool =>
            {
                // Matches by element name only, so each tool type is reused once; a ribbon set
                // cannot hold two distinct tools of the same type.
                var existingTool = toolsElement.Children.FirstOrDefault(child => String.Equals(child.Name, tool.Name));

                if (existingTool == null)
                {
                    existingTool = schema.AddElementToParentWithSubElementsAndResources(xmlModel, tool.Name, toolsElement, true, ProjectconfigurationType.WOProject);
                }

                // Must run before the ribbons are built: ribbon tools reference these ids. A tool
                // without an id attribute leaves Id whatever GetAttribute yields.
                tool.Id = existingTool.GetAttribute(BralemexSchemaConstants.ID_TOOL_BASE);
            });

            //Remove existing ribbons
            var ribbon = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_RIBBONS);
            // The whole ribbons element is replaced, not merged; any hand-made ribbons are lost.
            ribbon?.RemoveFromParent();

            //add ribbon
            ribbon = xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_RIBBONS, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS, true, BralemexSchema.GetNewGeneratedId, false);
            ribbonSet.Ribbons.ForEach(ribbonMain => {
                // Int32.MaxValue appends at the end, keeping ribbons, sections and tools in the
                // order the ribbon set lists them.
                IXmlElement ribbonElement = ribbon.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_RIBBON_MAIN, Int32.MaxValue);
                ribbonMain.Sections.ForEach(ribbonSection => {
                    IXmlElement sectionElement = ribbonElement.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_RIBBON_SECTION, Int32.MaxValue);
                    ribbonSection.RibbonTools.ForEach(tool=>
                    {
                        // Each ribbon tool is a new element whose only link to the real tool is
                        // the reference attribute set next.
                        var parentTool = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_RIBBON_TOOL, sectionElement, true, ProjectconfigurationType.WOProject);
                        parentTool.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_TOOL_BASE, tool.Id);
                    });
                    // Labels are attached after the children exist; each parent is labelled after
                    // its own children are filled.
                    SetRibbonSetElementResource(xmlModel, sectionElement, ribbonSection, BralemexSchemaConstants.ELEMENT_SEARCH_RIBBON_SECTION_ALIAS);
                });
                SetRibbonSetElementResource(xmlModel, ribbonElement, ribbonMain, BralemexSchemaConstants.ELEMENT_SEARCH_RIBBON_MAIN_ALIAS);
            });
        }
        /// <summary>
        /// Adds all translations to an ribbon element.
        /// </summary>
        /// <param name="xmlModel"></param>
        /// <param name="element"></param>
        /// <param name="localisationElement"></param>
        /// <param name="resourceName"></param>
        public void SetRibbonSetElementResource(IXmlModel xmlModel, IXmlElement element, RibbonTranslation localisationElement, string resourceName)
        {
            // Each language is written only when its text is non-null; null leaves any existing
            // label for that language unchanged, while an empty string is still written.
            if (localisationElement.TranslationDE != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationDE, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E9"), resourceName,false);
            }
            if (localisationElement.TranslationEN != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationEN, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E10"), resourceName, false);
            }
            if (localisationElement.TranslationFR != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationFR, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E11"), resourceName, false);
            }
            if (localisationElement.TranslationSK != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationSK, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E12"), resourceName, false);
            }
            if (localisationElement.TranslationES != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationES, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E13"), resourceName, false);
            }
            if (localisationElement.TranslationRO != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationRO, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E14"), resourceName, false);
            }
            if (localisationElement.TranslationRU != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationRU, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E15"), resourceName, false);
            }
            if (localisationElement.TranslationIT != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationIT, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E16"), resourceName, false);
            }
            if (localisationElement.TranslationTR != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationTR, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E17"), resourceName, false);
            }
            if (localisationElement.TranslationHU != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationHU, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E18"), resourceName, false);
            }
            if (localisationElement.TranslationAR != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, element, localisationElement.TranslationAR, Localisation.@For(@".XmlM.Bralemex.BralemexSchemaToolService.E19"), resourceName, false);
            }
        }
        #endregion???
    }
}
