using log4net;
using System;
using System.Collections.Generic;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;
using Ixvetia.Globalisation.Helper;
using System.Linq;
using Ixvetia.HttpClient.ArcGisServer;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    
    
    public class BralemexSchemaGisServicesService
    {
        // the service types offered beside the ArcGIS ones (matched lower-case against the chosen type)
        public const string SERVICE_TYPE_WFS = "wfs";
        public const string SERVICE_TYPE_JDBC = "jdbc";

        // Caches the services read from the xml project per project id. Cleared in a 5000 ms interval.
        private Dictionary<string, Dictionary<string, ServiceInformationDto>> m_cachedServices =
            new Dictionary<string, Dictionary<string, ServiceInformationDto>>();

        private long m_lastResetTimestampMs;

        private static ILog m_log = new DefaultLoggerAdapter(typeof(BralemexSchemaGisServicesService));        

        /// <summary>
        /// Returns the synXML-8.0.0 (and higher) layer id for a layer in layer mapping.
        /// Decides upon isFeatureService argument and the xml version wether to use ATTRIBUTE_FEATURE_LAYERID_MAPPING or ATTRIBUTE_LAYERID_MAPPING.
        /// </summary>
        /// <param name="element">The element of the map service layer id mapping.</param>
        /// <returns>The layer id or null.</returns>
        public string GetLayerIdFromLayerMapping(IXmlElement element, bool? isFeatureService = null)
        {
            // With no explicit flag, the kind of mapping is taken from the element itself: its
            // element name or its feature attribute.
            if (isFeatureService == null)
            {
                return GetLayerIdFromLayerMapping(element, IsFeatureLayerIdMappingElement(element));
            }

            // The feature layer id attribute is used only for feature services in schemas older
            // than major version 107. From 107 on, feature layers live in the ordinary layer
            // mapping and use the plain layer id attribute.
            return element.GetAttribute(isFeatureService.Value && IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(element)) == false
                ? BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING
                : BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING);
        }

        /// <summary>
        ///     Rename an XML map service layer ID mapping. In particular, this method is intended to rename a new service URL in
        ///     the XML model which is available after adding an
        ///     empty child element on demand and inserting its valid attributes via
        ///     <see cref="BralemexSchema.AddElementToParentWithSubElementsAndResources" />
        ///     .
        /// </summary>
        /// <param name="element">The layer ID mapping element in the XML</param>
        /// <param name="newIdentifier">The new identifier</param>
        /// <param name="serviceId">The service ID</param>
        public void RenameNewXmlLayerMappingsByServiceID(IXmlElement element, string newIdentifier, string serviceId)
        {
            element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, newIdentifier);
            element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId);
        }

        /// <summary>
        ///     Rename an XML map service layer ID mapping. In particular, this method is intended to rename a layer with group
        ///     layer true including annotations.
        /// </summary>
        /// <param name="xmlDocument">Xml document to edit</param>
        /// <param name="layerId">Layer id.</param>        
        /// <param name="newIdentifier">The new identifier</param>      
        public void RenameNewXmlLayerMappingsByRefLayerId(IXmlDocument xmlDocument, string layerId, string newIdentifier)
        {
            IXmlElement mapping = GetLayerIdMappingFromRefLayerId(xmlDocument, layerId);
            if (mapping != null)
            {
                mapping.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, newIdentifier);
            }
        }
        
        /// <summary>
        /// Sets the layer id for a layer in layer mapping.
        /// Decides upon the mapping element and the xml version wether to use ATTRIBUTE_FEATURE_LAYERID_MAPPING or ATTRIBUTE_LAYERID_MAPPING.
        /// </summary>
        /// <param name="element">The element of the map service layer id mapping.</param>
        /// <param name="layerId">The layer id to set.</param>
        public void SetLayerIdForLayerMapping(IXmlElement element, string layerId)
        {
            // This uses the same attribute choice as GetLayerIdFromLayerMapping, so a value set
            // here is the one read back there.
            element.SetAttribute(IsFeatureLayerIdMappingElement(element) && IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(element)) == false
                ? BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING
                : BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING, layerId);
        }

        /// <summary>
        /// Calculates the normalised url if the element needs it and sets it as the new attribute.
        /// </summary>
        /// <param name="element">The xml model element to set the normalised url.</param>
        public void NormaliseUrlIfNecessary(IXmlElement element)
        {
            if (UrlNormaliser.IsUrlNormaliseElement(element.Name))
            {
                element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED, GenerateNormalisedUrl(element));
            }
        }

        /// <summary>
        /// Determines the url using the <see cref="ArcGisServerUrlHelper.NormaliseUrl"/>
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The generated url or an empty string.</returns>
        public string GenerateNormalisedUrl(IXmlElement element)
        {
            if (UrlNormaliser.IsUrlNormaliseElement(element.Name))
            {
                var url = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER);
                var isMapServerOnly = IsElementOGCMapServer(element.Name);
                var isWmtsMapServerOnly = IsElementOGCWmtsMapServer(element.Name);

                return ArcGisServerUrlHelper.NormaliseUrl(url, isMapServerOnly, isWmtsMapServerOnly);
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines if the element with the given element name is an ogc map server element.
        /// </summary>
        /// <param name="elementName">The name of the element</param>
        /// <returns>True, if the element is an ogc map server element, else false</returns>
        public bool IsElementOGCMapServer(string elementName)
        {
            return String.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE);
        }

        /// <summary>
        /// Determines if the element with the given element name is an ogc wmts map server element.
        /// </summary>
        /// <param name="elementName">The name of the element</param>
        /// <returns>True, if the element is an ogc wmts map server element, else false</returns>
        public bool IsElementOGCWmtsMapServer(string elementName)
        {
            return String.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS);
        }

        /// <summary>
        ///     Returns the layer id mapping element with given attribute refLayerId from the given project configuration.
        /// </summary>
        /// <param name="document">The XML model document</param>
        /// <param name="refLayerId">The referenced layer id</param>
        /// <returns>The mapping element or null</returns>
        public IXmlElement GetLayerIdMappingFromRefLayerId(IXmlDocument document, string refLayerId)
        {
            // refLayerId is inserted into the XPath as it is, so it must already be in the form
            // the predicate expects (for example quoted if the ids are not numeric).
            IXmlElement element = document.EvaluateXPathSingleElement(
                XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_LAYERID_LIST_LAYERID_MAPPING +
                XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING + XmlXpathHelper.EQUALS +
                refLayerId + XmlXpathHelper.CLOSE_BRACKET);
            // Before major version 107, feature services keep their mappings in a separate list,
            // so a lookup that fails in the layer mapping list is tried again in the feature layer
            // mapping list. From 107 on there is only one list.
            if (element == null && IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(document)) == false)
            {
                return document.EvaluateXPathSingleElement(
                    XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST_FEATURE_LAYERID_MAPPING +
                    XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING + XmlXpathHelper.EQUALS +
                    refLayerId + XmlXpathHelper.CLOSE_BRACKET);
            }

            return element;
        }

        /// <summary>
        /// Determines whether the mapping with the given reference layer id is a group layer.
        /// </summary>
        /// <param name="document">The XML document to work on</param>
        /// <param name="refLayerId">The reference layer id looked for</param>
        /// <param name="allowAnnotationLayer">Should we allow annotation layers</param>
        /// <returns>True for a group layer, false if not, null if unknown</returns>
        public bool? GetIsGroupLayerFromRefLayerId(IXmlDocument document, string refLayerId, bool allowAnnotationLayer)
        {
            return GetIsGroupLayerFromMapping(GetLayerIdMappingFromRefLayerId(document, refLayerId), allowAnnotationLayer);
        }

        /// <summary>
        /// Determines whether the given mapping element is a group layer.
        /// </summary>
        /// <param name="xmlElement">The XML element to work on</param>
        /// <param name="allowAnnotationLayer">Should we allow annotation layers</param>
        /// <returns>True for a group layer, false if not, null if unknown</returns>
        public static bool? GetIsGroupLayerFromMapping(IXmlElement xmlElement, bool allowAnnotationLayer)
        {
            bool? isGroupLayer = xmlElement?.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_GROUP);
            bool? isAnnotationLayer = xmlElement?.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_ANNOTATION);

            // A definite answer needs the group flag. Unless annotation layers are allowed, it
            // also needs the annotation flag; otherwise the result is null, meaning unknown.
            if (isGroupLayer != null && (allowAnnotationLayer || isAnnotationLayer != null))
            {
                // A group layer that is also an annotation layer counts as a group only when
                // allowAnnotationLayer is true.
                return isGroupLayer == true && (allowAnnotationLayer || isAnnotationLayer == false);
            }

            return null;
        }

        /// <summary>
        /// Gets SynOutputService or MainService from projectSettings>services
        /// </summary>
        /// <param name="xMLDocument">XML MODEL with projectSettings.</param>
        /// <returns>XML Element with acquired data.</returns>
        public IXmlElement GetSynOutputServiceOrMainService(IXmlDocument xMLDocument)
        {
            if (xMLDocument == null)
            {
                return null;
            }
            return xMLDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE);
        }

        /// <summary>
        /// Gets the layer id corresponding to the reference layer id in the given document.
        /// </summary>
        /// <param name="document">The xml model</param>
        /// <param name="refLayerId">The reference layer Id</param>
        /// <returns>layer id corresponding to the reference layer id</returns>
        public string GetLayerIdFromRefLayerId(IXmlDocument document, string refLayerId)
        {
            return GetLayerIdentifierFromXmlElement(GetLayerIdMappingFromRefLayerId(document, refLayerId));
        }


        /// <summary>
        ///     Determines if the element with the given element name is a search field element.
        /// </summary>
        /// <param name="searchField">The search field element</param>
        /// <returns>True, if the node is a search field element, else false </returns>
        public bool IsSearchField(IXmlElement searchField)
        {
            return String.Equals(searchField?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD);
        }


        /// <summary>
        ///     Checks if the given element is a result field element.
        /// </summary>
        /// <param name="searchField">The result field element to check</param>
        /// <returns>True, if the node is a result field element, else false</returns>
        public bool IsSearchResultField(IXmlElement searchField)
        {
            return String.Equals(searchField?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD);
        }

        /// <summary>
        ///     Checks if the element with the given name is the map collection element.
        /// </summary>
        /// <param name="elementName">The name of the element to check</param>
        /// <returns>True, if the element is the map collection, else false</returns>
        public static bool IsMapCollection(string elementName)
        {
            // Null, empty or any other name gives false; only the exact map collection element
            // name gives true.
            if ((String.IsNullOrEmpty(elementName) || !elementName.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_MAPCOLLECTION)) == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     This method take a sting element in argument, check if the node is a result field and return the result.
        /// </summary>
        /// <param name="searchField">The String element</param>
        /// <returns>True, if the node is a result field element, else false</returns>
        public bool IsSearchResultField(string searchField)
        {
            return String.Equals(searchField, BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD);
        }

        /// <summary>
        ///     Returns the layer identifier from the given refLayerId and document
        /// </summary>
        /// <param name="document">The xml model</param>
        /// <param name="refLayerId">The refLayerId</param>
        /// <returns>The identifier</returns>
        public string GetLayerIdentifierFromRefLayerId(IXmlDocument document, string refLayerId)
        {
            IXmlElement element = GetLayerIdMappingFromRefLayerId(document, refLayerId);
            if (element == null)
            {
                return null;
            }

            return GetLayerIdentifierFromXmlElement(element);
        }

        /// <summary>
        ///     Returns the referenced service id from the given refLayerId and document
        /// </summary>
        /// <param name="document">The xml model</param>
        /// <param name="refLayerId">The refLayerId</param>
        /// <returns>The service id</returns>
        public string GetRefServiceIdFromRefLayerId(IXmlDocument document, string refLayerId)
        {
            IXmlElement element = GetLayerIdMappingFromRefLayerId(document, refLayerId);
            if (element == null)
            {
                return null;
            }

            return GetRefServiceIdFromXmlElement(element);
        }

        /// <summary>
        /// Determines whether this layer mapping node is an ordinary layer- or feature-layer mapping element.
        /// </summary>
        /// <param name="element">The xml model</param>
        /// <returns>Returns true if it is a layer- or feature-layer mapping element, otherwise false.</returns>
        public bool IsLayerOrFeatureLayerMapping(IXmlElement element)
        {
            return IsLayerIdMappingElement(element) || IsFeatureLayerIdMappingElement(element);
        }

        /// <summary>
        ///     Determines if the xml node should be layer id mapping xml element.
        /// </summary>
        /// <param name="element">The node that should be a xml layer id mapping element</param>
        /// <returns>True, if the node is a layer mapping node element, else false</returns>
        public bool IsLayerIdMappingElement(IXmlElement element)
        {
            // A missing feature attribute is read as false. An element with the plain layer
            // mapping name that is flagged as feature is therefore not a layer mapping but a
            // feature layer mapping.
            return string.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING) && element.GetBoolAttribute(
                new FunctionAttributeProvider(name => BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE), BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE) != true;
        }

        /// <summary>
        ///     Determines if the xml node should be feature layer id mapping xml element.
        /// </summary>
        /// <param name="element">The node that should be a xml feature layer id mapping element</param>
        /// <returns>True, if the node is a feature layer mapping node element, else false</returns>
        public bool IsFeatureLayerIdMappingElement(IXmlElement element)
        {
            // Any element with the feature attribute set to true counts as a feature layer
            // mapping, whatever its name. This is how version 107 and later mark feature layers
            // inside the ordinary mapping list.
            return string.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING)
                   || element.GetBoolAttribute(
                       new FunctionAttributeProvider(name => BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE), BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE) == true;
        }

        /// <summary>
        ///     Gets the friendly name of the given mapping according to given element.
        /// </summary>
        /// <param name="mapping">The mapping element</param>
        /// <returns>The friendly name, empty string if no friendly name</returns>
        public string GetFriendlyNameFromLayerMapping(IXmlElement mapping)
        {
            if (mapping == null)
            {
                return string.Empty;
            }

            string identifier = mapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER);

            return GetFriendlyNameFromLayerIdentifier(identifier);
        }

        /// <summary>
        ///     Gets the friendly name of the given mapping according to given element.
        /// </summary>
        /// <param name="layerIdentifier">The map service layer identifier</param>
        /// <returns>The friendly name, empty string if no friendly name</returns>
        public string GetFriendlyNameFromLayerIdentifier(string layerIdentifier)
        {
            // Identifiers are paths. Empty segments are dropped, so leading, trailing or doubled
            // separators do not produce empty names.
            string[] path = layerIdentifier.Split(new[] { BralemexSchemaConstants.PATH_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

            var pathTail = path.LastOrDefault();

            // When the last segment starts with the feature layer postfix (without its first two
            // characters), the segment before it is the friendly name. Example: for an identifier
            // whose segments are "Roads" followed by that postfix, the result is "Roads".
            if (pathTail.StartsWith(Ixvetia.Shared.Configuration.FeatureLayerPostFix.Substring(2)))
            {
                return path.Take(path.Length - 1).LastOrDefault();
            }

            return pathTail;
        }

        /// <summary>
        ///     Adds the layerId mapping for the given service with given data. Appends a new element as last element of the layer
        ///     mapping. If the layer mapping does not exist, it adds a new layer mapping above the layer and map elements.
        /// </summary>
        /// <param name="projectLanguage">The language of the project</param>
        /// <param name="schema">The schema of the project</param>
        /// <param name="xmlModel">The xml model for which the layerId mapping should be appended</param>
        /// <param name="serviceId">The id of the service the mapping references</param>
        /// <param name="layerIdentifier">The identifier for the layer mapping</param>
        /// <param name="isTable">True, when the newly created arcgis layer is a table instead of a layer</param>
        /// <param name="isGroupLayer">The new group layer</param>
        /// <param name="isAnnotationLayer">The new annotation layer</param>
        /// <param name="mappedElement">The new layer id mapping element</param>
        /// <param name="services">The services if already loaded (null = load services in this method)</param>
        /// <param name="oldId">The old id, to check if there is an equal mapping (useful for WebServiceBrowser)</param>
        public bool AddXmlLayerMapping(string projectLanguage, BralemexSchema schema, IXmlModel xmlModel, string serviceId, string layerIdentifier, bool isTable,
            bool? isGroupLayer, bool? isAnnotationLayer, out IXmlElement mappedElement, Dictionary<string, ServiceInformationDto> services = null, string oldId = null)
        {
            mappedElement = null;

            // Without a service id no mapping can reference a service, so nothing is added and
            // mappedElement stays null.
            if (serviceId == null)
            {
                return false;
            }

            // Services passed in by the caller are used as they are. Otherwise they are read from
            // the document, limited to map element services.
            var serviceInformation = services == null 
                ? GetServiceByServiceId(projectLanguage, schema.XsdModel, xmlModel?.XMLDocument, serviceId)
                : GetServiceByServiceId(services, serviceId);

            if (serviceInformation is ArcGisServiceInformation arcGisService)
            {
                // layer mappings only exist for services inside the map collection
                if (string.Equals(arcGisService.ServiceElement.Parent?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_MAPCOLLECTION)) {
                    // From major version 107 on, feature services are mapped in the ordinary layer
                    // list, flagged by the feature attribute. Before that they get their own list
                    // and element names.
                    var useFeatureLayersInLayerMapping = new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(xmlModel?.XMLDocument);
                    bool isFeatureService = arcGisService.IsFeatureService && useFeatureLayersInLayerMapping == false;
                    var layerIdListElementName = isFeatureService ? BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_LIST : BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_LIST;
                    var layerIdMappingElementName = isFeatureService ? BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING;

                    // The layer id list is searched anywhere in the document, and created under the
                    // internal element when it is missing. The internal element must exist; the code
                    // does not check for null here.
                    IXmlElement xmlLayerIdList = xmlModel.XMLDocument.EvaluateXPathSingleElement(
                        XmlXpathHelper.DOUBLE_SLASH + layerIdListElementName, null);

                    // if the layer id list does not exist, then insert it
                    if (xmlLayerIdList == null)
                    {
                        IXmlElement xmlInternalElement = xmlModel.XMLDocument.EvaluateXPathSingleElement(
                            BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL, null);

                        xmlLayerIdList = xmlInternalElement.AddChildElement(layerIdListElementName);
                    }

                    // avoid duplicated values in mapping (layer and service); the identifier is
                    // compared in the case it is stored in
                    layerIdentifier = IsUseLowercaseLayerIds(xmlModel.XMLDocument) ? layerIdentifier?.ToLower() : layerIdentifier;
                    if (HasMappingListMapping(xmlLayerIdList, layerIdentifier, serviceId, isTable, arcGisService.IsFeatureService))
                    {
                        // This lookup compares only identifier and service, so it can return a
                        // mapping that differs from the duplicate check in its table or feature
                        // flag.
                        mappedElement = xmlLayerIdList.Children.FirstOrDefault(m => string.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER), layerIdentifier) && string.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), serviceId));
                        return false;
                    }
                    else
                    {
                        // The new mapping goes in at position 0. A new id is generated only when
                        // no oldId is given; otherwise the old id is written just below, so an
                        // existing reference to it stays valid.
                        mappedElement = schema.AddElementToParentWithSubElementsAndResources(xmlModel, layerIdMappingElementName, xmlLayerIdList, 0, string.IsNullOrEmpty(oldId), ProjectconfigurationType.WOProject, false);
                        if (!String.IsNullOrEmpty(oldId))
                        {
                            mappedElement.SetAttribute((isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING), oldId);
                        }
                        mappedElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId);
                        SetIsFeature(mappedElement, arcGisService.IsFeatureService);
                        // With lowercase layer ids enabled for this schema version, the identifier
                        // is stored in lower case. Later lookups by identifier must use the same
                        // case.
                        mappedElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, IsUseLowercaseLayerIds(xmlModel.XMLDocument) ? layerIdentifier?.ToLower() : layerIdentifier);
                        // The table, group and annotation flags are written only for schema
                        // versions that know those attributes (see SetIsTable, SetIsGroup and
                        // SetIsAnnotation).
                        SetIsTable(BralemexSchema.GetVersionNumber(xmlModel.XsdModel), mappedElement, isTable);
                        SetIsGroup(BralemexSchema.GetVersionNumber(xmlModel.XsdModel), mappedElement, isGroupLayer);
                        SetIsAnnotation(BralemexSchema.GetVersionNumber(xmlModel.XsdModel), mappedElement, isAnnotationLayer);
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        ///     This method tests if the provided Layeridentifier, serviceId and table set are set for a mapping in the provided
        ///     mappingList
        /// </summary>
        /// <param name="mappingList">This is the list where the mapping should be found in</param>
        /// <param name="layerIdentifier">The Layeridentifier which is searched for</param>
        /// <param name="serviceId">The serviceId which is searched for</param>
        /// <param name="isTable">TRUE if the mapping should be a table - otherweise false</param>
        /// <param name="isFeatureService">TRUE if the mapping should be a feature - otherwise false</param>
        /// <returns>Returns TRUE if the mapping exits - otherweise false</returns>
        public bool HasMappingListMapping(IXmlElement mappingList, string layerIdentifier, string serviceId, bool isTable, bool isFeatureService = false)
        {
            // A missing table or feature attribute counts as false, so old mappings without these
            // attributes match a request for a non-table map service layer.
            return mappingList.Children.Any(
                m =>
                    String.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER), layerIdentifier) &&
                    String.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), serviceId) &&
                    Equals(m.GetBoolAttribute(new FunctionAttributeProvider(name => BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE), BralemexSchemaConstants.ATTRIBUTE_IS_TABLE),
                        isTable) == true &&
                    Equals(m.GetBoolAttribute(new FunctionAttributeProvider(name => BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE), BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE),
                        isFeatureService) == true
                );
        }

        /// <summary>
        ///     Gets the service id for the given map service layer id mapping.
        /// </summary>
        /// <param name="element">The map layer id mapping</param>
        /// <returns>The service id and url</returns>
        public Tuple<string, string> GetParentLayerOrArcGisOrJdbcTableOrId(IXmlElement element)
        {
            // The nearest ancestor that references a layer mapping wins, then one that references
            // a feature layer mapping, then a database connection. Without any of these the result
            // is null.
            IXmlElement parent = element.GetParentWithAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);
            if (parent == null)
            {
                parent = element.GetParentWithAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING);
            }
            if (parent == null)
            {
                parent = element.GetParentWithAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT);
            }
            if (parent == null)
            {
                return null;
            }

            // A database table gives its technical name and its connection id. Layer references
            // give only the mapping id, with null as the second item.
            if (parent.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT) && parent.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME))
            {
                return new Tuple<string, string>(parent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME), parent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT));
            }
            if (!parent.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING))
            {
                return new Tuple<string, string>(parent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING), null);
            }
            return new Tuple<string, string>(parent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING), null);
        }

        /// <summary>
        ///     This method get an input of type XMLelement and test if the element is table.
        /// </summary>
        /// <param name="l">Layer element, which should be a table or a layer</param>
        /// <returns>True, if the layer element is a table, false else</returns>
        public bool IsTableMapping(IXmlElement l)
        {
            return string.Equals(l.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE), BralemexSchemaConstants.ATTRIBUTE_VALUE_TRUE);
        }

        /// <summary>
        /// This method get an input of type XMLelement and test if the element is a feature service.
        /// </summary>
        /// <param name="l">Layer Element, which should be feature service true that the the is set attribute is set to 'true'</param>
        /// <returns>Tue if the layer element is a feature service mapping - false otherwise</returns>
        public bool IsFeatureMapping(IXmlElement l)
        {
            return string.Equals(l.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE), BralemexSchemaConstants.ATTRIBUTE_VALUE_TRUE);
        }

        /// <summary>
        ///     This method takes as argument an XMLelement type and returns for it's ATTRIBUTE_LAYER_IDENTIFIER.
        /// </summary>
        /// <param name="e">The Element in which the setting should be searched</param>
        /// <returns>The layer identifier or string.Empty</returns>
        public string GetLayerIdentifierFromXmlElement(IXmlElement e)
        {
            if (e == null)
            {
                return null;
            }
            if (e.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME))
            {
                // A technical name takes priority over the layer identifier. Both are trimmed, and
                // a missing value gives an empty string; only a null element gives null.
                return e?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME)?.Trim() ?? string.Empty;
            }
            return e?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)?.Trim() ?? string.Empty;
        }

        /// <summary>
        ///     This method takes as argument an XMLelement type and returns for it's ATTRIBUTE_REF_MAPSERVICE.
        /// </summary>
        /// <param name="e">The Element in which the setting should be searched</param>
        /// <returns>The id of the map service that the element references</returns>
        public string GetRefServiceIdFromXmlElement(IXmlElement e)
        {
            // The service id is trimmed. The element must carry the map service attribute, because
            // it is trimmed without a null check.
            return e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE).Trim();
        }

        /// <summary>
        /// This method takes an application configuration ProjectConfiguration as an argument and returns all JDBC tables elements and their information as a list.
        /// </summary>
        /// <param name="profile">The profile</param>
        /// <param name="projectConfiguration">The application configuration with the xml to read from</param>
        /// <param name="onlyTablesWithQueryResult">true if only tables with a query result should return the list</param>
        /// <returns>List of all tables</returns>
        public List<IXmlElement> GetAllJdbcTables(ConfigurationProfile profile, IProjectConfiguration projectConfiguration, bool onlyTablesWithQueryResult)
        {
            if (projectConfiguration?.XmlModel?.XMLDocument == null)
            {
                return new List<IXmlElement>();
            }

            var result = new List<IXmlElement>();
            var elements = projectConfiguration.XmlModel.XMLDocument.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_TABLES_TABLE);
            foreach (var tableElement in elements)
            {
                // Without onlyTablesWithQueryResult every table is returned; with it, only tables
                // that have a query result child.
                if (tableElement.EvaluateXPathSingleElement(XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT) != null ||
                    !onlyTablesWithQueryResult)
                {
                    result.Add(tableElement);
                }
            }
            return result;
        }

        /// <summary>
        ///     This method takes an IXMLdocument as an argument and returns all search fields elements and their information as a
        ///     list.
        /// </summary>
        /// <param name="document">The xml document with the xml to read from</param>
        /// <returns>List of all search fields</returns>
        public List<IXmlElement> GetSearchFields(IXmlDocument document)
        {
            return document.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERY +
                                          XmlXpathHelper.SLASH +
                                          BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELDS + XmlXpathHelper.SLASH +
                                          BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD);
        }

        /// <summary>
        ///     This method takes an IXMLdocument as an argument and returns all result fields elements and their information as a
        ///     list.
        /// </summary>
        /// <param name="document">The xml document element</param>
        /// <returns>List of all result fields</returns>
        public List<IXmlElement> GetResultField(IXmlDocument document)
        {
            return document.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERY +
                                          XmlXpathHelper.SLASH +
                                          BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULTS + XmlXpathHelper.SLASH +
                                          BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT + XmlXpathHelper.SLASH +
                                          BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELDS + XmlXpathHelper.SLASH +
                                          BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD);
        }


        /// <summary>
        ///     This method takes as input an IXMLDocument object and returns all layer ID mapping IDs as a List.
        /// </summary>
        /// <param name="document">The xml document to read from</param>
        /// <param name="isMapService">Defines are isMapService used as filter</param>
        /// <param name="isTable">Defines are isTable used as filter</param>
        /// <returns>List of the mapping ids with their mapping elements</returns>
        public List<Tuple<string, IXmlElement>> GetAllLayerIdMappingIds(IXmlDocument document, bool? isMapService = true, bool? isTable = false)
        {
            // Distinct compares tuples by value, so a mapping element that appears twice with the
            // same id is returned once.
            return GetAllLayerIdMappings(document, isMapService, isTable).Select(GetElementIdentificationIdTuple).Distinct().ToList();
        }

        /// <summary>
        /// Gets the services identifier
        /// </summary>
        /// <param name="mappingElement">The mapping elements</param>
        /// <returns>The identifier</returns>
        public string GetMappingIdFromMappingElement(IXmlElement mappingElement)
        {
            // Same attribute choice as GetLayerIdFromLayerMapping: the feature layer id only for
            // feature mappings before version 107.
            if (IsFeatureLayerIdMappingElement(mappingElement) && IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(mappingElement)) == false)
            {
                return mappingElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING);
            }

            return mappingElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING);
        }

        /// <summary>
        ///     This method takes as input an IXMLDocument object and returns all layer ID mappings as a List.
        /// </summary>
        /// <param name="document">The xml document to read from</param>
        /// <param name="isMapService">Defines are isMapService used as filter</param>
        /// <param name="isTable">Defines are isTable used as filter</param>
        /// <returns>List of mapping elements</returns>
        public List<IXmlElement> GetAllLayerIdMappings(IXmlDocument document, bool? isMapService = true, bool? isTable = false)
        {
            bool useFeatureLayersInLayerMapping = new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(document));

            List<IXmlElement> idMappings = new List<IXmlElement>();
            // A null isMapService reads both lists before version 107. From 107 on there is only
            // the layer list, and isMapService is applied through the feature attribute below.
            if (isMapService != false || useFeatureLayersInLayerMapping == true)
            {
                idMappings.AddRange(document.EvaluateXPath(BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_LAYERID_LIST_LAYERID_MAPPING));
            }

            if (isMapService != true && useFeatureLayersInLayerMapping == false)
            {
                idMappings.AddRange(
                    document.EvaluateXPath(BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST_FEATURE_LAYERID_MAPPING));
            }

            // A null isTable keeps both tables and layers. A missing table attribute counts as
            // false.
            return idMappings.Where(
                m =>
                    isTable == null ||
                    m.GetBoolAttribute(new FunctionAttributeProvider(name => BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE), BralemexSchemaConstants.ATTRIBUTE_IS_TABLE) == isTable
                ).Where(
                m =>
                    isMapService == null || useFeatureLayersInLayerMapping == false ||
                    m.GetBoolAttribute(new FunctionAttributeProvider(name => BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE), BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE) == !isMapService
                ).ToList();
        }


        /// <summary>
        ///     This method returns all layers that are in the mapping.
        /// </summary>
        /// <param name="profile">The profile</param>
        /// <param name="projectConfiguration">The application configuration with the xml to read from</param>
        /// <param name="onlyLayersWithQueryResult">Only layers with result, which are associated with a query</param>
        /// <param name="isEsriFeatureServiceNoMapService">If true only Arc Gis feature services, if false only only
        ///     map services, if null
        ///     both types</param>
        /// <returns>
        ///     List of the URL's and the layers included in a mapping
        /// </returns>
        public List<Tuple<string, IXmlElement, IXmlElement>> GetAllLayersInMapping(ConfigurationProfile profile, IProjectConfiguration projectConfiguration, bool onlyLayersWithQueryResult,
            bool? isEsriFeatureServiceNoMapService = false)
        {
            if (projectConfiguration?.XmlModel?.XMLDocument == null || projectConfiguration?.XsdModel == null ||
                profile?.ProjectLanguage == null)
            {
                return new List<Tuple<string, IXmlElement, IXmlElement>>();
            }

            var listResult = new List<Tuple<string, IXmlElement, IXmlElement>>();
            // All map element ArcGIS services are read once. For each service, its mappings are
            // matched against the layer list by the referenced layer id.
            Dictionary<string, ServiceInformationDto> services = this.GetServices(profile.ProjectLanguage, projectConfiguration.XsdModel, projectConfiguration.XmlModel.XMLDocument);

            IXmlElement layerListElement = projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST);
            if (layerListElement == null)
                return listResult;

            foreach (KeyValuePair<string, ServiceInformationDto> service in services)
            {
                //Access Layer ID mapping element in the project configuration
                new BralemexSchemaGisServicesService().GetXmlLayerMappingsByServiceID(projectConfiguration?.XmlModel?.XMLDocument, service.Key,
                    isEsriFeatureServiceNoMapService).ForEach(e =>
                {

                    // The flag passed here picks the id attribute for the mapping. With a null
                    // flag, the element itself decides.
                    string layerId = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(e, isEsriFeatureServiceNoMapService);

                    string xpath = XmlXpathHelper.DOT +
                                   XmlXpathHelper.SLASH +
                                   BralemexSchemaConstants.ELEMENT_SEARCH_LAYER +
                                   XmlXpathHelper.OPEN_BRACE +
                                   BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING + XmlXpathHelper.EQUALS + layerId +
                                   XmlXpathHelper.CLOSE_BRACE;

                    IXmlElement element = layerListElement.EvaluateXPathSingleElement(xpath);

                    if (element != null)
                    {
                        // With onlyLayersWithQueryResult false every matched layer is returned;
                        // otherwise only layers that have a query result.
                        if (element.EvaluateXPathSingleElement(XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT) != null ||
                            !onlyLayersWithQueryResult)
                        {
                            listResult.Add(new Tuple<string, IXmlElement, IXmlElement>(service.Value.ServiceUrlRest, e, element));
                        }
                    }
                });
            }

            return listResult;
        }

        /// <summary>
        ///     This method returns all tables that are in the layer ID mapping.
        /// </summary>
        /// <param name="profile">The profile</param>
        /// <param name="projectConfiguration">The application configuration with the xml to read from</param>
        /// <param name="onlyLayersWithQueryResult">Only layers with result, which are associated with a query</param>
        /// <param name="isEsriFeatureServiceNoMapService">If true only Arc Gis feature services, if false only
        ///     map services, if null
        ///     both types</param>
        /// <returns>
        ///     List of the URL's and the layers included in a mapping
        /// </returns>
        public List<Tuple<string, IXmlElement, IXmlElement>> GetAllTablesInMapping(ConfigurationProfile profile, IProjectConfiguration projectConfiguration,
            bool onlyLayersWithQueryResult, bool? isEsriFeatureServiceNoMapService)
        {
            if (profile?.ProjectLanguage == null || projectConfiguration?.XsdModel == null || projectConfiguration?.XmlModel?.XMLDocument == null)
            {
                return new List<Tuple<string, IXmlElement, IXmlElement>>();
            }

            var listResult = new List<Tuple<string, IXmlElement, IXmlElement>>();
            Dictionary<string, ServiceInformationDto> services = this.GetServices(profile.ProjectLanguage, projectConfiguration.XsdModel, projectConfiguration.XmlModel.XMLDocument);

            IXmlElement tableListElement = projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_TABLES);
            if (tableListElement == null)
                return listResult;

            foreach (KeyValuePair<string, ServiceInformationDto> service in services)
            {
                //Access Layer ID mapping element in the project configuration
                new BralemexSchemaGisServicesService().GetXmlLayerMappingsByServiceID(projectConfiguration?.XmlModel?.XMLDocument, service.Key,
                    isEsriFeatureServiceNoMapService).ForEach(e =>
                {
                    string layerId = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(e, isEsriFeatureServiceNoMapService);
                    // A mapping can be referenced by a feature service table and by a map service
                    // table. Both are looked up, so one mapping can add up to two entries.
                    string xpath = XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE + XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING + XmlXpathHelper.EQUALS + layerId +
                                   XmlXpathHelper.CLOSE_BRACKET;
                    IXmlElement element = tableListElement.EvaluateXPathSingleElement(xpath);

                    if (element != null)
                    {
                        if (element.EvaluateXPathSingleElement(XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT) != null ||
                            !onlyLayersWithQueryResult)
                        {
                            listResult.Add(new Tuple<string, IXmlElement, IXmlElement>(service.Value.ServiceUrlRest, e, element));
                        }
                    }

                    xpath = XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE + XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING + XmlXpathHelper.EQUALS + layerId +
                            XmlXpathHelper.CLOSE_BRACKET;
                    element = tableListElement.EvaluateXPathSingleElement(xpath);

                    if (element != null)
                    {
                        if (element.EvaluateXPathSingleElement(XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT) != null ||
                            !onlyLayersWithQueryResult)
                        {
                            listResult.Add(new Tuple<string, IXmlElement, IXmlElement>(service.Value.ServiceUrlRest, e, element));
                        }
                    }
                });
            }

            return listResult;
        }

        /// <summary>
        ///     Determines whether the service with the given id is an ArcGIS feature service.
        /// </summary>
        /// <param name="projectLanguage">The language of the project</param>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="projectConfiguration">The project configuration from which the xml is read</param>
        /// <param name="serviceId">The id of the service to check</param>
        /// <returns>True if it is a feature service, false otherwise</returns>
        public bool IsServiceFeatureService(string projectLanguage, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, string serviceId)
        {
            if (serviceId == null || projectConfiguration == null)
            {
                return false;
            }

            // This only checks whether a feature service element with this id exists.
            // projectLanguage and xsdModel are not used.
            return projectConfiguration.EvaluateXPathSingleElement(BralemexSchemaConstants.SEARCH_AGS_FEATURE_SERVICE +
                XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE + XmlXpathHelper.EQUALS + serviceId + XmlXpathHelper.CLOSE_BRACKET) != null;
        }

        public ServiceInformationDto GetServiceByServiceId(string projectLanguage, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, string serviceId)
        {
            // Each call reads all services of the document again. For repeated lookups, use the
            // overload that takes an already loaded dictionary.
            return GetServiceByServiceId(GetServices(projectLanguage, xsdModel, projectConfiguration, false, false), serviceId);
        }

        public ServiceInformationDto GetServiceByServiceId(Dictionary<string, ServiceInformationDto> services, string serviceId)
        {
            // Keys are compared with case-sensitive string equality; an unknown id gives null.
            return services.Where(m => m.Key.Equals(serviceId)).Select(m => m.Value).FirstOrDefault();
        }

        /// <summary>
        /// This method returns the id of the map service referenced in the mapcollection element.
        /// </summary>
        /// <param name="projectConfiguration">The xml document of the project</param>
        /// <returns>The id of the main map service for this project. Returns null, if no one found.</returns>
        public string GetMainMapServiceId(IXmlDocument projectConfiguration)
        {
            var xmlMap = projectConfiguration.EvaluateXPathSingleElement(String.Format(
                XmlXpathHelper.DOUBLE_SLASH + "{0}",
                BralemexSchemaConstants.ELEMENT_SEARCH_MAPCOLLECTION));
            if (xmlMap == null)
            {
                return null;
            }

            var mapServiceId = xmlMap.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
            // An empty reference is reported as null, just like a missing map collection.
            if (!String.IsNullOrEmpty(mapServiceId))
            {
                return mapServiceId;
            }

            return null;
        }

        /// <summary>
        ///     This method reads the ArcGIS MapServer or DynamicService identified in the element "MainService" / "MapCollection".
        /// </summary>
        /// <param name="projectLanguage">The language of the project</param>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="projectConfiguration">The project configuration from which the xml is read</param>
        /// <returns>The result as string, null in case of failure</returns>
        public ServiceInformationDto GetMainMapService(string projectLanguage, IXsdModelBase xsdModel, IXmlDocument projectConfiguration)
        {
            string msId = GetMainMapServiceId(projectConfiguration);
            if (string.IsNullOrEmpty(msId))
            {
                return null;
            }

            return GetServiceByServiceId(projectLanguage, xsdModel, projectConfiguration, msId);
        }

        public List<ServiceInformationDto> GetServiceInformationByHttpKey(ConfigurationProfile configuration, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, IProjectConfiguration applicationConfiguration, string httpKey, Func<ServiceInformationDto, string> serviceInformationToHttpKeyMapper)
        {
            Dictionary<string, ServiceInformationDto> servicesResult = GetServices(configuration.ProjectLanguage, xsdModel, projectConfiguration, false, false, applicationConfiguration);

            // The mapper turns each service into its HTTP key. Services are matched by exact,
            // case-sensitive comparison; an empty key gives an empty list.
            if (!string.IsNullOrEmpty(httpKey) && servicesResult.Any(m => string.Equals(serviceInformationToHttpKeyMapper(m.Value), httpKey)))
            {
                var serviceInformations =
                    servicesResult.Where(m => string.Equals(serviceInformationToHttpKeyMapper(m.Value), httpKey)).Select(m => m.Value);
                return serviceInformations.ToList();
            }

            return new List<ServiceInformationDto>();
        }

        public List<ServiceInformationDto> GetServiceInformationByHttpKeyCached(ConfigurationProfile configuration, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, IProjectConfiguration applicationConfiguration, string httpKey, Func<ServiceInformationDto, string> serviceInformationToHttpKeyMapper, Dictionary<string, ServiceInformationDto> cache)
        {
            Dictionary<string, ServiceInformationDto> servicesResult = GetServicesCached(configuration.ProjectLanguage, xsdModel, projectConfiguration, cache, false, false, applicationConfiguration);

            if (!string.IsNullOrEmpty(httpKey) && servicesResult.Any(m => string.Equals(serviceInformationToHttpKeyMapper(m.Value), httpKey)))
            {
                var serviceInformations =
                    servicesResult.Where(m => string.Equals(serviceInformationToHttpKeyMapper(m.Value), httpKey)).Select(m => m.Value);
                return serviceInformations.ToList();
            }

            return new List<ServiceInformationDto>();
        }

        public List<ServiceInformationDto> GetServiceInformationByServiceName(ConfigurationProfile configuration, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, string serviceNameRest, bool? isFeatureServiceNotMapService)
        {
            // Only the search name is lowercased, so the comparison below matches only services
            // whose REST name is stored in lower case.
            serviceNameRest = serviceNameRest?.ToLower();

            Dictionary<string, ServiceInformationDto> servicesResult = GetServices(configuration.ProjectLanguage, xsdModel, projectConfiguration, true, false);

            if (!string.IsNullOrEmpty(serviceNameRest) && servicesResult.Any(m => string.Equals(m.Value.ServiceNameRest, serviceNameRest)))
            {
                var serviceInformations =
                    servicesResult.Where(m => (isFeatureServiceNotMapService == null || m.Value is WfsServiceInformation ||
                                               (m.Value is ArcGisServiceInformation arcGisService && arcGisService.IsFeatureService == isFeatureServiceNotMapService)) &&
                                              m.Value.ServiceNameRest.Equals(serviceNameRest)).Select(m => m.Value);
                return serviceInformations.ToList();
            }

            return new List<ServiceInformationDto>();
        }

        public List<ServiceInformationDto> GetServiceInformationByServiceNameCached(ConfigurationProfile configuration, IXsdModelBase xsdModel, IXmlDocument projectConfiguration, string serviceNameRest, bool? isFeatureServiceNotMapService, Dictionary<string, ServiceInformationDto> cache)
        {
            serviceNameRest = serviceNameRest?.ToLower();

            Dictionary<string, ServiceInformationDto> servicesResult = GetServicesCached(configuration.ProjectLanguage, xsdModel, projectConfiguration, cache, true, false);
            
            if (!string.IsNullOrEmpty(serviceNameRest) && servicesResult.Any(m => string.Equals(m.Value.ServiceNameRest, serviceNameRest)))
            {               
                var serviceInformations =
                    servicesResult.Where(m => (isFeatureServiceNotMapService == null || m.Value is WfsServiceInformation ||
                                               (m.Value is ArcGisServiceInformation arcGisService && arcGisService.IsFeatureService == isFeatureServiceNotMapService)) &&
                                              m.Value.ServiceNameRest.Equals(serviceNameRest)).Select(m => m.Value);
                return serviceInformations.ToList();
            }

            return new List<ServiceInformationDto>();
        }

        /// <summary>
        /// Returns the external call ids of all spatial bookmarks in the project.
        /// </summary>
        /// <param name="configuration">The profile</param>
        /// <param name="projectConfiguration">The project configuration to read from</param>
        /// <returns>List of external call ids</returns>
        public List<string> GetSpatialBookmarkExtCallIdFromXml(ConfigurationProfile configuration, IProjectConfiguration projectConfiguration)
        {
            List<string> listId = new List<string>();

            string xPath = XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS_GEO_BOOKMARK;

            var elements = projectConfiguration.XmlModel.XMLDocument.DocumentElement.EvaluateXPath(xPath);
            foreach (var element in elements)
            {
                // Bookmarks without an external call id are skipped, so the list can hold fewer
                // entries than there are bookmarks.
                if (element.GetAttribute(FullQualifiedStringNames.EXTCALLID) != null)
                {
                    listId.Add(element.GetAttribute(FullQualifiedStringNames.EXTCALLID));
                }
            }

            return listId;
        }

        /// <summary>
        /// Applies new attribute values and resource names to the grouped layers and layer groups of the given element.
        /// </summary>
        /// <param name="projectConfiguration">The application configuration of the project</param>
        /// <param name="resources">Keys are "refLayerId~attribute" or "refLayerId~attribute~language", values are the new values</param>
        /// <param name="xmlElement">The element with the layer group list</param>
        /// <param name="addWithoutMapservice">True to look at the layer grouping below the element, false to look at the element itself</param>
        internal void SetLayerGroupAttributes(ProjectConfiguration projectConfiguration, Dictionary<string, string> resources,
            IXmlElement xmlElement, bool addWithoutMapservice = true)
        {
            // With addWithoutMapservice the layer grouping children are looked at; otherwise the
            // element itself is.
            List<IXmlElement> layers = xmlElement.EvaluateXPath(addWithoutMapservice ? "./" + BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING + "/*" : XmlXpathHelper.DOT);
            for (int i = 0; i < layers.Count; i++)
            {
                IXmlElement toCheck = layers[i];
                string toCheckName = toCheck.Name;
                if (string.Equals(toCheckName, BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER) || string.Equals(toCheckName, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP))
                {
                    string refLayerId = toCheck.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);
                    // Resource keys have the form "refLayerId~attribute" or
                    // "refLayerId~attribute~language". Example: "12~visible" sets the attribute
                    // visible on the layer with ref id 12, and "12~name~de" renames its resource
                    // for the language de.
                    resources.Where(m => m.Key.Split('~')[0].Equals(refLayerId)).ToList().ForEach(m =>
                    {
                        // A key with three parts renames the layer name resource in that language;
                        // its attribute part is not used. A key with two parts sets the attribute
                        // directly.
                        bool isResourceRename = m.Key.Split('~').Length == 3;
                        string attributeKey = m.Key.Split('~')[1];
                        string attributeValue = m.Value;

                        if (isResourceRename == true)
                        {
                            string language = m.Key.Split('~')[2];
                            new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, toCheck, attributeValue, language, BralemexSchemaConstants.ATTRIBUTE_LAYER_NAME, false);
                        }
                        else
                        {
                            toCheck.SetAttribute(attributeKey, attributeValue);
                        }
                    }
                    );

                    if (string.Equals(toCheckName, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP))
                    {
                        toCheck.Children.ForEach(child => SetLayerGroupAttributes(projectConfiguration, resources, child, false));
                    }
                }
            }
        }

        /// <summary>
        /// This method takes an IXMLdocument as an argument and returns all Xml Layer Mappings elements and their information as a list.
        /// </summary>
        /// <param name="projectConfiguration">The xml project configuration to read from</param>
        /// <param name="serviceId">The service id to get the layers for</param>
        /// <param name="isEsriFeatureServiceNoMapService">Defines is only an esri feature service, no map service? Use null to get both.</param>
        /// <returns>List of all layers</returns>
        public List<IXmlElement> GetXmlLayerMappingsByServiceID(IXmlDocument projectConfiguration, string serviceId, bool? isEsriFeatureServiceNoMapService)
        {
            if (projectConfiguration == null)
            {
                return new List<IXmlElement>();
            }

            // From version 107 on, feature and map layers share the layer mapping element and are
            // told apart by the feature attribute.
            if (new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfiguration))
            {
                return projectConfiguration.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING +
                                                          XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE + XmlXpathHelper.EQUALS + serviceId + XmlXpathHelper.CLOSE_BRACKET)
                    .Where(e => isEsriFeatureServiceNoMapService == null || e.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE) == isEsriFeatureServiceNoMapService ||
                                (e.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE) == null && isEsriFeatureServiceNoMapService != true)).ToList();
            }

            var fsXPath = string.Format(XmlXpathHelper.DOUBLE_SLASH + "{0}[@{1}=\"{2}\"]", BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING, BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId);
            var msXPath = string.Format(XmlXpathHelper.DOUBLE_SLASH + "{0}[@{1}=\"{2}\"]", BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING, BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId);

            if (isEsriFeatureServiceNoMapService == null)
            {
                // With a null flag both kinds are returned, feature layer mappings first.
                return projectConfiguration.EvaluateXPath(fsXPath).Concat(projectConfiguration.EvaluateXPath(msXPath)).ToList();
            }

            if (isEsriFeatureServiceNoMapService == true)
            {
                return projectConfiguration.EvaluateXPath(fsXPath);
            }

            return projectConfiguration.EvaluateXPath(msXPath);
        }

        /// <summary>
        /// Determines wether the arcgis element describes a service that was from the xml file or the application configuration and returns the name of the element to query for the arcgis serviceelements.
        /// </summary>
        /// <param name="elementName">Name of the xml element.</param>
        /// <param name="parentName">Name of the parent element.</param>
        /// <returns>True if so, false if not.</returns>
        public bool IsArcGisServiceElementsFromXml(string elementName, string parentName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                return false;
            }
            if ((string.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE) ||
                 string.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE) ||
                 string.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE))
                == false)
            {
                return false;
            }
            if ((string.Equals(parentName, BralemexSchemaConstants.ELEMENT_SEARCH_MAPCOLLECTION)) == false)
            {
                return false;
            }

            return true;
        }

        public List<string> GetArcGisServiceElementsFromXml(IXmlDocument document)
        {
            return new List<string>
            {
                BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_SERVICE,
                BralemexSchemaConstants.SEARCH_AGS_HOSTED_SERVICE,
                BralemexSchemaConstants.SEARCH_AGS_FEATURE_SERVICE
            };
        }

        /// <summary>
        ///     This method checks if the given document has any clean up services.
        /// </summary>
        /// <param name="document">The xml document</param>
        /// <returns>
        ///     A list of xml elements of the clean up services (esriServer, wfsServer)
        /// </returns>
        public List<IXmlElement> GetCleanUpServices(IXmlDocument document)
        {
            return document.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_CLEANUP_AGS_SERVICE);
        }

        /// <summary>
        ///     Returns all service elements from the xml file
        /// </summary>
        /// <param name="document">The document element to search, must not be null</param>
        /// <param name="onlyArcGisMapRestService">Get only ArcGis rest services</param>
        /// <param name="onlyMapElementServices">Get only services from map child element</param>
        /// <param name="addWfsServices">Add to result all wfs services</param>
        /// <param name="addJdbcServices">Add to result all jdbc services</param>
        /// <returns>List of service elements from xml</returns>
        public List<IXmlElement> GetAllServiceElementsFromXml(IXmlDocument document, bool onlyArcGisMapRestService, bool onlyMapElementServices, bool addWfsServices, bool addJdbcServices)
        {
            List<string> servicePaths = new List<string>();

            // With onlyArcGisMapRestService true, none of these non-ArcGIS paths are added. Only
            // the ArcGIS paths below, plus WFS and JDBC when requested, are searched.
            if (onlyArcGisMapRestService == false)
            {
                servicePaths.Add(BralemexSchemaConstants.SEARCH_BING_MAPSERVICE);
                servicePaths.Add(BralemexSchemaConstants.SEARCH_OSM_MAPSERVICE);
                servicePaths.Add(BralemexSchemaConstants.SEARCH_WFS_SERVICES);
                servicePaths.Add(BralemexSchemaConstants.SEARCH_OGC_MAPSERVICE_WMTS);
                servicePaths.Add(BralemexSchemaConstants.SEARCH_OGC_MAPSERVICE);
                servicePaths.Add(BralemexSchemaConstants.SEARCH_JDBC_MAPSERVICE);

                if (onlyMapElementServices == false)
                {
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_GEOMETRYSERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_VECTOR_TILE_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_GEOMETRYSERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_GEOMETRYSERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_REST_GEOLOCATOR_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_GPSERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_NETWORKSERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_GPPRINTINGTOOLS);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_EPAPER_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_EXTRACT_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_IMAGE_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_PRINT_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_ONPREMISE_MAPEXPORT_SERVICE);
                    servicePaths.Add(BralemexSchemaConstants.SEARCH_AGS_REST_MAPEXPORT_GPSERVICE);
                }
            }

            // WFS and JDBC paths may already be in the list from the block above, so they are
            // added only once here.
            if (!servicePaths.Contains(BralemexSchemaConstants.SEARCH_WFS_SERVICES) && addWfsServices)
            {
                servicePaths.Add(BralemexSchemaConstants.SEARCH_WFS_SERVICES);
            }
            if (!servicePaths.Contains(BralemexSchemaConstants.SEARCH_JDBC_MAPSERVICE) && addJdbcServices)
            {
                servicePaths.Add(BralemexSchemaConstants.SEARCH_JDBC_MAPSERVICE);
            }

            // The ArcGIS map, hosted and feature service paths are always searched, whatever the
            // filter flags are.
            servicePaths.AddRange(
                 GetArcGisServiceElementsFromXml(document));

            // The paths are joined with "|" into a single XPath union expression, so the document
            // is searched in one evaluation. Each path gets a leading "|", and Skip(1) drops the
            // first one. Example: paths "a" and "b" become "|a|b", which ends up as "a|b".
            var allServicePaths = new string(servicePaths
                .Select(m => onlyMapElementServices ? m : m.Replace(BralemexSchemaConstants.SEARCH_MAPCOLLECTION, XmlXpathHelper.SLASH)).Distinct()
                .SelectMany(m => ("|" + m)).Skip(1).ToArray());

            return document.EvaluateXPath(allServicePaths);
        }

        /// <summary>
        /// Returns the services whose url differs from the given url only by the parts removed for the comparison.
        /// </summary>
        /// <param name="projectLanguage">The language of the project</param>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="projectConfiguration">The project configuration from which the xml is read</param>
        /// <param name="serviceUrl">An URL of the service (without user name!)</param>
        /// <returns>List of service id, rest url and rest service name of the siblings</returns>
        public List<Tuple<string, string, string>> GetSiblingsOfService(string projectLanguage, IXsdModelBase xsdModel, IXmlDocument projectConfiguration,  string serviceUrl)
        {
            // Siblings are only searched among ArcGIS REST services from the whole document.
            Dictionary<string, ServiceInformationDto> services = this.GetServices(projectLanguage, xsdModel, projectConfiguration, true, false);
            List<Tuple<string, string, string>> siblingOfService =
                services
                    .Where(m => !string.Equals(m.Value?.ServiceUrlRest?.ToLower(), serviceUrl?.ToLower()))
                    .Where(m =>
                        string.Equals(m.Value.ServiceUrlRest.ToLower().Replace(BralemexSchemaConstants.ATTRIBUTE_NORMALIZED_HTTP.ToLower(), string.Empty)
                            .Replace(BralemexSchemaConstants.ATTRIBUTE_NORMALIZED_HTTPS.ToLower(), string.Empty),
                            serviceUrl?.ToLower().Replace(BralemexSchemaConstants.ATTRIBUTE_NORMALIZED_HTTP.ToLower(), string.Empty)
                            .Replace(BralemexSchemaConstants.ATTRIBUTE_NORMALIZED_HTTPS.ToLower(), string.Empty))).Select(m => new Tuple<string, string, string>(m.Value.ServiceId, m.Value.ServiceUrlRest, m.Value.ServiceNameRest)).ToList();

            return siblingOfService;
        }


        /// <summary>
        ///     Returns a dictionary with services!key=service id | value=Url of services
        /// </summary>
        /// <param name="projectLanguage">The language of the project</param>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="document">The xml model or project configuration file</param>
        /// <param name="onlyArcGisRestService">Return only arc gis rest services</param>
        /// <param name="onlyMapElementServices">Return only mapping elements</param>
        /// <param name="applicationConfigurationForLoadingFederatedCredentials">The application configuration for loading federated credentials, so it does not have to be loaded multiple times</param>
        /// <param name="addWfsServices">Add to result all wfs services</param>
        /// <param name="addJdbcServices">Add to result all jdbc services</param>
        /// <returns>The Key Value Pair of services, key=service id, value=information of the service</returns>
        public Dictionary<string, ServiceInformationDto> GetServices(string projectLanguage, IXsdModelBase xsdModel, IXmlDocument document, bool onlyArcGisRestService = true,
            bool onlyMapElementServices = true, IProjectConfiguration applicationConfigurationForLoadingFederatedCredentials = null,
            bool addWfsServices = false, bool addJdbcServices = false)
        {
            Dictionary<string, ServiceInformationDto> listServices = new Dictionary<string, ServiceInformationDto>();

            foreach (IXmlElement xmlService in GetAllServiceElementsFromXml(document, onlyArcGisRestService, onlyMapElementServices, addWfsServices, addJdbcServices))
            {
                var serviceInformation = GetServiceInformationFromElement(xsdModel, document, applicationConfigurationForLoadingFederatedCredentials, xmlService, projectLanguage);
                if (serviceInformation != null)
                {
                    // Two service elements with the same id make the whole lookup fail with an
                    // ApiException rather than silently keeping one of them. Callers index
                    // services by id, so an ambiguous id would send requests to an arbitrary
                    // server.
                    if (listServices.ContainsKey(serviceInformation.Item1))
                    {
                        var message = "Exception getting services as no service id (" + serviceInformation.Item1 + ") should be ambiguous inside ";

                        // The document's BaseURI is added to the message only when it is known, so
                        // the message also works for documents built in memory.
                        if (document is not null && !String.IsNullOrEmpty(document.BaseURI))
                        {
                            message += "fews configuration document " + document.BaseURI + ". ";
                        }

                        ServiceInformationDto serviceInformationForException = null;

                        // This finds the service already registered under the same id, so the
                        // message can show both URLs that collide.
                        foreach (KeyValuePair<string, ServiceInformationDto> keyValuePair in listServices)
                        {
                            if(keyValuePair.Key == serviceInformation.Item1)
                            {
                                serviceInformationForException = keyValuePair.Value;
                                break;
                            }
                        }

                        if (serviceInformationForException is null == false)
                        {
                            message += ("overwrites service ( " + serviceInformationForException.ServiceUrlRest + " ) with url ( " + serviceInformation.Item2.ServiceUrlRest + " ).");
                        }
                        
                        throw new ApiException(message);
                    }

                    listServices.Add(serviceInformation.Item1, serviceInformation.Item2);
                }
            }

            return listServices;
        }

        /// <summary>
        ///     Returns a dictionary with services!key=service id | value=Url of services
        /// </summary>
        /// <param name="projectLanguage">The language of the project</param>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="document">The xml model or project configuration file</param>
        /// <param name="cache">The cache to return when filled, otherwise to fill</param>
        /// <param name="onlyArcGisRestService">Return only arc gis rest services</param>
        /// <param name="onlyMapElementServices">Return only mapping elements</param>
        /// <param name="applicationConfigurationForLoadingFederatedCredentials">The xml model of the application configuration for loading federated credentials, so it does not have to be loaded multiple times</param>
        /// <param name="addWfsServices">Add to result all wfs services</param>
        /// <param name="addJdbcServices">Add to result all jdbc services</param>
        /// <returns>The Key Value Pair of services, key=service id, value=information of the service</returns>
        public Dictionary<string, ServiceInformationDto> GetServicesCached(string projectLanguage, IXsdModelBase xsdModel, IXmlDocument document, Dictionary<string, ServiceInformationDto> cache, bool onlyArcGisRestService = true,
            bool onlyMapElementServices = true, IProjectConfiguration applicationConfigurationForLoadingFederatedCredentials = null,
            bool addWfsServices = false, bool addJdbcServices = false)
        {
            // A non-empty cache is returned as it is, even if it was filled with different filter
            // flags or a different document. The caller owns the dictionary and decides when it is
            // stale.
            if (!cache.IsEmpty())
            {
                return cache;
            }

            foreach (IXmlElement xmlService in GetAllServiceElementsFromXml(document, onlyArcGisRestService, onlyMapElementServices, addWfsServices, addJdbcServices))
            {
                var serviceInformation = GetServiceInformationFromElement(xsdModel, document, applicationConfigurationForLoadingFederatedCredentials, xmlService, projectLanguage);
                if (serviceInformation != null)
                {
                    // Duplicate service ids are rejected instead of being overwritten. The cache
                    // keeps every entry added before the duplicate was found, so after this
                    // exception the caller's dictionary is partly filled.
                    if (cache.ContainsKey(serviceInformation.Item1))
                    {
                        throw new ApiException("Exception getting services as no service id (" + serviceInformation.Item1);
                    }
                    cache.Add(serviceInformation.Item1, serviceInformation.Item2);
                }
            }

            return cache;
        }

        public Tuple<string, ServiceInformationDto> GetServiceInformationFromElement(
            IXsdModelBase xsdModel, 
            IXmlDocument document, 
            IProjectConfiguration applicationConfigurationForLoadingFederatedCredentials, 
            IXmlElement xmlService,
            string projectLanguage)
        {
            bool isDb = String.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECT);
            var isGeolocatorService = IsGeolocatorService(xmlService);
            var isCleanUpService = String.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_CLEANUP_AGS_SERVICE);

            // Only elements that carry a server attribute, plus geolocator, clean-up, Bing and
            // database connect elements, describe a service. Any other matched element gives null
            // and is skipped by the callers.
            if (!isGeolocatorService && 
                !isCleanUpService && 
                !xmlService.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER) &&
                !String.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE) && 
                !isDb)
            {
                return null;
            }

            SchemaElementNode schemaElement = xsdModel?.GetSchemaElementFromNode(xmlService);
            string requestUrl = String.Empty;

            // The attribute that holds the URL depends on the element type: database connections
            // use the url attribute, clean-up and geolocator services use the service attribute,
            // and all others use the server attribute.
            if (isDb)
            {
                requestUrl =  xmlService.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_URL);
            }
            else if (isCleanUpService)
            {
                requestUrl = xmlService.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVICE);
            }
            else if (isGeolocatorService)
            {
                requestUrl = xmlService.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVICE);
            }
            else
            {
                requestUrl = xmlService.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVER);
            }

            // A missing URL becomes an empty string so that the string helpers below never receive
            // null.
            requestUrl ??= string.Empty;

            var serviceNameFromResource = (new BralemexSchemaResourceService()).GetResourceFromElement(xmlService, BralemexSchemaConstants.ATTRIBUTE_SERVICENAME, projectLanguage);

            // The return value of this call is not used.
            ArcGisServerUrlHelper.ExtractServer(requestUrl);

            var serviceNameRest = StringHelper.ExtractArcGisServiceName(requestUrl, true, true, true);

            string serviceUrlNormalized = GetNormalisedUrl(schemaElement, xmlService, true);

            // A database connection without a service name resource gets the localised JDBC label
            // as both display name and REST name.
            if (String.IsNullOrEmpty(serviceNameFromResource) && String.Equals(xmlService.Name, BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECT))
            {
                serviceNameFromResource = serviceNameRest = GlobalisationHelper.LocaliseString(Resources.Label_jdbc, null);

            }

            // This is the fallback when reading federated credentials throws. The error is only
            // logged, so service lookup goes on with these defaults instead of failing.
            var federatedCredentials = new Tuple<string, string>(IXVETIACoreHttpClient.EncodeNTLMString(), string.Empty);

            try
            {
                // Only element names that start with the AGS prefix are marked as ArcGIS for the
                // credential lookup. Database connections read their user name from the usrname
                // attribute instead of username.
                federatedCredentials = new BralemexSchemaApplicationConfigurationService().GetUserEnvironmentCredentialsFromFederatedPublisherUserOrUserWhenEmpty(applicationConfigurationForLoadingFederatedCredentials, xmlService.Name.StartsWith(BralemexSchemaConstants.ELEMENT_SEARCH_AGS), 
                    requestUrl,
                    xmlService.GetAttribute(
                        schemaElement,
                        isDb ? BralemexSchemaConstants.ATTRIBUTE_USRNAME : BralemexSchemaConstants.ATTRIBUTE_USERNAME),
                    xmlService.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_PWD));
            }
            catch (Exception exc)
            {
                m_log.Error("Error getting federated credentials from Application Configuration: " + applicationConfigurationForLoadingFederatedCredentials?.XmlModel?.DocumentPath + " - " + exc.Message);
            }

            string userName = federatedCredentials.Item1;

            string userNamePlainTextPassword = federatedCredentials.Item2;

            // The stored password is turned into plain text only when one is present; otherwise
            // the plain password stays null. The document's BaseURI is passed along, so this call
            // needs a non-null document.
            string plainTextPassword = string.IsNullOrEmpty(userNamePlainTextPassword) ? null : new CFacade().DP(userNamePlainTextPassword, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, document.BaseURI);

            // Database connections are keyed by their dbconnect id, all other services by their
            // map service id. Both id spaces share one dictionary in GetServices, so an equal
            // value in both would be treated as a duplicate.
            var serviceId = isDb ? xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_DBCONNECT) : xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE);
            bool hasWmsLegend = string.Equals(xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_HAS_WMS_LEGEND), "true");
            var encodingForGetParameters = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ENCODING_OF_PARAMETERS);
            var httpUserAgent = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_HEADER_USER_AGENT);
            var httpReferer = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_HEADER_REFERER);
            bool encodeParameters = string.Equals(xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USE_LAYER_ENCODING), "true");

            var subDomains = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SUBDOMAINS);
            var bingMapType = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_BING_MAP_TYPE);
            var bingServiceToken = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TOKEN);
            var checkTileRestLayerRequest = xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_CHECKTILE);
            bool doCheckContentRestLayerRequest = string.Equals(xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_DO_CHECK_CONTENT), "true");

            // JDBC tables are looked up for every element using its dbconnect id attribute. For
            // elements that are not database connections, this is whatever the lookup returns for
            // a missing id.
            string[] jdbcTables = new BralemexSchemaJdbcService().GetTablesByConnectionRef(document, xmlService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_DBCONNECT)).ToArray();

            var serviceInformation = new ServiceInformationFactory().GetServiceInformation(xmlService, serviceId, userName, userNamePlainTextPassword,
                plainTextPassword, serviceNameRest, requestUrl, serviceUrlNormalized, serviceNameFromResource, hasWmsLegend, httpUserAgent,
                httpReferer, encodeParameters, encodingForGetParameters, checkTileRestLayerRequest, subDomains, bingMapType, bingServiceToken, doCheckContentRestLayerRequest, jdbcTables);

            return new Tuple<string, ServiceInformationDto>(serviceId, serviceInformation);
        }

        public bool IsGeolocatorService(IXmlElement xmlService)
        {
            return IsGeolocatorService(xmlService?.Name);
        }

        public bool IsGeolocatorService(string elementName)
        {
            return String.Equals(elementName, BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR_SERVICE);
        }

        public string GetServiceNameByServiceId(ConfigurationProfile configuration, IProjectConfiguration projectConfiguration, string serviceId, bool useCache)
        {
            // An unknown id gives null; a known service with an empty name gives the fixed text
            // "Service Name Unknown".
            var serviceName = GetServicesCached(configuration, projectConfiguration, useCache).Where(m => m.Key.Equals(serviceId)).Select(m => m.Value.ServiceNameCurrently).FirstOrDefault();

            if (serviceName == null)
            {
                return null;
            }

            return serviceName.Length == 0 ? string.Format("Service Name Unknown", serviceId) : serviceName;
        }

        public string GetServiceNameRestByServiceId(ConfigurationProfile configuration, IProjectConfiguration projectConfiguration, string serviceId, bool useCache)
        {
            return GetServicesCached(configuration, projectConfiguration, useCache)?.Where(m => m.Key.Equals(serviceId))?.Select(m => m.Value?.ServiceNameRest).FirstOrDefault();
        }

        public string GetServiceUrlRestByServiceId(ConfigurationProfile configuration, IProjectConfiguration projectConfiguration, string serviceId, bool useCache)
        {
            var serviceUrls = GetServicesCached(configuration, projectConfiguration, useCache)?.Where(m => m.Key.Equals(serviceId))?.Select(m => m.Value?.ServiceUrlRest).FirstOrDefault();

            if (serviceUrls == null)
            {
                return null;
            }

            if (serviceUrls.Length == 0)
            {
                return string.Format("Url Unknown", serviceId);
            }

            return serviceUrls;
        }

        public Dictionary<string, ServiceInformationDto> GetServicesCached(ConfigurationProfile configuration, IProjectConfiguration projectConfiguration, bool useCache)
        {
            // The service cache is dropped as a whole once more than 5000 ms have passed since the
            // last reset, whatever useCache says. So a cached entry lives at most about five
            // seconds, and every project id loses its entry at the same moment.
            if (m_lastResetTimestampMs < (TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - 5000))
            {
                m_lastResetTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                this.m_cachedServices.Clear();
            }

            // Projects without a WOProjectID share the cache entry stored under the empty-string
            // key.
            var id = projectConfiguration.WOProjectID ?? string.Empty;
            // When useCache is false or the id is not cached yet, the services are read fresh with
            // onlyArcGisRestService and onlyMapElementServices both false. That is the widest
            // service set GetServices offers, and it is then written back to the cache.
            var services = useCache && this.m_cachedServices.ContainsKey(id) ? this.m_cachedServices[id] : this.GetServices(configuration.ProjectLanguage, projectConfiguration.XsdModel, projectConfiguration.XmlModel.XMLDocument, false, false);
            // The result is always stored, so a call with useCache false still refreshes the entry
            // that later cached calls will see.
            this.m_cachedServices[id] = services;
            return services;
        }
        public void ClearServiceNameCache() => this.m_cachedServices.Clear();

        public string GetMainServiceId(IXmlDocument document)
        {
            // search service id in mapcollection with attribute idMapService
            var xmlSearch = document.EvaluateXPathSingleElement(BralemexSchemaConstants.SEARCH_MAPCOLLECTION);
            if (xmlSearch != null)
            {
                return xmlSearch.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
            }

            return null;
        }

        public List<ServiceData> GetXmlServicesListForUmdb(BralemexSchema schema, IXmlDocument document, bool useWfsServices, bool useBingServices, bool useOverviewService)
        {
            var result = new List<ServiceData>();

            var mapServiceId = this.GetMainServiceId(document);

            // Without a main map service in the map collection, null is returned instead of an
            // empty list.
            if (mapServiceId == null)
            {
                return null;
            }

            //List of service Elements
            var listService = new List<IXmlElement>();

            // get service from mapcollection
            var servicesFromMapCollection = document.EvaluateXPathSingleElement(BralemexSchemaConstants.SEARCH_MAPCOLLECTION).Children.ToList();
            listService.AddRange(servicesFromMapCollection);

            // get Wfs_service
            if (useWfsServices)
            {
                listService.AddRange(document.EvaluateXPath(BralemexSchemaConstants.SEARCH_WFS_SERVICES));
            }

            // get ov service
            if (useOverviewService)
            {
                // The overview display extent element is not a service and is left out.
                listService.AddRange(document.EvaluateXPath(BralemexSchemaConstants.SEARCH_MAPELEMENTS_OVERVIEW + XmlXpathHelper.SLASH + Languages.ChildElement).Where(s => string.Equals(s.Name, BralemexSchemaConstants.ELEMENT_SEARCH_OV_DISPLAY_EXTENT) != true));
            }

            // get rest network service
            listService.AddRange(document.EvaluateXPath(BralemexSchemaConstants.SEARCH_REST_NETWORK_SERVICE));

            // get rest geolocator service
            listService.AddRange(document.EvaluateXPath(BralemexSchemaConstants.SEARCH_REST_GEOLOCATOR_SERVICE));

            foreach (var m in listService)
            {
                string name = m.Name;
                string parent = m.Parent.Name;
                // Bing services are listed only when useBingServices is true.
                if (!name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE) || useBingServices)
                {
                    var schemaElement = schema.XsdModel.GetSchemaElementFromNode(m);
                    string serviceNameUmdb = this.GetServiceHeader(m, useOverviewService);
                    var serviceId = m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE);
                    string serviceUrlNormal = this.GetNormalisedUrl(schemaElement, m, false);
                    string serviceUrl = m.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVER);
                    string path = m.PathStringWithSlashes;
                    // The stored password is turned into plain text only when present; otherwise
                    // it stays null.
                    string servicePassword = string.IsNullOrEmpty(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD)) ? null : new CFacade().DP(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD), Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, string.Empty);
                    string serviceUsername = m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);

                    // A null URL from GetNormalisedUrl falls back to the schema default of the
                    // normalised server attribute.
                    if (serviceUrlNormal == null)
                    {
                        serviceUrlNormal = schema.GetValueOrDefaultAttributeValue(m, BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED);
                        if (string.IsNullOrEmpty(serviceUrlNormal))
                        {
                            serviceUrlNormal = schema.GetValueOrDefaultAttributeValue(m, BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED);
                        }
                    }

                    // A service type without a header, such as a JDBC service, keeps a null name.
                    if (serviceNameUmdb != null && !string.IsNullOrEmpty(serviceUrlNormal))
                    {
                        // A trailing slash is removed before the URL is appended to the header, so
                        // the joined name has no trailing separator.
                        serviceUrlNormal = serviceUrlNormal.RemoveLastCharsFromIfExist(XmlXpathHelper.SLASH);
                        if (!serviceNameUmdb.StartsWith("http://"))
                        {
                            serviceNameUmdb = serviceNameUmdb + XmlXpathHelper.DOUBLE_SLASH + serviceUrlNormal;
                        }
                        else
                        {
                            serviceNameUmdb += serviceUrlNormal;
                        }
                    }
                    if (serviceNameUmdb?.StartsWith("http://") == true)
                    {

                        var lastSlashIndex = serviceNameUmdb.LastIndexOf(XmlXpathHelper.SLASH);
                        if (lastSlashIndex > 0)
                        {
                            var extensionCheck = serviceNameUmdb.Substring(lastSlashIndex + 1);
                            // A URL that ends in a known ArcGIS service type is rewritten: the
                            // type becomes its own segment after a double slash, and a "/rest"
                            // part is cut out.
                            if (extensionCheck.ToLower() == "mapserver" || extensionCheck.ToLower() == "imageserver" || extensionCheck.ToLower() == "featureserver" || extensionCheck.ToLower() == "sceneserver" || extensionCheck.ToLower() == "geometryserver" ||
                                extensionCheck.ToLower() == "gpserver")
                            {
                                serviceNameUmdb = serviceNameUmdb.Substring(0, lastSlashIndex);
                                serviceNameUmdb = serviceNameUmdb + XmlXpathHelper.DOUBLE_SLASH + extensionCheck.ToLower();
                                string removeIfExists = "/rest";
                                lastSlashIndex = serviceNameUmdb.IndexOf(removeIfExists);
                                if (lastSlashIndex > 0)
                                {
                                    var part1 = serviceNameUmdb.Substring(0, lastSlashIndex - 1);
                                    var part2 = serviceNameUmdb.Substring(lastSlashIndex + removeIfExists.Length + 1);
                                    serviceNameUmdb = part1 + XmlXpathHelper.SLASH + part2;
                                }
                            }
                            else
                            {
                                var serviceNameSuffix = "servicename";
                                var servicesAppSuffix = "getservicesapp";
                                // A URL that ends in "servicename/getservicesapp" is shortened to
                                // the part before it. The length subtracted is both suffixes plus
                                // their two slashes.
                                if (serviceNameUmdb.ToLower().EndsWith(serviceNameSuffix + XmlXpathHelper.SLASH + servicesAppSuffix))
                                {
                                    serviceNameUmdb = serviceNameUmdb.Substring(0, serviceNameUmdb.Length - serviceNameSuffix.Length - servicesAppSuffix.Length - 2);
                                    serviceNameUmdb = serviceNameUmdb + XmlXpathHelper.DOUBLE_SLASH + serviceNameSuffix.ToLower();
                                    string removeIfExists = "/rest";
                                    lastSlashIndex = serviceNameUmdb.IndexOf(removeIfExists);
                                    if (lastSlashIndex > 0)
                                    {
                                        var part1 = serviceNameUmdb.Substring(0, lastSlashIndex - 1);
                                        var part2 = serviceNameUmdb.Substring(lastSlashIndex + removeIfExists.Length + 1);
                                        serviceNameUmdb = part1 + XmlXpathHelper.SLASH + part2;
                                    }
                                }
                            }
                        }
                    }

                    ServiceData result1 = new ServiceData()
                    {
                        ServiceNameUmdb = serviceNameUmdb,
                        ServiceUsername = serviceUsername,
                        ServicePassword = servicePassword,
                        ServiceName = ArcGisServerUrlHelper.ExtractArcGisServiceName(serviceUrlNormal, true),
                        RestUrl = serviceUrl,
                        ServiceId = serviceId,
                        ServicePath = path,
                        ParentName = parent + XmlXpathHelper.SLASH + name
                    };

                    // the main map service comes first in the list
                    if (mapServiceId.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE)))
                    {
                        result.Insert(0, result1);
                    }
                    else
                    {
                        result.Add(result1);
                    }
                }
            }
            
            return result;
        }


        /// <summary>
        ///     Get a list of the elements in queryresult
        /// </summary>
        /// <param name="element">The layer query </param>
        /// <returns>list of all queryresult elements</returns>
        public List<IXmlElement> GetQueryResultSubElement(IXmlElement element)
        {
            if (element == null)
            {
                return null;
            }

            return element.EvaluateXPath(XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT);
        }

        public string GetNormalisedUrl(SchemaElementNode schemaElement, IXmlElement element, bool withUser)
        {
            if (element == null)
            {
                return string.Empty;
            }
            
            // With withUser true, the result is "user@server" (empty user if none) and keeps its
            // case. Without it, only the server is returned, in lower case.
            var erg = withUser ? element.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_USERNAME) != null ? element.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_USERNAME) : string.Empty : string.Empty;
            // The normalised server attribute wins over the raw server attribute when present.
            var server = element.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED) != null ? element.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED) : element.GetAttribute(schemaElement, BralemexSchemaConstants.ATTRIBUTE_SERVER);
            return withUser && !String.IsNullOrEmpty(server) ? erg + "@" + server : server?.ToLower();
        }

        /// <summary>
        ///     Returns the services of the xml document with the given service name.
        /// </summary>
        /// <param name="schema">The schema of the project</param>
        /// <param name="document">The XmlDocument to read from</param>
        /// <param name="serviceName">The service name</param>
        /// <returns>List of matching services</returns>
        public List<ServiceData> GetXmlServicesListByServiceName(BralemexSchema schema, IXmlDocument document, string serviceName)
        {
            return
                this.GetXmlServicesListForUmdb(schema, document, true, true, true)
                    .Where(m => string.Equals(m.ServiceName?.ToLower(), serviceName?.ToLower())).ToList();
        }

        /// <summary>
        ///     Returns the services of the xml document with the given service id.
        /// </summary>
        /// <param name="schema">The schema of the project</param>
        /// <param name="document">The XmlDocument to read from</param>
        /// <param name="serviceId">The service id</param>
        /// <returns>List of matching services</returns>
        public List<ServiceData> GetXmlServicesListByServiceId(BralemexSchema schema, IXmlDocument document, string serviceId)
        {
            return
                this.GetXmlServicesListForUmdb(schema, document, true, true, true)
                    .Where(m => string.Equals(m.ServiceId?.ToLower(), serviceId?.ToLower())).ToList();
        }

        public List<string> GetXmlLayerIdentifiers(IXmlDocument document, string idMapService)
        {
            return
            (from element in GetXmlLayers(document, idMapService) where element != null select element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)
            into identifier where !string.IsNullOrEmpty(identifier) select identifier).ToList();
        }

        public List<IXmlElement> GetXmlLayers(IXmlDocument document, string idMapService = null)
        {
            try
            {
                string mapServiceConstraint = String.IsNullOrEmpty(idMapService)
                    ? string.Empty
                    : XmlXpathHelper.OPEN_BRACKET + BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE + XmlXpathHelper.EQUALS + idMapService + XmlXpathHelper.CLOSE_BRACKET;
                var list =
                    document.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_LAYERID_LIST_LAYERID_MAPPING +
                                           mapServiceConstraint);

                // When no layer mapping matches, feature layer mappings are tried, so older
                // schemas with feature-only services still return layers.
                if (list.IsEmpty())
                {
                    list = document.EvaluateXPath(XmlXpathHelper.DOUBLE_SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST_FEATURE_LAYERID_MAPPING +
                                                  mapServiceConstraint);
                }
                return list.ToList();
            }
            catch (Exception e)
            {
                // XPath failures are rethrown as XmlSchemaException, which keeps only the message
                // of the original exception.
                throw new XmlSchemaException(String.Format("Failed get the layers from configuration:\n {0}", e.Message));
            }
        }

        /// <summary>
        ///     This method adds a new display model element with the given name to the XML.
        /// </summary>
        /// <param name="configurationProfile">The settings the program was started with</param>
        /// <param name="projectConfiguration">The project you want to enter the data into</param>
        /// <param name="name">The name of the display model</param>
        /// <returns>The new element from the XML Model</returns>
        public IXmlElement AddRepModel(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, string name)
        {
            IXmlElement xmlRepModels = new BralemexMapViewService().GetRepModelsElement(projectConfiguration.XmlModel);

            // The schema decides where a new display model may go. pos.Value throws if no position
            // is allowed.
            int? pos = projectConfiguration.XmlModel.GetAddablePosition(xmlRepModels, xmlRepModels, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL, true);

            IXmlElement child = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL,
                xmlRepModels, pos.Value, true, BralemexSchema.GetNewGeneratedId);

            new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, child, name,
                configurationProfile.ProjectLanguage, BralemexSchemaConstants.ATTRIBUTE_REPMODEL_NAME);

            // The external call id is the name without special characters. Different names that
            // differ only in those characters give the same id.
            child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID, StringHelper.EliminateSpecialChars(name));

            return child;
        }

        ///<inheritdoc cref="BralemexSchemaBookmarkService.AddXmlBookmark"/>
        public void AddXmlBookmark(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, SpatialBookmarkDto bookmark, List<string> existingCallExtIds)
        {
            string callExtId = StringHelper.EliminateSpecialChars(bookmark.Name);

            IXmlElement xmlBookmarks = new BralemexSchemaBookmarkService().GetBookmarksElement(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel);

            IXmlElement child = null;

            // A bookmark whose call id already exists is updated in place instead of being added
            // again. existingCallExtIds may be null, in which case a new element is always added.
            if (existingCallExtIds?.Contains(callExtId) == true)
            {
                string xPath = string.Format(XmlXpathHelper.DOT + XmlXpathHelper.SLASH + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG_GEO_BOOKMARKS_GEO_BOOKMARK + "[@" + BralemexSchemaConstants.ATTRIBUTE_EXTCALLID + "='{0}']", callExtId);
                child = projectConfiguration.XmlModel.XMLDocument.DocumentElement.EvaluateXPathSingleElement(xPath);
            }

            if (child == null)
            {
                // New bookmarks are inserted first in the list and get their name resource in the
                // project language.
                child = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_GEO_BOOKMARK,
                xmlBookmarks, 0, true, BralemexSchema.GetNewGeneratedId);

                new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, child, bookmark.Name,
                configurationProfile.ProjectLanguage, BralemexSchemaConstants.ATTRIBUTE_GEOBOOKMARK_NAME);
            }
            // Coordinates are written with the invariant culture, so the decimal separator is
            // always a dot, whatever the machine's locale.
            child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMIN, bookmark.XMin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_YMIN, bookmark.YMin.ToString(System.Globalization.CultureInfo.InvariantCulture));
            child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMAX, bookmark.XMax.ToString(System.Globalization.CultureInfo.InvariantCulture));
            child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_YMAX, bookmark.YMax.ToString(System.Globalization.CultureInfo.InvariantCulture));
            child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID, callExtId);
        }

        /// <summary>
        /// This method inserts the standard symbols for search selections into the projectSettings for the layer ID
        /// </summary>
        /// <param name="projectConfiguration">The project you want to enter the data into.</param>
        /// <param name="layerElement">LayerElement into which the settings are entered.</param>
        /// <param name="layerIdentifier">The layerIdentifier, only for possible error message is used.</param>
        /// <param name="geometryType">The geometry type of the entered layer (0 undefined, 1 point, 3 line, 4 polygon)</param>
        /// <param name="properties">Properties to set as selection symbology.</param>
        /// <param name="askIfOverwriteOnExisting">If attribute already set, ask user if overwrite</param>
        /// <returns>true, if any changes applied</returns>
        public bool SetLayerSymbology(IProjectConfiguration projectConfiguration, IXmlElement layerElement, string layerIdentifier, int geometryType, string[] properties, Func<bool> askIfOverwriteOnExisting)
        {
            if (properties == null)
            {
                return false;
            }

            string nodeName = string.Empty;

            string[] propertyList;
            // Geometry types: 1 point, 3 line, 4 polygon. Type 0 changes nothing, and any other
            // value throws with a localised message.
            if (geometryType == 1)
            {
                nodeName = BralemexSchemaConstants.ELEMENT_SEARCH_POINTSYMBOL_SELECTION;
                propertyList = new[] { BralemexSchemaConstants.ATTRIBUTE_MARKER_SIZE, BralemexSchemaConstants.ATTRIBUTE_PRIMITIVE, BralemexSchemaConstants.ATTRIBUTE_COLOR_SCHEME_TRUE_COLORS };
            }
            else if (geometryType == 3)
            {
                nodeName = BralemexSchemaConstants.ELEMENT_SEARCH_LINESYMBOL_SELECTION;
                propertyList = new[] { BralemexSchemaConstants.ATTRIBUTE_COLOR_SCHEME_TRUE_COLORS, BralemexSchemaConstants.ATTRIBUTE_SIZE };
            }
            else if (geometryType == 4)
            {
                nodeName = BralemexSchemaConstants.ELEMENT_SEARCH_POLYGONSYMBOL_SELECTION;
                propertyList = new[] { BralemexSchemaConstants.ATTRIBUTE_BACKGROUND_COLOR, BralemexSchemaConstants.ATTRIBUTE_COLOR_SCHEME_TRUE_COLORS, BralemexSchemaConstants.ATTRIBUTE_OUTLINE_COLOR };
            }
            else if (geometryType == 0)
            {
                return false;
            }
            else
            {
                throw new GuiException(
                    String.Format(
                        linqLocalisation.Label_projectSettings_geometryTypeErrorMessage,
                        layerIdentifier, geometryType)
                    );
            }

            // The selection symbology and symbol elements are created only if missing; existing
            // ones are reused.
            IXmlElement xmlSelectionSymbology = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_SELECTION_SYMBOLOGY,
                layerElement, true, BralemexSchema.GetNewGeneratedId, true);
            IXmlElement xmlSymbols = projectConfiguration.XmlModel.AddElementToParent(nodeName,
                xmlSelectionSymbology, true, BralemexSchema.GetNewGeneratedId, true);

            int count = 0;
            foreach (string attr in propertyList)
            {
                //Dont changes values when the value is already set !
                if (string.IsNullOrEmpty(xmlSymbols.GetAttribute(attr)) || askIfOverwriteOnExisting.Invoke())
                {
                    // Size attributes advance the property index but are never written, so the
                    // values in properties line up with propertyList by position.
                    if (attr.Contains(BralemexSchemaConstants.ATTRIBUTE_SIZE) == false)
                    {
                        xmlSymbols.SetAttribute(attr, properties[count]);
                    }
                }

                // count moves for every attribute, also for a refused overwrite, so each value in
                // properties goes to the attribute at its own position.
                count = count + 1;
            }

            return true;
        }

        public void SetIsTable(string xsdVersionNumber, IXmlElement xmlElement, bool isTable)
        {
            // The table attribute exists from schema major version 105 on; older versions get no
            // attribute.
            if(VersionUtil.GetXsdVersionNumberMajor(xsdVersionNumber) >= 105)
            {
                xmlElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE, isTable ? BralemexSchemaConstants.ATTRIBUTE_VALUE_TRUE : BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE);
            }
        }

        public void SetIsGroup(string xsdVersionNumber, IXmlElement xmlElement, bool? isGroup)
        {
            // Group and annotation flags are written only from version 107 on and only when known
            // (not null).
            if(isGroup != null && new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(xsdVersionNumber))
            {
                xmlElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_GROUP, isGroup.Value ? BralemexSchemaConstants.ATTRIBUTE_VALUE_TRUE : BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE);
            }
        }

        public void SetIsAnnotation(string xsdVersionNumber, IXmlElement xmlElement, bool? isAnnotation)
        {
            if(isAnnotation != null && new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(xsdVersionNumber))
            {
                xmlElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_ANNOTATION, isAnnotation.Value ? BralemexSchemaConstants.ATTRIBUTE_VALUE_TRUE : BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE);
            }
        }

        public void SetIsFeature(IXmlElement xmlElement, bool isFeatureService)
        {
            SetIsFeature(BralemexSchema.GetXmlVersion(xmlElement?.OwnerDocument), xmlElement, isFeatureService);
        }

        public void SetIsFeature(string xsdVersionNumber, IXmlElement xmlElement, bool isFeatureService)
        {
            // The feature flag is written only from version 107 on, because older versions use a
            // separate feature list.
            if (IsUseFeatureLayersInLayerMapping(xsdVersionNumber))
            {
                xmlElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE, isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_VALUE_TRUE : BralemexSchemaConstants.ATTRIBUTE_VALUE_FALSE);
            }
        }

        public bool IsUseFeatureLayersInLayerMapping(IXmlDocument xMLDocument)
        {
            return xMLDocument != null && IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(xMLDocument));
        }

        public bool IsUseFeatureLayersInLayerMapping(string xsdVersionNumber)
        {
            // Major version 107 is the point where feature layers moved into the ordinary layer
            // mapping. Many attribute and list choices in this class depend on it.
            return VersionUtil.GetXsdVersionNumberMajor(xsdVersionNumber) >= 107;
        }

        public bool IsUseLowercaseLayerIds(IXmlDocument xMLDocument)
        {
            // Lowercase ids need both the feature flag and version 107 or later. The string
            // overload checks only the version.
            return FeatureFlags.IsUseLowercaseLayerIds && IsUseFeatureLayersInLayerMapping(BralemexSchema.GetXmlVersion(xMLDocument));
        }

        public bool IsUseLowercaseLayerIds(string xsdVersionNumber)
        {
            return IsUseFeatureLayersInLayerMapping(xsdVersionNumber);
        }
        #region Private Methods
        /// <summary>
        /// Calculates which header should be shown for the ground map list according to the url service type.
        /// </summary>
        /// <param name="service">The service element to check.</param>
        /// <param name="onlyShowMapSvcElement">True to accept overview service elements, false to reject them with an exception</param>
        /// <returns>The header or null, if the service type has none</returns>
        private string GetServiceHeader(IXmlElement service, bool onlyShowMapSvcElement)
        {
            string serviceNameUmdb = null;

            // Print and dynamic services get only the ArcGIS prefix. Other ArcGIS service types
            // also get the user name, or the empty-user placeholder when none is set.
            if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_PRINT_SERVICE) || service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE))
            {
                return ArcGisServerUrlHelper.ArcGisUrlPrefix;
            }
            else if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE) || service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE) ||
                     service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_NETWORKSERVICE) || service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR_SERVICE) ||
                     service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE) || service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE) || service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE))
            {
                var userName = service.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME) == null || string.IsNullOrEmpty(service.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME)) ? ArcGisServerUrlHelper.ArcGisEmptyUsername : service.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);
                return ArcGisServerUrlHelper.ArcGisUrlPrefix + userName + ArcGisServerUrlHelper.ArcGisUrlUsernameSuffix;
            }
            else if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE))
            {
                return ArcGisServerUrlHelper.OgcUrlPrefixWms;
            }
            else if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS))
            {
                return ArcGisServerUrlHelper.OgcUrlPrefixWmts;
            }
            else if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE))
            {
                return ArcGisServerUrlHelper.OsmUrlPrefixXyzTiles;
            }
            else if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE))
            {
                return ArcGisServerUrlHelper.WfsUrlPrefix;
            }
            else if (service.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_BING_MAPSERVICE))
            {
                //Bing Tile Prefix
                serviceNameUmdb = ArcGisServerUrlHelper.BingUrlPrefix;
                var bingServices = service.GetAttribute("services");
                // Only the last space-separated entry of the Bing services attribute, in lower
                // case, is appended to the Bing prefix.
                var bingServicesSplit = bingServices.Split(' ');
                if (bingServicesSplit.Length == 0)
                {
                    return null;
                }

                bingServices = bingServicesSplit[bingServicesSplit.Length - 1].ToLower();
                serviceNameUmdb += bingServices;
                return serviceNameUmdb;
            }
            else if (String.Equals(service.Name, BralemexSchemaConstants.ELEMENT_SEARCH_OVERVIEW) && onlyShowMapSvcElement == false)
            {
                throw new XmlSchemaException("Service Element is not known in schema or has no userservice grants: " + service.Name);
            }

            return null;
        }
        #endregion

        private Tuple<string, IXmlElement> GetElementIdentificationIdTuple(IXmlElement m)
        {
            return new Tuple<string, IXmlElement>(GetMappingIdFromMappingElement(m), m);
        }
    }
}
