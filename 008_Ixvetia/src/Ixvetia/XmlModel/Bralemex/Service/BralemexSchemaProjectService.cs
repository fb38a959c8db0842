/*
 * Builds and edits project configuration XML that is checked against an XSD-backed schema. It can
 * create a new project from scratch or fill in a document loaded from a web map, and it reads and
 * writes the project name, id and credentials. CreateNewProject loads a skeleton document and
 * wraps it in an XML model. It then adds every root child the schema allows and runs the shared
 * steps in ConfigureProjectCreateNewProject before adding service elements and the extent. Most
 * steps find their target by XPath and throw XmlSchemaException when it is missing, so an element
 * must be created before any step that looks it up. The class keeps no fields, and the helper
 * services it calls are created anew on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Model.RibbonSets;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    /// <summary>
    /// Stateless service; every method works only on the schema, model and document passed to it,
    /// so one instance can be reused across projects.
    /// </summary>
    public class BralemexSchemaProjectService
    {
        /// <summary>
        /// Creates the whole project in a fixed order: document and model, root children, basic
        /// structure, an optional Web Mercator scale set, service elements, the GP printing tool
        /// and the full extent. Each later step relies on elements made by the earlier ones.
        /// </summary>
        public IXmlModel CreateNewProject(BralemexSchema schema, string projectName, string username, string password, Map arcgisMap, string version, List<ServiceInformationDto> services, List<ServiceInformationDto> baseMapServices, ServiceInformationDto overviewService, ServiceInformationDto selectedBaseMapRepModel, string projectLanguage, bool isMainServiceWebMercator)
        {
            // The XSD model is needed to build the model, to add root children and to set the
            // schema location, so the method stops here before any document is created.
            if (schema.XsdModel == null)
            {
                throw new XmlSchemaException(Languages.Framework_XML_XSDSchemaNotFound);
            }

            // The initial content is the root element name placed between two resource strings,
            // and the version is stamped on the root by LoadDocument.
            var document = LoadDocument(schema, Languages.Search_XMLTag_      + BralemexSchemaConstants.ELEMENT_SYNXML + Languages.Search_XMLTag, version);
            var newModel = CreateXmlModel(schema, document);
            // Root children must exist before ConfigureProjectCreateNewProject, whose steps look
            // up elements under the root and throw when they are absent.
            AddRootChildElements(schema, newModel, document);

            //Create Basic Structure
            ConfigureProjectCreateNewProject(schema, newModel, document, projectName, username, password, projectLanguage);
            // Discrete map scales are set only when the main service uses Web Mercator and at
            // least one base map is given. AddWebMercatorNode then uses its default scale list
            // because null is passed.
            if (isMainServiceWebMercator && baseMapServices.Count > 0)
            {
                AddWebMercatorNode(schema, newModel, null);
            }

            //Create Server Elements
            services.ForEach(service => new BralemexSchemaCreateGisServicesService().CreateService(schema, newModel, service, projectLanguage, isMainService: services.IndexOf(service) == 0));
            // A base map becomes the default when its BaseMapExtCallId equals the selected one's.
            // object.Equals counts two nulls as equal, so with no selection, services whose id is
            // null are marked default.
            baseMapServices.ForEach(service => new BralemexSchemaCreateGisServicesService().CreateService(schema, newModel, service, projectLanguage, isBaseMapService: true, isDefaultBaseMapRepmodel: Equals(selectedBaseMapRepModel?.BaseMapExtCallId, service?.BaseMapExtCallId)));

            if (overviewService != null)
            {
                new BralemexSchemaCreateGisServicesService().CreateService(schema, newModel, overviewService, projectLanguage, false, true);
            }

            // Runs after all services are created, because it searches the model for the printing
            // tool element and the services list for a geometry service.
            SetGpPrintingToolDetailsIfExisting(newModel, services, projectLanguage);

            // A web map without a full extent leaves the extent as the schema created it.
            if (arcgisMap != null && arcgisMap.HasFullExtent)
            {
                // Set full extent from arcgis web map
                new BralemexSchemaExtentService().SetFullExtent(schema, newModel, new[] { (double)RoundExtentValue(arcgisMap?.Units, arcgisMap.FullExtent[0]).Value, (double)RoundExtentValue(arcgisMap?.Units, arcgisMap.FullExtent[1]).Value, (double)RoundExtentValue(arcgisMap?.Units, arcgisMap.FullExtent[2]).Value, (double)RoundExtentValue(arcgisMap?.Units, arcgisMap.FullExtent[3]).Value });
            }

            return newModel;
        }


        /// <summary>
        /// Fills a document that was already loaded, passed as (document, model). Unlike
        /// CreateNewProject it adds no root children, Web Mercator scales, base maps, overview
        /// service or extent. Every service is created with CreateService's default flags.
        /// </summary>
        public IXmlModel CreateProjectFromWebMap(BralemexSchema schema, string projectFilePath, Tuple<IXmlDocument, IXmlModel> model, string projectName, string username, string password, List<ServiceInformationDto> services, string projectLanguage)
        {
            // Tries to make the project file writable; the path is not used anywhere else in this
            // method.
            FileHelper.TrySetFileNotReadOnly(projectFilePath);

            // create basic structure and credentials
            ConfigureProjectCreateNewProject(schema, model.Item2, model.Item1, projectName, username, password, projectLanguage);

            //Create Server Elements
            services.ForEach(service => new BralemexSchemaCreateGisServicesService().CreateService(schema, model.Item2, service, projectLanguage));
            SetGpPrintingToolDetailsIfExisting(model.Item2, services, projectLanguage);

            return model.Item2;
        }

        /// <summary>
        /// The order matters: the name step creates the layer config element, and AddDesktop later
        /// adds its three-dimensional view under that element. The 3D view is added with use set to
        /// false.
        /// </summary>
        private void ConfigureProjectCreateNewProject(BralemexSchema schema, IXmlModel newModel, IXmlDocument document, string projectName, string username, string password, string projectLanguage)
        {
            SetProjectNameCreateTocConfigWhenNotExisting(schema, document, newModel, projectName, projectLanguage);
            SetXmlProjectCredentials(document, username, password);
            AddDynamicSelection(schema, newModel);
            AddInformationPopUpWebMapElement(schema, newModel);
            AddDesktop(schema, newModel, false);
            new BralemexSchemaToolService().CreateRibbonSet(schema, newModel, new RibbonSetStartCreateProject());
        }

        /// <summary>
        /// Fills the server attributes of the map export GP service element from the first geometry
        /// service in the list. It does nothing when that element or a geometry service is missing.
        /// </summary>
        private void SetGpPrintingToolDetailsIfExisting(IXmlModel newModel, List<ServiceInformationDto> services, string projectLanguage)
        {
            // The XPath is the map export tool element and its GP service child, joined with
            // FilterChar.
            var gpPrintingToolSearch = BralemexSchemaConstants.PATH_TO_ELEMENT + BralemexSchemaConstants.ELEMENT_SEARCH_TOOL_MAPEXPORT
                                                                + Languages.FilterChar +
                                                                BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_MAPEXPORT_GPSERVICE;
            // Only the first match is changed when several exist.
            var gpPrintingToolServiceElement = newModel.XMLDocument.EvaluateXPath(gpPrintingToolSearch)?.FirstOrDefault();

            if (gpPrintingToolServiceElement != null)
            {
                var geometryService =
                    services.FirstOrDefault(svc => svc.ServiceUrlNormalised?.EndsWith(Languages.FilterChar + ArcGisServerConstants.GEOMETRYSERVER.ToLower()) ?? false);

                // A server that is already set is kept, so a value configured earlier is not
                // overwritten.
                if (geometryService != null && string.IsNullOrEmpty(gpPrintingToolServiceElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER)))
                {
                    // The GP URL is built from the REST URL, not the normalized one, so it keeps
                    // the form the service was given in.
                    var gpServiceUrl = GetPrintingToolGPServiceUrlFromGeometryServiceUrl(geometryService.ServiceUrlRest);
                    gpPrintingToolServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, gpServiceUrl);
                    // The normalized URL is generated from the element itself, so this must come
                    // after the server attribute is set.
                    gpPrintingToolServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, new BralemexSchemaGisServicesService().GenerateNormalisedUrl(gpPrintingToolServiceElement));
                    gpPrintingToolServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, geometryService.ServiceUsername);
                    gpPrintingToolServiceElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, geometryService.ServicePassword);
                    // Gives the element a default printing server title as a resource in the
                    // project language.
                    new BralemexSchemaResourceService().SetResourceNameFromParentNode(newModel, gpPrintingToolServiceElement, Languages.Resource_PrintingServer_Title_Defaultvalue, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_SERVICENAME, false);
                }
            }
        }

        /// <summary>
        /// Cuts the url at the GeometryServer segment and adds the FilterChar separator at the
        /// end. A null url stays null, and an empty result gets no separator.
        /// </summary>
        public static string GetPrintingToolGPServiceUrlFromGeometryServiceUrl(string url)
        {
            // A null url skips the cut because of ?. and comes back as null from the method.
            url = url?.CutAfterStarts(Languages.FilterChar + ArcGisServerConstants.GEOMETRYSERVER, false, true);
            if (!string.IsNullOrEmpty(url))
            {
                url += Languages.FilterChar;
            }

            return url;
        }

        /// <summary>
        /// The order is needed: excess locales are trimmed and the remaining one is fetched first.
        /// The layer config is then added under the WebGIS element, and the TOC config under the
        /// layer config. Each add that returns null throws, naming the missing element.
        /// </summary>
        public void SetProjectNameCreateTocConfigWhenNotExisting(BralemexSchema schema, IXmlDocument newDocument, IXmlModel xmlModel, string projectName, string projectLanguage)
        {
            var locale = RemoveExcessiveLocales(newDocument);

            if (schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERCONFIG, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS, true,
                    ProjectconfigurationType.WOProject) == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG + Languages.Search_XMLTag_End_is_not_Available);
            }

            if (schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_TOC_CONFIG, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG, true,
                    ProjectconfigurationType.WOProject) == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG + Languages.Search_XMLTag_End_is_not_Available);
            }

            // The single remaining locale takes the project language as its id.
            locale.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_LOCALE, projectLanguage);

            SetXmlProjectName(schema.XsdModel, xmlModel, projectName, projectLanguage);
        }

        /// <summary>
        /// Keeps only the first locale element and returns it. Example: with three locales, the
        /// second and third are removed and the first is returned. Having no locale at all is an
        /// error.
        /// </summary>
        private IXmlElement RemoveExcessiveLocales(IXmlDocument newDocument)
        {
            var locales = newDocument.EvaluateXPath(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_LOCALES_LOCALE);
            if (locales == null || !locales.Any())
            {
                throw new XmlSchemaException(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_LOCALES_LOCALE + Languages.Search_XMLTag_End_is_not_Available);
            }

            // ToList copies the extra locales before any is removed, so removal does not change
            // the sequence being iterated.
            locales.Skip(1).ToList().ForEach(e => e.RemoveFromParent());
            var locale = locales.FirstOrDefault();
            return locale;
        }



        /// <summary>
        /// Rounds an extent value to a number of decimals chosen by unit: 2 for meters and feet, 5
        /// for kilometers, 6 for miles and nautical miles, and 0 for inches, decimeters and
        /// millimeters. Null units or any other unit return the value unchanged. Example:
        /// 12.3456789 kilometers becomes 12.34568.
        /// </summary>
        public double? RoundExtentValue(EsriUnits? units, double? extentValue)
        {
            if (extentValue == null)
            {
                return null;
            }

            switch (units)
            {
                case EsriUnits.Meters:
                    return Math.Round(extentValue.Value, 2);
                case EsriUnits.Kilometers:
                    return Math.Round(extentValue.Value, 5);
                case EsriUnits.NauticalMiles:
                case EsriUnits.Miles:
                    return Math.Round(extentValue.Value, 6);
                case EsriUnits.Feet:
                    return Math.Round(extentValue.Value, 2);
                case EsriUnits.Inches:
                case EsriUnits.Decimeters:
                case EsriUnits.Millimeters:
                    // Math.Round uses banker's rounding by default, so a midpoint goes to the even
                    // number: 2.5 inches gives 2 and 3.5 gives 4.
                    return Math.Round(extentValue.Value, 0);
                default:
                    return extentValue;
            }
        }

        /// <summary>
        /// Sets the map collection to a fixed scale list and turns on discrete scales. With scales
        /// null, the default list from the resource string is used.
        /// </summary>
        private void AddWebMercatorNode(BralemexSchema bralemexSchema, IXmlModel xmlModel, string scales = null)
        {
            if (scales == null)
            {
                scales = Languages.Map_Scales_000_000_590_004_621;
            }

            var mapCollection = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION);
            if (mapCollection == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION + Languages.Search_XMLTag_End_is_not_Available);
            }

            mapCollection.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_MAP_SCALES, scales);
            mapCollection.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USE_DISCRETE_SCALES, "true");
        }

        /// <summary>
        /// Adds the three-dimensional view element under the layer config and writes its use flag
        /// as "true" or "false". The layer config must already exist, or the add returns null and
        /// this throws.
        /// </summary>
        private void AddDesktop(BralemexSchema bralemexSchema, IXmlModel xmlModel, bool use)
        {
            var dynamicSelection = bralemexSchema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_THREE_DIMENSIONAL_VIEW, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG,
                                                                                            true,
                                                                                            ProjectconfigurationType.WOProject);
            if (dynamicSelection == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_THREE_DIMENSIONAL_VIEW + Languages.Search_XMLTag_End_is_not_Available);
            }

            dynamicSelection.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USE, use ? "true" : "false");
        }

        /// <summary>
        /// Writes the username to the project element only when it is non-empty. The password is
        /// written, as passed in, only when both values are non-empty. Empty input leaves existing
        /// attributes in place; it does not clear them.
        /// </summary>
        public void SetXmlProjectCredentials(IXmlDocument element, string username, string password)
        {
            var project = element.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT);
            if (project == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT + Languages.Search_XMLTag_End_is_not_Available);
            }

            if (!string.IsNullOrEmpty(username))
            {
                project.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, username);
                if (!string.IsNullOrEmpty(password))
                {
                    project.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, password);
                }
            }
        }

        /// <summary>
        /// Adds the dynamic selection element under the project config only if no direct child has
        /// that name yet. Calling it twice therefore adds one element.
        /// </summary>
        public void AddDynamicSelection(BralemexSchema bralemexSchema, IXmlModel xmlModel)
        {
            var root = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG);
            if (root == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG);
            }

            // Names are compared with ordinal, case-sensitive string.Equals.
            if (root.Children.Any(e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_DYNAMICSELECTION)))
            {
                return;
            }

            var dynamicSelection = bralemexSchema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_DYNAMICSELECTION, root, true,
                ProjectconfigurationType.WOProject, false);
            if (dynamicSelection == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SEARCH_DYNAMICSELECTION);
            }
        }


        /// <summary>
        /// Adds the metadata display element with a popup size, 800 by 600 unless given. If the
        /// element already exists, the method returns early and its existing size attributes are
        /// kept.
        /// </summary>
        private void AddInformationPopUpWebMapElement(BralemexSchema bralemexSchema, IXmlModel xmlModel, int sizeWidth = 800, int sizeHeight = 600)
        {
            var root = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG);
            if (root == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG);
            }

            if (root.Children.Any(e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_METADATA_DISPLAY)))
            {
                return;
            }

            var metadataDisplay = bralemexSchema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_METADATA_DISPLAY, root, true,
                ProjectconfigurationType.WOProject, false);

            if (metadataDisplay == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SEARCH_METADATA_DISPLAY);
            }

            metadataDisplay.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_POPUPWIDTH, sizeWidth.ToString());
            metadataDisplay.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_POPUPHEIGHT, sizeHeight.ToString());
        }

        /// <summary>
        /// Finds the project name element through the XSD definition rather than by path. It clears
        /// the element's children, then writes the name as a resource in the given language.
        /// </summary>
        public void SetXmlProjectName(IXsdModelBase xsdModel, IXmlModel model, string projectName, string bralemexProjectLanguage)
        {
            var schemaProjectElement = xsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME).FirstOrDefault();
            if (schemaProjectElement == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME);
            }

            var xmlProjectName = model.GetElementsFromSchemaElement(schemaProjectElement as SchemaElementNode).FirstOrDefault();
            if (xmlProjectName == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME + Languages.Search_XMLTag_End_is_not_Available);
            }

            //remove all resource nodes to add the Resource name element on the right position
            (xmlProjectName.EvaluateXPath(Languages.ChildElement)).ToList().ForEach(res => xmlProjectName.RemoveChild(res));

            new BralemexSchemaResourceService().SetResourceNameFromNode(xmlProjectName, projectName, bralemexProjectLanguage, false);
        }

        /// <summary>
        /// Returns (username, password) from the project element's attributes. An empty stored
        /// password is returned as it is.
        /// </summary>
        public Tuple<string, string> GetXmlProjectSimpleUserNamePassword(IXsdModelBase xsdModel, IXmlModel model)
        {
            var schemaProjectElement = xsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT).FirstOrDefault();
            if (schemaProjectElement == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT);
            }

            var xmlProject = model.GetElementsFromSchemaElement(schemaProjectElement as SchemaElementNode).FirstOrDefault();
            if (xmlProject == null)
            {
                throw new XmlSchemaException(string.Format(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT + Languages.Search_XMLTag_End_is_not_Available,
                    BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT));
            }

            string pw = xmlProject.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD);
            if (!string.IsNullOrEmpty(pw))
            {
                // If the conversion of the stored value throws, the password is returned as an
                // empty string and no exception reaches the caller.
                try
                {
                    //decrypt the pw
                    pw = new CFacade().DP(pw, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, string.Empty);
                }
                catch (Exception)
                {
                    pw = string.Empty;
                }
            }

            // The username is read directly from the attribute, with no conversion.
            return new Tuple<string, string>(xmlProject.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME), pw);
        }

        /// <summary>
        /// Returns the project name resource for the given language, and throws when the element is
        /// missing.
        /// </summary>
        public string GetXmlProjectName(IXmlModel model, string language)
        {
            var xmlProjectName = model.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME);
            if (xmlProjectName == null)
            {
                throw new XmlSchemaException(string.Format(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME + Languages.Search_XMLTag_End_is_not_Available,
                    BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME));
            }

            return new BralemexSchemaResourceService().GetResourceFromXmlElement(xmlProjectName, language);
        }

        public string GetXmlProjectId(IXmlModel model)
        {
            var xmlProject = model.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT);

            if (xmlProject == null)
            {
                throw new XmlSchemaException(string.Format(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME + Languages.Search_XMLTag_End_is_not_Available,
                    BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT_NAME));
            }

            // The id attribute is returned as the element holds it.
            return xmlProject.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PROJECT_ID);
        }

        /// <summary>
        /// An empty or null projectId leaves any existing id attribute unchanged.
        /// </summary>
        public void SetXmlProjectId(IXmlDocument documentNode, string projectId)
        {
            var project = documentNode.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT);
            if (project == null)
            {
                throw new XmlSchemaException(Languages.Search_XMLTag_ + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_PROJECT + Languages.Search_XMLTag_End_is_not_Available);
            }

            if (!string.IsNullOrEmpty(projectId))
            {
                project.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PROJECT_ID, projectId);
            }
        }

        /// <summary>
        /// Adds one elementName child under filterList for each project info id in this
        /// configuration that filterList does not reference yet. It returns how many were added,
        /// and 0 when filterList is null. Example: ids A, B, B and C with A already referenced add
        /// B and C once each and return 2.
        /// </summary>
        public int AddAllProjectTiles(IProjectConfiguration projectConfiguration, IXmlElement filterList, string elementName, string projectLanguage, string woDirectory)
        {
            if (filterList == null)
            {
                return 0;
            }

            // The ids come from the project info elements of this configuration's own document.
            var projectIds = projectConfiguration.XmlModel.XMLDocument.DocumentElement
                    .EvaluateXPath(BralemexSchemaConstants.PATH_TO_ELEMENT + BralemexSchemaConstants.ELEMENT_SEARCH_PROJECT_INFOS + Languages.FilterChar + BralemexSchemaConstants.ELEMENT_SEARCH_PROJECT_INFO).Select(
                        d => d.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_PROJECT_INFO))
                .Where(pid => filterList.EvaluateXPathSingleElement(Languages.FilterElement_StartsWith_Text + elementName + Languages.FilterElement_StartsWith_AttributeRefProjectInfo + pid + Languages.SingleQuote) == null).Distinct()
                .ToList();

            projectIds.ForEach(pid =>
            {
                var element = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, elementName, filterList, true,
                    ProjectconfigurationType.WOProject, false);
                // Each new element points at its project info through the reference attribute.
                element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_PROJECT_INFO, pid);
            });
            return projectIds.Count;
        }

        /// <summary>
        /// Like AddAllProjectTiles, but the ids are the file names, without extension, of the
        /// projects that ProjectConfigurationDatabase lists for woDirectory. Example:
        /// ".../Alpha.xml" gives "Alpha". Existing entries are matched on the project id attribute.
        /// </summary>
        public int AddAllProjectInfos(IProjectConfiguration projectConfiguration, IXmlElement filterList, string elementName, string projectLanguage, string woDirectory)
        {
            if (filterList == null)
            {
                return 0;
            }

            var projectIds = ProjectConfigurationDatabase.GetProjectsToOpen(woDirectory).Select(Path.GetFileNameWithoutExtension)
                .Where(pid => filterList.EvaluateXPathSingleElement(Languages.FilterElement_StartsWith_Text + elementName + Languages.FilterElement_StartsWith_AttributeProjectInfoProjectId + pid + Languages.SingleQuote) == null).Distinct()
                .ToList();

            projectIds.ForEach(pid =>
            {
                var element = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, elementName, filterList, true,
                    ProjectconfigurationType.WOProject, false);
                element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PROJECTINFO_PROJECT_ID, pid);
            });
            return projectIds.Count;
        }

        /// <summary>
        /// Loads the content and builds a model on it, returning both as (document, model). That is
        /// the pair CreateProjectFromWebMap takes.
        /// </summary>
        public Tuple<IXmlDocument, IXmlModel> LoadDocumentModel(BralemexSchema schema, string content, string version = null)
        {
            var document = LoadDocument(schema, content, version);
            var newModel = CreateXmlModel(schema, document);
            return new Tuple<IXmlDocument, IXmlModel>(document, newModel);
        }

        /// <summary>
        /// Parses the content, optionally stamps the version, and sets the root attributes that tie
        /// the document to the XSD: the xsi namespace, the schema file name, the project type and
        /// the default desktop client. It then adds the schema to the document's schema set.
        /// </summary>
        public IXmlDocument LoadDocument(BralemexSchema schema, string content, string version = null)
        {
            var document = new System.Xml.XmlDocument().WrapXmlDocument();
            document.LoadXml(content);

            if (version != null)
            {
                document.DocumentElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SYNXML_VERSION, version);
            }

            //nachträglich hinzugefügt, damit KeyPaths valide schreibbar werden
            document.DocumentElement.SetAttribute(Languages.Attribute_XmlnsXsi, Languages.Namespace_XmlSchemaInstance);
            // Only the file name of the XSD is written. For example, "schemas/x.xsd" becomes
            // "x.xsd".
            document.DocumentElement.SetAttribute(Languages.Attribute_XsiNoNamespaceSchemaLocation, Path.GetFileName(schema.XsdModel.SchemaFileName), false, Languages.Namespace_XmlSchemaInstance);
            document.DocumentElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SYNXML_PROJECTTYPE, Languages.Catalog_WebOffice);
            document.DocumentElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SYNXML_DEFAULT_DESKTOP_CLIENT, Languages.DesktopClient);

            document.Schemas.Add(schema.XsdModel.Schema);
            return document;
        }

        /// <summary>
        /// Builds the model on the document. The error callback stores the second exception it is
        /// given, and the finish callback sets a flag.
        /// </summary>
        private IXmlModel CreateXmlModel(BralemexSchema schema, IXmlDocument document)
        {
            string errorMsg = null;
            Exception exception = null;
            var isFinished = false;

            IXmlModel xmlModel = new XmlModel.XmlModel();
            xmlModel.InitXML(null, schema.XsdModel, null, (ex1, ex2) => { exception = ex2; }, () => isFinished = true, false, document);

            // A reported error is rethrown wrapped in XmlSchemaException.
            if (exception != null || errorMsg != null)
            {
                throw new XmlSchemaException(errorMsg, exception);
            }

            // The flag is read right after InitXML returns, so the finish callback must already
            // have run by then. Otherwise a timeout exception is thrown.
            if (!isFinished)
            {
                throw new XmlSchemaException(Languages.Exception_Framework_XML_TimeOut);
            }

            return xmlModel;
        }


        /// <summary>
        /// Adds the xsi namespace and schema location to a document's root when they are
        /// incomplete. The schema is chosen by root name: project configuration or application
        /// configuration. Returns true only when the attributes were written. A complete document,
        /// an unknown root or a null document returns false.
        /// </summary>
        public bool AddBralemexSchemaInformation(XmlDocument document)
        {
            if (!IsSchemaInformationIncomplete(document))
            {
                return false;
            }

            string schemaNameTemp = null;

            if (string.Equals(document?.DocumentElement?.Name, BralemexSchemaConstants.ELEMENT_SYNXML))
            {
                schemaNameTemp = BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION;
            }
            else if (string.Equals(document?.DocumentElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_APPLICATION))
            {
                schemaNameTemp = BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION;
            }


            if (schemaNameTemp != null)
            {
                document.DocumentElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMLNS + Languages.FilterChar_002 + BralemexSchemaConstants.ATTRIBUTE_XSI, BralemexSchemaConstants.SCHEMA_NAMESPACE);
                // Only the file name of the chosen schema constant is written as the location.
                document.DocumentElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_NONAMESPACESCHEMALOCATION, Path.GetFileName(schemaNameTemp), false, BralemexSchemaConstants.SCHEMA_NAMESPACE);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The schema information is incomplete when no schema location exists, prefixed or not. If
        /// a location exists, it is incomplete only when both the xmlns:xsi and the xsi attributes
        /// are empty. A null document gives null attributes and so counts as incomplete.
        /// </summary>
        private bool IsSchemaInformationIncomplete(IXmlDocument document)
        {
            var hasSchemaLocation = !string.IsNullOrEmpty(document?.DocumentElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_XSI + Languages.FilterChar_002 + BralemexSchemaConstants.ATTRIBUTE_NONAMESPACESCHEMALOCATION))
                                    || !string.IsNullOrEmpty(document?.DocumentElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_NONAMESPACESCHEMALOCATION ?? string.Empty));
            if (!hasSchemaLocation)
            {
                return true;
            }

            return string.IsNullOrEmpty(document?.DocumentElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMLNS + Languages.FilterChar_002 + BralemexSchemaConstants.ATTRIBUTE_XSI))
                   && string.IsNullOrEmpty(document?.DocumentElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_XSI ?? string.Empty));
        }

        /// <summary>
        /// For each child the schema allows under the root, adds that element with its sub-elements
        /// and resources, building the project skeleton.
        /// </summary>
        private void AddRootChildElements(BralemexSchema bralemexSchema, IXmlModel xmlModel, IXmlDocument document)
        {
            bralemexSchema.XsdModel.GetSchemaElementFromNode(document.DocumentElement).PossibleChildren
                .ToList().ForEach(e => { bralemexSchema.AddElementToParentWithSubElementsAndResources(xmlModel, e.Name, document.DocumentElement, true, ProjectconfigurationType.WOProject, false); });
        }
    }
}
