/*
 * Builds the project XML entries for one GIS service, plus the base map, representation model and
 * main-service links that point at it. CreateService is the entry point. It picks an element name
 * and a parent path from the concrete service type and its flags, and it rejects a second service
 * with the same normalised URL under that parent. It then creates the element and fills its
 * attributes through the private Add helpers. Each later step refers to the new element by the
 * service id read back from it, so the id must be read before base map, main-service or layer
 * mappings are added. AddBasemap, AddRepModel, AddServiceToRepModel and SetMainService are public
 * and also work against the layer configuration and map elements paths.
 */
using System;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    /// <summary>
    /// Class to create the Bralemex conform definition of the Gis services in the project definition xml
    /// </summary>
    public class BralemexSchemaCreateGisServicesService
    {
        /// <summary>
        /// Creates the service in the Bralemex conform definition.
        /// </summary>
        /// <param name="schema">The Bralemex schema.</param>
        /// <param name="xmlModel">The XML model of the project configuration.</param>
        /// <param name="service">The Gis service definition.</param>
        /// <param name="projectLanguage">The project language. Is needed to store the names in the locl language and the base language. Base language is en.</param>
        /// <param name="isMainService">True, if the service to create is the main service and need siome special adaption.</param>
        /// <param name="isOverviewService">True, if the service to create is an overview map service.</param>
        /// <param name="isBaseMapService">True, if the service to create is a base map service.</param>
        /// <param name="isDefaultBaseMapRepmodel">True, if the created base map model is the default base map model.</param>
        /// <param name="parentPath">The parent path to add the service. If null, the service is added to the default map service element. Default is null.</param>
        /// <exception cref="Ixvetia.Shared.Exceptions.XmlSchemaException">Thrown when creating the service fails.</exception>
        /// <returns>The service definition and the service id.</returns>
        public Tuple<IXmlElement, string> CreateService(BralemexSchema schema,
            IXmlModel xmlModel,
            ServiceInformationDto service,
            string projectLanguage,
            bool isMainService = false,
            bool isOverviewService = false,
            bool isBaseMapService = false,
            bool isDefaultBaseMapRepmodel = false,
            string parentPath = null)
        {
            // A missing service is only tolerated for base maps. There it still adds a base map
            // model with a localised placeholder name and no service reference, and returns null
            // instead of a tuple, so callers must handle a null result.
            if (service == null)
            {
                if (isBaseMapService)
                {
                    AddBasemap(schema, xmlModel, projectLanguage, GlobalisationHelper.LocaliseString("IXVETIA.Projectwizard.NoBaseMapServiceFound"), null, null, isDefaultBaseMapRepmodel);
                    return null;
                }
                else
                {
                    throw new XmlSchemaException("Service not found");
                }
            }

            // These flags steer the parent path and the default properties later on. Most service
            // types keep the client-side default of true. Only geometry and dynamic or output
            // services clear it.
            string serviceId = null;
            string elementName = null;
            bool isClientSideServiceElement = true;
            bool isDynamicService = false;
            bool isSynoutputService = false;
            // Get element names depending on service
            if (service is ArcGisOnlineHostedServiceInformation)
            {
                elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE;
            }
            else if (service is OsmServiceInformation)
            {
                elementName = BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE;
            }
            else if (service is BingServiceInformation)
            {
                elementName = BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE;
            }
            else if (service is ArcGisServiceInformation serviceInformationAgsRest)
            {
                isDynamicService = serviceInformationAgsRest.IsDynamicServiceByTileInfo;
                isSynoutputService = serviceInformationAgsRest.IsSynOutputService;

                if (serviceInformationAgsRest.IsGeometryService)
                {
                    isClientSideServiceElement = false;
                    elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GEOMETRYSERVICE;
                }
                else if (serviceInformationAgsRest.IsFeatureService)
                {
                    elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE;
                }
                else if (serviceInformationAgsRest.IsVectorTileService)
                {
                    elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE;
                }
                else if (serviceInformationAgsRest.IsImageService)
                {
                    elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE;
                }
                else if (serviceInformationAgsRest.IsDynamicService || isSynoutputService)
                {
                    isClientSideServiceElement = false;
                    elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE;
                }
                else
                {
                    elementName = BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE;
                }
            }
            else
            {
                // Any service type not matched above ends here. No element is written in that
                // case.
                throw new XmlSchemaException(string.Format("Unknow Service type: {0}", service?.GetType()));
            }

            // An explicit parentPath always wins. Without one, overview services go to the
            // overview path, client-side services to the map collection, and geometry or dynamic
            // services to the map elements path itself. Example: a dynamic ArcGIS service with no
            // parentPath and isOverviewService false resolves to
            // ELEMENT_SYNXML_WEBGIS_MAPELEMENTS.
            var defaultXPath = parentPath ?? (isOverviewService ? BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_OVERVIEW : (isClientSideServiceElement ? BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION : BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS));
            // Add Service if it is not alreadxy existing
            if (IsServiceExisting(xmlModel, service, defaultXPath))
            {
                // The duplicate message is localised and filled with the service's REST name and
                // normalised URL, so the user sees which service collided.
                throw new XmlSchemaException(string.Format(GlobalisationHelper.LocaliseString("IXVETIA.Projectwizard.ServiceExists"), service?.ServiceNameRest, service?.ServiceUrlNormalised));
            }

            // Create the element
            IXmlElement createdElement = null;
            // Overview services are created through CreateOverviewMapService, which also creates
            // the overview container if it is absent. Other services are added under defaultXPath.
            if (isOverviewService)
            {
                createdElement = CreateOverviewMapService(schema, xmlModel, elementName);
            }
            else
            {
                createdElement = schema.AddElementToParentWithSubElementsAndResources(xmlModel, elementName, defaultXPath, true, ProjectconfigurationType.WOProject, false);
            }

            if (createdElement == null)
            {
                throw new XmlSchemaException(string.Format("Element of type {0} could not be created for element {1}", service?.GetType(), elementName));
            }

            // The id is read back from the element's map service id attribute. Base map,
            // main-service and layer mapping steps below all reference the service through this
            // value, so it must be read before them.
            serviceId = GetServiceId(createdElement);

            // Add gerneral information
            AddGeneralService(schema, service, createdElement);

            // Each of the type-specific helpers checks the service type itself and does nothing
            // for other types, so all three can be called unconditionally.
            AddArcGisOnlineHostedService(service, createdElement);

            AddOsmService(service, createdElement);

            AddBingService(service, createdElement);

            // The REST service name is passed as the display name. For output services
            // AddDefaultServiceProperties replaces it with a language-dependent text.
            AddDefaultServiceProperties(schema, xmlModel, createdElement, service.ServiceNameRest, projectLanguage, isMainService, isDynamicService, isSynoutputService);

            if (isBaseMapService)
            {
                AddBasemap(schema, xmlModel, projectLanguage, service.ServiceNameRest, serviceId, service.BaseMapExtCallId, isDefaultBaseMapRepmodel);
            }

            if (isMainService)
            {
                AddMainService(schema, xmlModel, serviceId);
                SetMainService(xmlModel.XMLDocument, serviceId);
            }

            // Each layer identifier tuple is written as a layer mapping for this service id
            // through a fresh BralemexSchemaGisServicesService. The out value of each call is
            // discarded.
            if ((service as ArcGisServiceInformation)?.LayerIdentifiers != null)
            {
                (service as ArcGisServiceInformation)?.LayerIdentifiers.ForEach(x => new BralemexSchemaGisServicesService().AddXmlLayerMapping(projectLanguage, schema, xmlModel, serviceId, x.Item1, x.Item2, x.Item3, x.Item4, out _));
            }

            // Return service configuration element
            return new Tuple<IXmlElement, string>(createdElement, serviceId);
        }

        /// <summary>
        /// Returns the layer id list element under the internal root, creating it on first use.
        /// Repeated calls therefore return the same element.
        /// </summary>
        public IXmlElement GetOrCreateLayerIdList(IXmlModel xmlModel)
        {
            var xpathInternal = string.Format("/{0}", BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL);
            var elementInternal = xmlModel.XMLDocument.EvaluateXPathSingleElement(xpathInternal);
            // Without the internal root element nothing is created and null is returned.
            if (elementInternal != null)
            {
                // Only direct children of the internal element are searched, by exact element
                // name.
                var elementLayerIdList = elementInternal.Children.FirstOrDefault(x => string.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_LIST, x.Name));
                if (elementLayerIdList == null)
                {
                    elementLayerIdList = elementInternal.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_LIST);
                }
                return elementLayerIdList;
            }
            return null;
        }

        /// <summary>
        /// Returns null for a null element rather than throwing. If the element has no map service
        /// id attribute, the result is whatever GetAttribute yields.
        /// </summary>
        public string GetServiceId(IXmlElement serviceElement)
        {
            if (serviceElement == null)
            {
                return null;
            }

            return serviceElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE);
        }

        /// <summary>
        /// Same null handling as GetServiceId, but reads the attribute that references a map
        /// service instead of the one that identifies it.
        /// </summary>
        public string GetRefServerId(IXmlElement serviceElement)
        {
            if (serviceElement == null)
            {
                return null;
            }

            return serviceElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
        }

        public bool IsServiceExisting(IXmlModel xmlModel, ServiceInformationDto service, string parentPath)
        {
            // Services without a normalised URL are never reported as existing, so duplicates of
            // such services are not detected.
            if (string.IsNullOrEmpty(service?.ServiceUrlNormalised))
            {
                return false;
            }

            // The predicate is applied to the direct children of parentPath, so only services
            // directly under that path are checked. The URL passes through ToXPathLiteral, so
            // quotes in it cannot break the expression.
            var serviceExisting = xmlModel.XMLDocument.EvaluateXPathSingleElement(parentPath + "/*[@" + BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED + "=" + ToXPathLiteral(service.ServiceUrlNormalised) + "]");
            return serviceExisting != null;
        }

        /// <summary>
        /// Builds an XPath 1.0 string literal, which has no escape syntax. Single quotes are used
        /// when possible, then double quotes. When both kinds occur, the value is split at each
        /// single quote and joined with concat.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            // Example: a'b"c becomes concat('a',"'",'b"c'). Each single quote is emitted as a
            // double-quoted piece between single-quoted parts.
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Appends a new base map model on every call. There is no duplicate check here.
        /// </summary>
        public void AddBasemap(BralemexSchema schema, IXmlModel xmlModel, string projectLanguage, string serviceName, string mapServiceId, string baseMapExtCallId, bool isDefaultBaseMapRepmodel, bool isVisible = true)
        {
            var baseMapServices = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG);
            // The layer configuration element is required and is never created here. Only the base
            // map models container below it is created on demand.
            if (baseMapServices == null)
            {
                throw new XmlSchemaException("Can not manipulate the project configuration. The element does not exist: " + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG);
            }

            var baseMapElement = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_BASEMAP_MODELS);
            if (baseMapElement == null)
            {
                baseMapElement = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODELS, baseMapServices, true, ProjectconfigurationType.WOProject, false);
            }

            // Set basemap models to switch to "visible", otherwise the map are not shown
            baseMapElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SHOW_SWITCHER, "true");
            // The new model is created with its sub-elements and resources. If creation yields
            // null, none of the following attributes or references are written.
            var baseMapElementAdded =
            schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODEL, baseMapElement, true, ProjectconfigurationType.WOProject, false);
            if (baseMapElementAdded != null)
            {
                if (isDefaultBaseMapRepmodel)
                {
                    // The default is marked on the container, not on the model, by copying the new
                    // model's id into the default reference attribute. A later call with the flag
                    // set overwrites the earlier default.
                    baseMapElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_BASEMAP_MODEL_DEFAULT, baseMapElementAdded.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_BASEMAP_MODEL));
                }

                // A null name skips the name resource, while an empty string is still written. The
                // placeholder call from CreateService passes a localised text here.
                if (serviceName != null)
                {
                    new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, baseMapElementAdded, serviceName, projectLanguage, BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAPNAME, false);
                }

                if (baseMapExtCallId != null)
                {
                    baseMapElementAdded.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID, baseMapExtCallId);
                }

                // Without a service id the model gets no map service reference. This is the case
                // for the placeholder base map created when no service was found.
                if (mapServiceId != null)
                {
                    var mapServicereference =
                        schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, baseMapElementAdded, true, ProjectconfigurationType.WOProject, false);
                    mapServicereference.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, mapServiceId);
                    mapServicereference.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_VISIBLE, isVisible ? "true" : "false");
                }
            }
        }

        /// <summary>
        /// Adds the service to a representation model and can make that model the project default.
        /// </summary>
        public void AddRepModel(BralemexSchema schema, IXmlModel xmlModel, string projectLanguage, string serviceId, string serviceName, string extCallId, bool isDefaultRepModel, bool isVisible)
        {
            var layerConfigElement = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG);
            if (layerConfigElement == null)
            {
                throw new XmlSchemaException("Can not manipulate the project configuration. The element does not exist: " + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG);
            }

            // The existing single model is looked up only when the models container itself had to
            // be created. If the container already exists, repModel stays null and a new model is
            // appended to it.
            var repModels = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS);
            IXmlElement repModel = null;
            if (repModels == null)
            {
                repModels = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODELS, layerConfigElement, true, ProjectconfigurationType.WOProject);
                repModel = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_REPMODELS_REPMODEL);
            }

            if (repModel == null)
            {
                repModel = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL, repModels, true, ProjectconfigurationType.WOProject);
            }

            if (repModel != null)
            {
                // The model id is read before the name, the ext call id and the service reference
                // are changed. It is only used if the model becomes the default.
                var repModelIdDefault = repModel.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_REPMODEL);
                if (serviceName != null)
                {
                    new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, repModel, serviceName, projectLanguage, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELNAME, false);
                }

                if (extCallId != null)
                {
                    repModel.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID, extCallId);
                }

                if (serviceId != null)
                {
                    // AddServiceToRepModel throws on an empty id. The null check here avoids that,
                    // but an empty string would still reach it.
                    AddServiceToRepModel(schema, xmlModel, repModel, serviceId, isVisible);
                }

                if (isDefaultRepModel)
                {
                    // The defaults element is required only when isDefaultRepModel is set. It is
                    // looked up, not created, and its absence throws.
                    var defaultsWebgisProjectconfig =
                        xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_DEFAULTS_WEBGIS);
                    if (defaultsWebgisProjectconfig == null)
                    {
                        throw new XmlSchemaException("Can not manipulate the project configuration. The element does not exist: " + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_DEFAULTS_WEBGIS);
                    }

                    defaultsWebgisProjectconfig.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_REPMODEL, repModelIdDefault);
                }
            }
        }

        /// <summary>
        /// Validates both inputs before touching the document, so a failed call leaves no partial
        /// reference behind. Each successful call appends one more reference, even for an id that
        /// is already referenced.
        /// </summary>
        public void AddServiceToRepModel(BralemexSchema schema, IXmlModel xmlModel, IXmlElement repModel, string serviceId, bool isVisible)
        {
            if (string.IsNullOrEmpty(serviceId))
            {
                throw new XmlSchemaException(string.Format("Can not manipulate the project configuration in the method {0} because no service ID was supplied.", this.GetType()));
            }

            if (repModel == null)
            {
                throw new XmlSchemaException(string.Format("Can not manipulate the project configuration in the method {0} because no parent element for mapservice reference was supplied.", this.GetType()));
            }

            var mapServicereference =
                schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, repModel, true, ProjectconfigurationType.WOProject);
            mapServicereference.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId);
            // Visibility is stored as the literal strings true or false.
            mapServicereference.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_VISIBLE, isVisible ? "true" : "false");
        }

        /// <summary>
        /// Nullable or empty Bing settings are skipped, so those attributes are not written by this
        /// method. The content check flag is written only when it has a value.
        /// </summary>
        private void AddBingService(ServiceInformationDto service, IXmlElement createdElement)
        {
            if (service is BingServiceInformation bingService)
            {
                if (bingService.IsDoCheckContent != null)
                {
                    createdElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_DO_CHECK_CONTENT, bingService.IsDoCheckContent == true ? "true" : "false");
                }

                if (!string.IsNullOrEmpty(bingService.BingMapType))
                {
                    createdElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_BING_MAP_TYPE, bingService.BingMapType);
                }

                if (!string.IsNullOrEmpty(bingService.Token))
                {
                    createdElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_TOKEN, bingService.Token);
                }
            }
        }

        /// <summary>
        /// The overview container is created under the map elements path if absent. The new service
        /// element is then added inside it, so repeated calls share one container.
        /// </summary>
        public IXmlElement CreateOverviewMapService(BralemexSchema schema, IXmlModel xmlModel, string elementName)
        {
            var mapServiceCollection = xmlModel.XMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_OVERVIEW);
            if (mapServiceCollection == null)
            {
                mapServiceCollection = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_OVERVIEW, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS, true, ProjectconfigurationType.WOProject);
            }

            return schema.AddElementToParentWithSubElementsAndResources(xmlModel, elementName, mapServiceCollection, true, ProjectconfigurationType.WOProject);
        }

        private void AddGeneralService(BralemexSchema schema, ServiceInformationDto service, IXmlElement createdMapService)
        {
            // The REST URL is copied verbatim when present, even if empty.
            if (service.ServiceUrlRest != null)
            {
                createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, service.ServiceUrlRest);
            }

            // The normalised URL is what IsServiceExisting matches on. When both URLs are missing,
            // the schema's default server value for this element is normalised through the
            // service's own NormaliseUrl instead. When only the REST URL is set, no normalised
            // attribute is written here.
            if (service.ServiceUrlNormalised != null)
            {
                createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, service.ServiceUrlNormalised);
            }
            else if (string.IsNullOrEmpty(service.ServiceUrlRest))
            {
                var defaultValue = schema.GetDefaultAttributeValue(createdMapService, BralemexSchemaConstants.ATTRIBUTE_SERVER);
                if (!string.IsNullOrEmpty(defaultValue))
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, service.NormaliseUrl(defaultValue));
                }
            }

            if (!string.IsNullOrEmpty(service.ServiceUsername))
            {
                createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, service.ServiceUsername);
            }

            // The password is stored only together with a non-empty user name. A password without
            // a user name is dropped.
            if (!string.IsNullOrEmpty(service.ServiceUsername) && !string.IsNullOrEmpty(service.ServicePassword))
            {
                createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, service.ServicePassword);
            }
        }

        /// <summary>
        /// Only the content check flag is specific to hosted ArcGIS Online services, and it is
        /// written only when it has a value.
        /// </summary>
        private void AddArcGisOnlineHostedService(ServiceInformationDto service, IXmlElement createdMapService)
        {
            if (service is ArcGisOnlineHostedServiceInformation agsOnlineService)
            {
                if (agsOnlineService.IsDoCheckContent != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_DO_CHECK_CONTENT, agsOnlineService.IsDoCheckContent == true ? "true" : "false");
                }
            }
        }

        /// <summary>
        /// Each OSM setting is copied only when it is not null. Empty strings are still written.
        /// The nullable flag for ignoring the tiling scheme becomes the text true or false.
        /// </summary>
        private void AddOsmService(ServiceInformationDto service, IXmlElement createdMapService)
        {
            if (service is OsmServiceInformation osmService)
            {
                if (osmService.Checktile != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_CHECKTILE, osmService.Checktile);
                }

                if (osmService.HeaderAccept != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_HEADER_ACCEPT, osmService.HeaderAccept);
                }

                if (osmService.HeaderAcceptEncoding != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_HEADER_ACCEPT_ENCODING, osmService.HeaderAcceptEncoding);
                }

                if (osmService.HeaderAcceptLanguage != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_HEADER_ACCEPT_LANGUAGE, osmService.HeaderAcceptLanguage);
                }

                if (osmService.HeaderUserAgent != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_HEADER_USER_AGENT, osmService.HeaderUserAgent);
                }

                if (osmService.IgnoreTilingSchema != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IGNORE_TILING_SCHEME, osmService.IgnoreTilingSchema == true ? "true" : "false");
                }

                if (osmService.MaxConnections != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_MAX_CONNECTIONS, osmService.MaxConnections);
                }

                if (osmService.Subdomains != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SUBDOMAINS, osmService.Subdomains);
                }

                if (osmService.Timeout != null)
                {
                    createdMapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_TIMEOUT, osmService.Timeout);
                }
            }
        }

        /// <summary>
        /// Adds a map service properties element only where image settings matter: output services,
        /// dynamic services, and main services whose element is not a feature service. Example: a
        /// main feature service that is neither dynamic nor output gets no properties element, only
        /// its name resource.
        /// </summary>
        public void AddDefaultServiceProperties(BralemexSchema schema, IXmlModel xmlModel, IXmlElement service, string name, string projectLanguage, bool isMainService, bool isDynamicService, bool isSynoutputService)
        {
            var serviceElementName = service.Name;

            IXmlElement defaultMapProperties = null;
            if ((isSynoutputService || (isMainService && !string.Equals(serviceElementName, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE))) || isDynamicService)
            {
                defaultMapProperties = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_PROPERTIES, service, true, ProjectconfigurationType.WOProject, false);
                // Every properties element created here starts with the png image format.
                defaultMapProperties.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IMAGEFORMAT, "image/png");
            }

            if (isSynoutputService)
            {
                name = GetSynOutputName(projectLanguage);
            }

            // defaultMapProperties is non-null in both branches, because the creation condition
            // above includes isSynoutputService and isDynamicService. Output services get a
            // timeout of 60 and take precedence over the dynamic timeout of 30.
            if (isSynoutputService)
            {
                defaultMapProperties.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_TIMEOUT, "60");
            }
            else if (isDynamicService)
            {
                defaultMapProperties.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_TIMEOUT, "30");
            }

            // The name may have been replaced above for output services. A null name writes no
            // service name resource.
            if (name != null)
            {
                new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, service, name, projectLanguage, BralemexSchemaConstants.ELEMENT_SEARCH_SERVICENAME, false);
            }
        }

        /// <summary>
        /// Adds a map service reference under the table of contents configuration path. A null
        /// result is reported as a missing reference element under that path.
        /// </summary>
        private void AddMainService(BralemexSchema schema, IXmlModel xmlModel, string refMapService)
        {
            var overviewMapReference = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG, true, ProjectconfigurationType.WOProject);
            if (overviewMapReference == null)
            {
                throw new XmlSchemaException("Can not manipulate the project configuration. The element does not exist: " + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_TOC_CONFIG_MAPSERVICE_REFERENCE);
            }

            overviewMapReference.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, refMapService);
        }

        /// <summary>
        /// Points the map collection at the main service through its map service reference
        /// attribute. Calling it again replaces the earlier main service.
        /// </summary>
        public void SetMainService(IXmlDocument document, string refMapService)
        {
            var mapService = document.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION);
            if (mapService == null)
            {
                throw new XmlSchemaException("Can not manipulate the project configuration. The element does not exist: " + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION);
            }

            mapService.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, refMapService);
        }

        public string GetSynOutputName(string projectLanguage)
        {
            // Expects a non-null language code. It is lowercased first, so DE and de give the same
            // result, and any code not listed falls back to the default text.
            switch (projectLanguage.ToLower())
            {
                case "de":
                    return "Bralemex Output";
                case "en":
                    return "Bralemex Output";
                case "fr":
                    return "Bralemex Output";
                case "es":
                    return "Salidas de Bralemex";
                case "nl":
                    return "Bralemex-uitvoer";
                case "it":
                    return "Output Bralemex";
                case "pt":
                    return "Saídas do Bralemex";
                case "fa":
                    return "خروجی Bralemex";
                case "ar":
                    return "مخرجات Bralemex";
                case "ru":
                    return "Данные Bralemex";
                case "fi":
                    return "Bralemex Output";
                case "fo":
                    return "Úttak úr Bralemex";
                default:
                    return "Bralemex Output";
            }
        }
    }
}
