using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;
using ConfigurationProfile = Ixvetia.Shared.ConfigurationProfile;

namespace Ixvetia.XmlModel.Bralemex.Service
{
	/// <summary>
	/// Bralemex does have toc navigation, a seperate layer element and a seperate layergroup.
	/// This service handles all tasks related to the LayerLayerGroup.
	/// This service should only be used by the BralemexSchemaService
	/// </summary>
	public class BralemexSchemaLayerLayerGroupService
	{
		public IXmlElement AddLayer(ConfigurationProfile profile, IProjectConfiguration projectConfig, bool isGroupLayer, IXmlElement current, string name, bool? isSelected, bool isExpanded, string layerId, Dictionary<string, string> oldValuesFromXml, bool isSynchroniseVisibilityToToc, bool isFeatureService, bool isTable, List<string> layerIdentifiersBeforeAdded = null)
		{
			if(current == null)
			{
				// A missing parent is rejected before any insert is attempted.
				throw new XmlSchemaException($"No valid parent element for {name}.");
			}

			if (isGroupLayer)
			{
				return AddGroupLayer(profile, projectConfig, current, name, isSelected, isExpanded, layerId, oldValuesFromXml, isSynchroniseVisibilityToToc, isFeatureService, layerIdentifiersBeforeAdded);
			}

			return AddTableLayer(profile, projectConfig, current, name, isSelected, isExpanded, layerId, oldValuesFromXml, isSynchroniseVisibilityToToc, isFeatureService, isTable, layerIdentifiersBeforeAdded);
		}

		/// <summary>
		/// Test if the current layer has a maptip defined.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public bool HasLayerMapTip(IXmlElement element)
		{
			// A null element or a null child list gives false.
			return element?.Children?.Any(x => string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_MAPTIP)) == true;
		}

		/// <summary>
		/// This function takes the tocMap and returns a dictionary with all elements of the original tocMap layerGroups and geroupedLayers as keys with
		/// their attributes that are translatable or need enrichment as values.
		///
		/// This is used to validate which layergroups and groupedLayers are available in the new enrichment or dataload and are present in the original tocMap
		///
		/// </summary>
		/// <param name="projectConfiguration">The original projectconfiguration.</param>
		/// <param name="tocElement"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="current"></param>
		/// <param name="first"></param>
		/// <param name="layerId"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetCurrentTocConfig(IProjectConfiguration projectConfiguration, IXmlElement tocElement, bool isFeatureService, Dictionary<string, string> current = null, bool first = true, string layerId = null)
		{
			// The feature flag is reduced once here and carried through the recursion, which keeps
			// the keys consistent across levels.
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfiguration?.XmlModel?.XMLDocument);
			// Callers may pass an existing dictionary, and collected entries are added to it.
			if (current == null)
			{
				current = new Dictionary<string, string>();
			}
			// The first call collects the entries of every layer grouping; recursive calls collect
			// the element's direct children for resource bundles.
			IEnumerable<IXmlElement> elements = tocElement.EvaluateXPath(first ? string.Format(".//{0}/*", BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING) : "./*");
			foreach (IXmlElement element in elements)
			{
				string localName = element.Name;
				if (!string.Equals(localName, BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER) && !string.Equals(localName, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP))
				{
					if (!first)
					{
						if (new BralemexSchemaResourceService().IsResourceBundle(projectConfiguration.XsdModel, element))
						{
							var elem = BralemexSchemaResourceService.GetResourceElements(element);
							foreach (IXmlElement re in elem)
							{
								var resRefLocale = re.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, false);
								var resValue = re.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false);
								// Resource entries are keyed as "layerId~elementName~locale". The
								// dictionary Add throws on a duplicate key, so each layer id,
								// element and locale combination must occur only once.
								current.Add(layerId + "~" + localName + "~" + resRefLocale, resValue);
							}
						}
					}
					continue;
				}

				// The layer id found on this group or grouped layer becomes the key prefix for its
				// own attributes and is passed into the recursive call for its descendants.
				layerId = element.GetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, false);
				foreach (IXmlAttribute attr in element.Attributes)
				{
					// The layer-id reference, the row id, the resource locale and the table-name
					// attribute are left out; every other attribute is recorded. The '~' wrapping
					// makes the table-name test an exact name match.
					if (!attr.Name.Equals(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING) && !attr.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_ROWID) && !attr.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE) && !(new[] { "~" + BralemexSchemaConstants.ATTRIBUTE_TABLE_NAME + "~" }).Contains("~" + attr.Name + "~"))
					{
						// Dictionary Add throws if the same layer id and attribute name are
						// recorded twice.
						current.Add(layerId + "~" + attr.Name, attr.Value);
					}
				}
				GetCurrentTocConfig(projectConfiguration, element, isFeatureService, current, false, layerId);
			}
			return current;
		}

		/// <summary>
		/// This function creates or gets a wfsFeatureType and sets it resources and references.
		/// </summary>
		/// <param name="projectConfiguration">The original projectconfiguration.</param>
		/// <param name="serviceId"></param>
		/// <param name="namespaceUrl"></param>
		/// <param name="layerIdentifier"></param>
		/// <param name="tableName"></param>
		/// <param name="projectLanguage"></param>
		public IXmlElement GetOrCreateWfsFeatureTypeElement(IProjectConfiguration projectConfiguration, string serviceId, string namespaceUrl, string layerIdentifier, string tableName, string projectLanguage)
		{
			IXmlElement wfsFeatureTypeExisting = null;
			// The existing lookup matches on service id and technical name.
			wfsFeatureTypeExisting = GetWfsFeatureTypeFromFeatureTypesList(projectConfiguration.XmlModel, serviceId, layerIdentifier);
			if (wfsFeatureTypeExisting == null)
			{
				IXmlElement wfsFeatureTypes = GetWfsFeatureTypeList(projectConfiguration, true);

				// A new feature type is given its service, namespace and technical name, so a
				// later lookup by technical name finds it.
				wfsFeatureTypeExisting = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE, wfsFeatureTypes, true, ProjectconfigurationType.WOProject);
				wfsFeatureTypeExisting.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId);
				wfsFeatureTypeExisting.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_NAMESPACE, new BralemexSchemaWfsService().GetNamespaceIdByUrl(projectConfiguration, namespaceUrl));
				wfsFeatureTypeExisting.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME, layerIdentifier);

				new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, wfsFeatureTypeExisting, tableName, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_TABLE_NAME);
			}
			return wfsFeatureTypeExisting;
		}

		/// <summary>
		/// This function is used to get or create a layerElement or tableElement.
		///
		/// When isTable is false this function tries to fetch the layer with the refId of the layerMapping.
		/// When not present a new layer is created and returned.
		///
		/// When this is a table,there are slightly different paths to follow. This function fetches the table with the refId of the layerMapping, inside the Tables
		/// ELEMENTSTRING based on the type of the service. This means there are seperate ELEMENTSTRINGS under tables for Jdbc/ArcGisFeatureService/ArcGisMapService/Wfs.
		///
		/// When no table is found of the given type a new element is created on the correct xpath and the new element is returned.
		///
		/// </summary>
		/// <param name="projectConfiguration">The original projectconfiguration.</param>
		/// <param name="projectLanguage"></param>
		/// <param name="layerMapping"></param>
		/// <param name="serviceId"></param>
		/// <param name="layerIdentifier"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="isTable"></param>
		/// <param name="isGroupLayer"></param>
		/// <param name="isAnnotationLayer"></param>
		public IXmlElement GetOrCreateLayerOrTableElement(IProjectConfiguration projectConfiguration, string projectLanguage, IXmlElement layerMapping, string serviceId, string layerIdentifier, bool isFeatureService, bool isTable, bool? isGroupLayer, bool? isAnnotationLayer)
		{
			//When no layerMapping exists, create a new one and set the new layerid.
			string layerId = null;
			if (layerMapping != null)
			{
				layerId = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(layerMapping, isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfiguration?.XmlModel?.XMLDocument));
			}

			if (layerId == null)
			{
				// No mapping, or no id on the mapping, so a new layer mapping is created. Its id
				// is read from the plain attribute first and from the feature attribute otherwise.
				IXmlElement xmlLayerMapping = projectConfiguration.BralemexSchema.CreateNewXmlLayerMappingsByServiceID(projectConfiguration.XmlModel, projectConfiguration.XsdVersionNumber, serviceId, isFeatureService, layerIdentifier, isTable, isGroupLayer, isAnnotationLayer);
				layerMapping = xmlLayerMapping;
				layerId = xmlLayerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING, false);
				if (layerId == null)
				{
					layerId = xmlLayerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING, false);
				}
			}

			if (!isTable)
			{
				return GetOrCreateLayerElement(projectConfiguration, layerId, isFeatureService);
			}

			// For tables this dereferences layerMapping, which is the newly created mapping when
			// none was usable.
			return GetOrCreateTableElement(projectConfiguration, projectLanguage, layerId, layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false), isFeatureService);
		}

		/// <summary>
		/// This function returns a layer or if non-existing a new created layer on the correct xpath.
		/// </summary>
		/// <param name="projectConfiguration">The original projectconfiguration.</param>
		/// <param name="layerId"></param>
		/// <param name="isFeatureService"></param>
		private IXmlElement GetOrCreateLayerElement(IProjectConfiguration projectConfiguration, string layerId, bool isFeatureService)
		{
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfiguration?.XmlModel?.XMLDocument);
			IXmlElement existingLayer = GetLayerFromLayerList(projectConfiguration.XmlModel, layerId, isFeatureService);
			if (existingLayer == null)
			{
				IXmlElement layerList = GetLayerList(projectConfiguration, true);
				// create layer
				existingLayer = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_LAYER, layerList, true, BralemexSchema.GetNewGeneratedId);
				existingLayer.SetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, layerId);
			}
			return existingLayer;
		}

		/// <summary>
		/// This function creates or gets a jdbc table and sets it resource and references to this tables layerMapping.
		///
		/// </summary>
		/// <param name="projectConfiguration">The original projectconfiguration.</param>
		/// <param name="serviceId"></param>
		/// <param name="layerIdentifier"></param>
		/// <param name="name"></param>
		/// <param name="projectLanguage"></param>
		public IXmlElement GetOrCreateJdbcTableElement(IProjectConfiguration projectConfiguration, string serviceId, string layerIdentifier, string name, string projectLanguage)
		{
			IXmlElement jdbcTableExisting = GetJdbcTableFromTableList(projectConfiguration.XmlModel, serviceId, layerIdentifier);
			if (jdbcTableExisting == null)
			{
				IXmlElement tables = GetTableList(projectConfiguration, true);

				jdbcTableExisting = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_TABLE, tables, true, BralemexSchema.GetNewGeneratedId);
				jdbcTableExisting.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT, serviceId);
				jdbcTableExisting.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME, layerIdentifier);

				new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, jdbcTableExisting, name, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_TABLE_NAME, true);
			}
			return jdbcTableExisting;
		}

		/// <summary>
		/// This function returns a table or if non-existing a new created table on the correct xpath.
		/// </summary>
		/// <param name="projectConfiguration">The original projectconfiguration.</param>
		/// <param name="projectLanguage"></param>
		/// <param name="layerMappingId"></param>
		/// <param name="name"></param>
		/// <param name="isFeatureService"></param>
		private IXmlElement GetOrCreateTableElement(IProjectConfiguration projectConfiguration, string projectLanguage, string layerMappingId, string name, bool isFeatureService)
		{
			// The lookup searches both table element types, map-service and feature-service.
			IXmlElement existingTable = GetTableFromTableList(projectConfiguration.XmlModel, layerMappingId, isFeatureService);

			if (existingTable == null)
			{
				IXmlElement tables = GetTableList(projectConfiguration, true);
				// create table
				existingTable = projectConfiguration.XmlModel.AddElementToParent(isFeatureService ? BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE : BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE, tables, true, BralemexSchema.GetNewGeneratedId);
				// The flag is recomputed only after the element name is chosen. The element type
				// follows the raw service kind, while the reference attribute follows the document
				// setting.
				isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfiguration?.XmlModel?.XMLDocument);
				existingTable.SetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, layerMappingId);

				new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, existingTable, name, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_TABLE_NAME, true);
			}
			return existingTable;
		}

		/// <summary>
		/// Gets or creates the layerConfig element.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		public IXmlElement GetLayerConfig(IProjectConfiguration projectConfiguration)
		{
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERCONFIG, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS, true, BralemexSchema.GetNewGeneratedId, true);
		}

		/// <summary>
		/// Gets or creates the wfsServices element.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		public IXmlElement GetWfsServices(IProjectConfiguration projectConfiguration)
		{
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICES, BralemexSchemaConstants.ELEMENT_SYNXML_COMMON, true, BralemexSchema.GetNewGeneratedId, true);
		}

		/// <summary>
		/// Gets the layerList element, created when requested and not existing.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="createIfNotExisting"></param>
		public IXmlElement GetLayerList(IProjectConfiguration projectConfiguration, bool createIfNotExisting)
		{
			if (createIfNotExisting)
			{
				return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERLIST, GetLayerConfig(projectConfiguration), true, BralemexSchema.GetNewGeneratedId, true);
			}
			return projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement("//" + BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_LAYERLIST);
		}

		/// <summary>
		/// Gets the tables element, created when requested and not existing.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="createIfNotExisting"></param>
		public IXmlElement GetTableList(IProjectConfiguration projectConfiguration, bool createIfNotExisting)
		{
			if (createIfNotExisting)
			{
				return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_TABLES, BralemexSchemaConstants.ELEMENT_SYNXML_COMMON, true, BralemexSchema.GetNewGeneratedId, true);
			}
			return projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement("//" + BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_TABLES);
		}

		/// <summary>
		/// Gets the wfs featureTypes element, created when requested and not existing.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="createIfNotExisting"></param>
		public IXmlElement GetWfsFeatureTypeList(IProjectConfiguration projectConfiguration, bool createIfNotExisting)
		{
			if (createIfNotExisting)
			{
				return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPES, GetWfsServices(projectConfiguration), true, BralemexSchema.GetNewGeneratedId, true);
			}
			return projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement("//" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPES);
		}

		/// <summary>
		/// Fetches the xml element layer from the layer elements with the corresponding layerMapping by layerId.
		///
		///  (by its layer id)
		/// </summary>
		/// <param name="model"></param>
		/// <param name="layerId"></param>
		/// <param name="isFeatureService"></param>
		public IXmlElement GetLayerFromLayerList(IXmlModel model, string layerId, bool isFeatureService)
		{
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(model?.XMLDocument);
			// The layer id is inserted between single quotes in the XPath, so an id that contains
			// an apostrophe breaks the query.
			return model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format("//{0}/{1}[@{2}='{3}']",
				BralemexSchemaConstants.ELEMENT_SEARCH_LAYERLIST,
				BralemexSchemaConstants.ELEMENT_SEARCH_LAYER,
				isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
				layerId));
		}

		/// <summary>
		/// Fetches the table xml element element from its table element with the corresponding layerMapping inside the correct service type.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="layerId"></param>
		/// <param name="isFeatureService"></param>
		public IXmlElement GetTableFromTableList(IXmlModel model, string layerId, bool isFeatureService)
		{
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(model?.XMLDocument);
			return model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format("//{0}/*[(self::{1} or self::{4}) and @{2}='{3}']",
				BralemexSchemaConstants.ELEMENT_SEARCH_TABLES,
				BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE,
				isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
				layerId,
				BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE));
		}

		/// <summary>
		/// Fetches the jdbc table xml element from its table element with the corresponding layerMapping in the correct service type Referencing a db.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="serviceId"></param>
		/// <param name="layerId"></param>
		public IXmlElement GetJdbcTableFromTableList(IXmlModel model, string serviceId, string layerId)
		{
			// The service id and identifier are concatenated into the XPath. A value that contains
			// an apostrophe breaks the expression.
			return model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(@"//" + BralemexSchemaConstants.ELEMENT_SEARCH_TABLES + @"/" + BralemexSchemaConstants.ELEMENT_SEARCH_TABLE + @"[@" + BralemexSchemaConstants.ATTRIBUTE_REF_DB_CONNECT + @"='" + serviceId + @"' and @"
																			 + BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME + @"='" + layerId + @"']");
		}

		/// <summary>
		/// Fetches the wfs featureType xml element from its table element with the corresponding layerMapping in the correct service type.
		/// </summary>
		/// <param name="model"></param>
		/// <param name="serviceId"></param>
		/// <param name="layerId"></param>
		public IXmlElement GetWfsFeatureTypeFromFeatureTypesList(IXmlModel model, string serviceId, string layerId)
		{
			return model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format("//{0}/{1}[@{2}='{3}' and @{4}='{5}']", BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPES, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE, BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME, layerId, BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, serviceId));
		}

		public List<IXmlElement> GetWfsFeatureTypeFromFeatureTypesList(IXmlModel model)
		{
			return model.XMLDocument.DocumentElement.EvaluateXPath(@"//" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPES + @"/" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE);
		}

		/// <summary>
		/// Fetches the list of layers based on the serviceId. If serviceId is null, the complete list of layers is fetched
		/// </summary>
		/// <param name="model"></param>
		/// <param name="serviceId"></param>
		public List<IXmlElement> GetLayersFromLayerListByServiceId(XmlModel.IXmlModel model, string serviceId)
		{
			var xmlLayerMappings = new BralemexSchemaGisServicesService().GetXmlLayerMappingsByServiceID(model.XMLDocument, serviceId, false);
			// A layer is kept when either its plain or its feature reference matches a mapping of
			// the service.
			return model.XMLDocument.DocumentElement.EvaluateXPath(@"//" + BralemexSchemaConstants.ELEMENT_SEARCH_LAYERLIST
				+ @"/" + BralemexSchemaConstants.ELEMENT_SEARCH_LAYER).Select(x => x)
				.Where(x => xmlLayerMappings.Any(y => EqualsNotNull(y.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING, false), x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, false))
				|| EqualsNotNull(y.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING, false), x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING, false)))).ToList();
		}

		private static bool EqualsNotNull(string a, string b)
		{
			return a != null && string.Equals(a, b);
		}

		/// <summary>
		/// Both paths are joined with XPath union, so a match on either the layer-id reference or
		/// the table-id reference is returned.
		/// </summary>
		public IXmlElement Test(IXmlModel model, string layerId)
		{
			string xPathLayer = string.Format("{0}/{1}[{2}='{3}']", BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYERS, "tableName", BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, layerId);
			string xPathTable = string.Format("{0}/{1}[{2}='{3}']", BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYERS, "tableName", BralemexSchemaConstants.ATTRIBUTE_REF_TABLEID_MAPPING, layerId);
			return model.XMLDocument.DocumentElement.EvaluateXPathSingleElement($"{xPathLayer}|{xPathTable}");
		}

		/// <summary>
		/// Adds a grouped layer element with its visibility and layer reference.
		/// </summary>
		/// <param name="profile"></param>
		/// <param name="projectConfig"></param>
		/// <param name="element"></param>
		/// <param name="name"></param>
		/// <param name="isSelected"></param>
		/// <param name="isExpanded"></param>
		/// <param name="layerId"></param>
		/// <param name="oldValuesFromXml"></param>
		/// <param name="isSynchroniseVisibilityToToc"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="isTable"></param>
		/// <param name="layerIdentifiersBeforeAdded"></param>
		private IXmlElement AddTableLayer(ConfigurationProfile profile, IProjectConfiguration projectConfig, IXmlElement element, string name, bool? isSelected, bool isExpanded, string layerId, Dictionary<string, string> oldValuesFromXml, bool isSynchroniseVisibilityToToc, bool isFeatureService, bool isTable, List<string> layerIdentifiersBeforeAdded)
		{
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfig?.XmlModel?.XMLDocument);
			// A null index means the grouped layer already exists, and then the parent is returned
			// instead of a new child.
			int? insertIndex = GetInsertIndex(projectConfig, element, layerId, isFeatureService, layerIdentifiersBeforeAdded);
			if (!insertIndex.HasValue)
			{
				return element;
			}

			// create search:layer element at right index
			IXmlElement lyeGroupElem = element.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER, insertIndex.Value);
			// Only true counts as visible; false and null both write False.
			lyeGroupElem.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_VISIBILITY, isSelected == true ? bool.TrueString : bool.FalseString);

			if (isSynchroniseVisibilityToToc)
			{
				lyeGroupElem.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_TOC_VISIBLE, isSelected == true ? bool.TrueString : bool.FalseString);
			}

			lyeGroupElem.SetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, layerId);
			
			return lyeGroupElem;
		}

		/// <summary>
		/// Adds a layer group element and restores its attributes from the old values.
		/// </summary>
		/// <param name="profile"></param>
		/// <param name="projectConfig"></param>
		/// <param name="element"></param>
		/// <param name="name"></param>
		/// <param name="isSelected"></param>
		/// <param name="isExpanded"></param>
		/// <param name="layerId"></param>
		/// <param name="oldValuesFromXml"></param>
		/// <param name="isSynchroniseVisibilityToToc"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="layerIdentifiersBeforeAdded"></param>
		private IXmlElement AddGroupLayer(ConfigurationProfile profile, IProjectConfiguration projectConfig, IXmlElement element, string name, bool? isSelected, bool isExpanded, string layerId, Dictionary<string, string> oldValuesFromXml, bool isSynchroniseVisibilityToToc, bool isFeatureService, List<string> layerIdentifiersBeforeAdded)
		{
			// The feature flag is reduced here, the same way GetInsertIndex reduces it internally.
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfig?.XmlModel?.XMLDocument);
			int? insertIndex = GetInsertIndex(projectConfig, element, layerId, isFeatureService, layerIdentifiersBeforeAdded);
			if (!insertIndex.HasValue)
			{
				return element;
			}

			// create search:layer element at right index
			IXmlElement lyeGroupElem = element.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP, insertIndex.Value);

			new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfig.XmlModel, lyeGroupElem, name, profile.ProjectLanguage, BralemexSchemaConstants.ATTRIBUTE_LAYER_NAME);
			lyeGroupElem.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_VISIBILITY, isSelected == true ? bool.TrueString : bool.FalseString);

			if (isSynchroniseVisibilityToToc)
			{
				lyeGroupElem.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_TOC_VISIBLE, isSelected == true ? bool.TrueString : bool.FalseString);
			}

			lyeGroupElem.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_GROUP_IS_EXPANDED, isExpanded ? bool.TrueString : bool.FalseString);
			lyeGroupElem.SetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, layerId);

			// set all the other attributes based on the dictionary.
			foreach (string key in oldValuesFromXml.Keys)
			{
				// Keys built from a layer-group attribute look like "layerId~attrName" and
				// resource keys look like "layerId~element~locale". Example: "12~visible" splits
				// into two parts and "12~name~en" into three.
				bool isResourceAttribute = key.Split('~').Length == 2;
				// Element 0 of the split is the part before the first '~', and element 1 is the
				// part after it. These are the names used below for the attribute and the locale.
				string keyName = key.Split('~')[0];
				string value = oldValuesFromXml[key];

				// A stored toc-visibility value is not restored when the group is added
				// unselected, so the visibility written above is kept.
				if (keyName.Equals(BralemexSchemaConstants.ATTRIBUTE_LAYER_TOC_VISIBLE) && isSelected == false)
				{
					continue;
				}

				if (isResourceAttribute)
				{
					var locale = key.Split('~')[1];
					// Resource values are written back per locale onto the group's name resource.
					new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfig.XmlModel, lyeGroupElem, value, locale, BralemexSchemaConstants.ATTRIBUTE_LAYER_NAME);
					continue;
				}

				// Any other stored key is written back as an attribute and overwrites an attribute
				// of the same name set above.
				lyeGroupElem.SetAttribute(keyName, value);
			}
			return lyeGroupElem;
		}

		/// <summary>
		/// Removes and adds new structure:layerGrouping element that contains all the layerConfiguration.
		/// </summary>
		/// <param name="projectConfig"></param>
		/// <param name="tocMap"></param>
		public IXmlElement RemoveAndReAddNewLayerGroup(IProjectConfiguration projectConfig, IXmlElement tocMap)
		{
			if (tocMap == null)
			{
				throw new IxvetiaException("ArcGis xml element tocMap missing");
			}

			// Remove old structure:layerGrouping element.
			IXmlElement newTocMap = tocMap.EvaluateXPathSingleElement(string.Format("./{0}", BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING));
			// Removing the old grouping first means the rebuilt grouping starts empty. Old
			// settings must be captured with GetCurrentTocConfig before this call.
			newTocMap?.RemoveFromParent(false);

			// Create new structure:layerGrouping element.
			return tocMap.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING, tocMap.Children.Count() + 1);
		}

		/// <summary>
		/// This function takes a layerElement and returns if the layerElement has any SearchResult child element that is a search field.
		///
		/// When the layer element has a searchResult with SearchField children, returns true, false for the remaining.
		/// </summary>
		/// <param name="resultFields"></param>
		public bool HasSearchResultAnySearchResult(IXmlElement resultFields)
		{
			return resultFields != null && resultFields.Children.Any(IsSearchResultField);
		}

		/// <summary>
		/// test if the element is a (query result) field
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public bool IsSearchResultField(IXmlElement element)
		{
			return string.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD);
		}

		/// <summary>
		/// This function takes a layerElement and returns if the layerElement has the can select attribute set to true.
		/// </summary>
		/// <param name="element"></param>
		public bool IsCanSelectFromLayer(IXmlElement element)
		{
			return element != null && element.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_CAN_SELECT) == true;
		}

		/// <summary>
		/// Sets the showfield to the resultFields found.
		/// </summary>
		/// <param name="fieldElement"></param>
		/// <param name="isShowField"></param>
		public void SetDispField(IXmlElement fieldElement, bool isShowField)
		{
			fieldElement?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_DISPFIELD, isShowField);
		}

		/// <summary>
		/// Sets the sortOrder of the resultFields.
		/// </summary>
		/// <param name="fieldElement"></param>
		/// <param name="sortObjectName"></param>
		public void SetFieldSortObjectName(IXmlElement fieldElement, string sortObjectName)
		{
			fieldElement?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SORTORDER, sortObjectName, true, null);
		}

		/// <summary>
		/// Sets the alias on the field element of the searchResult.
		///
		/// Enriches the resourceBundle.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="fieldElement"></param>
		/// <param name="aliasName"></param>
		/// <param name="projectLanguage"></param>
		public void SetFieldAliasName(IProjectConfiguration projectConfiguration, IXmlElement fieldElement, string aliasName, string projectLanguage)
		{
			SetSearchResultFieldName(projectConfiguration, fieldElement, aliasName, projectLanguage);
		}

		/// <summary>
		/// This function returns the first langer group from the Root of the search:layer element.
		/// </summary>
		/// <param name="targetElement"></param>
		public IXmlElement GetRootLayerGroup(IXmlElement targetElement)
		{
			// The first layer group on the path from the root is returned, which is the outermost
			// group, or null when there is none.
			return targetElement.ElementsRootToThis.FirstOrDefault(x => string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP));
		}

		/// <summary>
		/// Sets the ref to the original searchField on the query.
		/// </summary>
		/// <param name="conditionElement"></param>
		/// <param name="fieldReference"></param>
		public void SetRefSearchField(IXmlElement conditionElement, string fieldReference)
		{
			conditionElement?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_SEARCHFIELD, fieldReference, false, null);
		}

		/// <summary>
		/// Sets the ref to the original searchField on the searchResult.
		/// </summary>
		/// <param name="fieldElement"></param>
		/// <param name="selField"></param>
		public void SetFieldSelField(IXmlElement fieldElement, string selField)
		{
			fieldElement?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD, selField, false, null);
		}

		/// <summary>
		/// Sets the way the results are sorted.
		/// </summary>
		/// <param name="fieldElement"></param>
		/// <param name="sortMode"></param>
		public void SetFieldSortMode(IXmlElement fieldElement, string sortMode)
		{
			fieldElement?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SORTMODE, sortMode, true, null);
		}

		/// <summary>
		/// This function takes a layerElement and returns if the layerElement has a Search.CAN_QUERY attribute set to true.
		/// </summary>
		/// <param name="element"></param>
		public bool IsCanQueryFromLayer(IXmlElement element)
		{
			return element != null && element.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_CAN_QUERY) == true;
		}

		/// <summary>
		/// Gets the referenceScale from a layerElement
		/// </summary>
		/// <param name="element"></param>
		public int GetRefrenceScaleFromLayer(IXmlElement element)
		{
			// A null element gives a reference scale of 0.
			return element?.GetIntAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_SCALE, 0) ?? 0;
		}

		/// <summary>
		/// This function takes a layer element and returns the xml element based on the service type
		/// </summary>
		/// <param name="model"></param>
		/// <param name="serviceId"></param>
		/// <param name="layerId"></param>
		/// <param name="isTable"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="isWfsService"></param>
		/// <param name="isJdbcTable"></param>
		public List<IXmlElement> GetStoredQueriesFromLayer(IXmlModel model, string serviceId, string layerId, bool isTable, bool isFeatureService, bool isWfsService, bool isJdbcTable)
		{
			//structure:query
			/*
			<structure:query>
				<structure:storedQueries>
					<structure:storedQuery>
			 */
			IXmlElement element = null;
			if (isWfsService)
			{
				element = GetWfsFeatureTypeFromFeatureTypesList(model, serviceId, layerId);
			}
			else if (isJdbcTable)
			{
				element = GetJdbcTableFromTableList(model, serviceId, layerId);
			}
			else if (isTable)
			{
				element = GetTableFromTableList(model, layerId, isFeatureService);
			}
			else
			{
				element = GetLayerFromLayerList(model, layerId, isFeatureService);
			}

			if (element == null)
			{
				return new List<IXmlElement>();
			}

			// Only stored queries directly under this element's query element are returned. A
			// missing element gives an empty list rather than null.
			return element.EvaluateXPath("./" + BralemexSchemaConstants.ELEMENT_SEARCH_QUERY + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_STOREDQUERIES + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_STOREDQUERY);
		}

		/// <summary>
		/// This function takes a layer element and returns the xml element based on the service type
		/// </summary>
		/// <param name="model"></param>
		/// <param name="serviceId"></param>
		/// <param name="layerId"></param>
		/// <param name="isTable"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="isWfsService"></param>
		/// <param name="isJdbcService"></param>
		public List<IXmlElement> GetSearchResultsFromLayer(IXmlModel model, string serviceId, string layerId, bool isTable, bool isFeatureService, bool isWfsService, bool isJdbcService)
		{
			//structure:query
			/*
			<structure:query>
				<structure:queryResults>
					<structure:queryResult>
			 */
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(model?.XMLDocument);
			IXmlElement element = null;
			if (isWfsService)
			{
				element = GetWfsFeatureTypeFromFeatureTypesList(model, serviceId, layerId);
			}
			else if (isJdbcService)
			{
				element = GetJdbcTableFromTableList(model, serviceId, layerId);
			}
			else if (isTable)
			{
				element = GetTableFromTableList(model, layerId, isFeatureService);
			}
			else
			{
				element = GetLayerFromLayerList(model, layerId, isFeatureService);
			}

			if (element == null)
			{
				return new List<IXmlElement>();
			}

			// A missing element gives an empty list, never null.
			return element.EvaluateXPath("./" + BralemexSchemaConstants.ELEMENT_SEARCH_QUERY + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULTS + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT);
		}

		/// <summary>
		/// Set the referencescale of a layer.
		/// </summary>
		/// <param name="layerElement"></param>
		/// <param name="referenceScale"></param>
		public void SetReferenceScale(IXmlElement layerElement, int referenceScale)
		{
			layerElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_SCALE, referenceScale.ToString(), true, null);
		}

		/// <summary>
		/// If the mapTip is set, the mapTip element is added to the layer. If it is not set, remove the mapTip element.
		/// </summary>
		/// <param name="xmlModel"></param>
		/// <param name="layerElement"></param>
		/// <param name="isMapTipSet"></param>
		public void SetOrRemoveMapTip(IXmlModel xmlModel, IXmlElement layerElement, bool isMapTipSet)
		{
			IXmlElement mapTip = layerElement.Children.FirstOrDefault(x => string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_MAPTIP));
			if (!isMapTipSet)
			{
				// Removing an absent maptip does nothing.
				mapTip?.RemoveFromParent(false);
			}
			else
			{
				// The get-or-create form is used, so enabling twice does not add a second maptip.
				xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_MAPTIP, layerElement, true, BralemexSchema.GetNewGeneratedId, true);
			}
		}

		/// <summary>
		/// Gets the queryResult refid from a layer element.
		/// </summary>
		/// <param name="element"></param>
		public string GetIdentifyQueryResultRefIdFromLayer(IXmlElement element)
		{
			return element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_QUERYRESULT);
		}

		/// <summary>
		/// Gets the queryResult from the stored query element.
		/// </summary>
		/// <param name="element"></param>
		public string GetQueryResultRefIdFromStoredQuery(IXmlElement element)
		{
			return element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_QUERYRESULT);
		}

		/// <summary>
		/// Gets the storedQuery refid from a layer element.
		/// </summary>
		/// <param name="element"></param>
		public string GetIdentifyStoredQueryRefIdFromLayer(IXmlElement element)
		{
			return element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_STOREDQUERY);
		}

		/// <summary>
		/// Sets the queryResultRefId on the layerElement.
		///
		/// </summary>
		/// <param name="element"></param>
		/// <param name="id"></param>
		public void SetIdentifyQueryResultRefIdFromLayer(IXmlElement element, string id)
		{
			element?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_QUERYRESULT, id, true, null);
		}

		/// <summary>
		/// Gets the id from a searchResult element.
		/// </summary>
		/// <param name="element"></param>
		public string GetSearchResultId(IXmlElement element)
		{
			return element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_QUERYRESULT, false);
		}

		/// <summary>
		/// Gets the id from a storedQuery element.
		/// </summary>
		/// <param name="element"></param>
		public string GetStoredQueryId(IXmlElement element)
		{
			return element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_STOREDQUERY, false);
		}

		/// <summary>
		/// Sets the queryname on a queryResult.
		/// Enriches the resource bundle.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="existingElement"></param>
		/// <param name="name"></param>
		/// <param name="projectLanguage"></param>
		public void SetQueryResultName(IProjectConfiguration projectConfiguration, IXmlElement existingElement, string name, string projectLanguage)
		{
			new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, existingElement, name, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_QUERYRESULT_NAME);
		}

		/// <summary>
		/// Sets the queryname on a queryResult.
		/// Enriches the resource bundle.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="existingElement"></param>
		/// <param name="name"></param>
		/// <param name="projectLanguage"></param>
		public void SetStoredQueryName(IProjectConfiguration projectConfiguration, IXmlElement existingElement, string name, string projectLanguage)
		{
			new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, existingElement, name, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_STOREDQUERY_NAME);
		}

		/// <summary>
		/// Sets the queryname on a searchResultField.
		/// Enriches the resource bundle.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="existingElement"></param>
		/// <param name="name"></param>
		/// <param name="projectLanguage"></param>
		public void SetSearchResultFieldName(IProjectConfiguration projectConfiguration, IXmlElement existingElement, string name, string projectLanguage)
		{
			new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, existingElement, name, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_DISPFIELDALIAS);
		}

		/// <summary>
		/// This fuction creates search_Syn_Condition node, after/at the end any other condition.
		/// </summary>
		/// <param name="xsdModel"></param>
		/// <param name="xmlModel"></param>
		/// <param name="elementToAdd"></param>
		public IXmlElement CreateNewOrCondition(IXsdModelBase xsdModel, IXmlModel xmlModel, IXmlElement elementToAdd)
		{
			IXmlElement orSynCondition = xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_SYN_CONDITION, elementToAdd, true, BralemexSchema.GetNewGeneratedId);

			//the new condition is moved behind the last other condition.
			IXmlElement afterChild = elementToAdd.Children.Where(d => d != orSynCondition).LastOrDefault(d => new BralemexSchemaSearchService().IsStoredQueryCondition(xsdModel, d));
			if (afterChild != null)
			{
				elementToAdd.RemoveChild(orSynCondition);
				elementToAdd.InsertAfter(orSynCondition, afterChild);
			}

			// The OR value is set after the move.
			orSynCondition.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_BOOL, BralemexSchemaConstants.ATTRIBUTE_VALUE_OR);
			return orSynCondition;
		}

		/// <summary>
		/// Enables the select action on a layer.
		/// </summary>
		/// <param name="layerElement"></param>
		/// <param name="isIdentifySelectPossible"></param>
		public void SetCanIdentifySelect(IXmlElement layerElement, bool isIdentifySelectPossible)
		{
			layerElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_CAN_SELECT, isIdentifySelectPossible);
		}

		/// <summary>
		/// This function creates a new condition node on the parent element, placed after the existing conditions.
		/// </summary>
		/// <param name="xsdModel"></param>
		/// <param name="xmlModel"></param>
		/// <param name="storedQueryParent"></param>
		/// <param name="conditionName"></param>
		/// <param name="isNegated"></param>
		/// <param name="hierarchyLevel"></param>
		/// <param name="isRequiredSearchField"></param>
		/// <param name="searchField"></param>
		/// <param name="existingElement"></param>
		public IXmlElement CreateNewStoredQueryCondition(IXsdModelBase xsdModel, IXmlModel xmlModel, IXmlElement storedQueryParent, string conditionName, bool isNegated, string hierarchyLevel, bool isRequiredSearchField, string searchField, IXmlElement existingElement)
		{
			IXmlElement condition = xmlModel.AddElementToParent(conditionName, storedQueryParent, true, BralemexSchema.GetNewGeneratedId);
			// AddAttributesAndChildrenFromExistingToTargetIfPossible will overwrite the newly added attributes if they are also present in the existing element.
			xmlModel.AddAttributesAndChildrenFromExistingToTargetIfPossible(existingElement, condition);

			// The negate attribute is written when it is requested or was copied over. Otherwise
			// it stays absent.
			if (isNegated || condition.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_NEGATE))
			{
				condition.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_NEGATE, isNegated);
			}

			condition.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_HIERARCHICAL_POS, hierarchyLevel, true, null);

			// A copied must-have-value attribute is rewritten with the current value, and an
			// absent one is removed when the field is not required.
			if (isRequiredSearchField || condition.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_VALMUSTBE))
			{
				condition.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_VALMUSTBE, isRequiredSearchField);
			}
			else
			{
				condition.RemoveAttribute(BralemexSchemaConstants.ATTRIBUTE_VALMUSTBE);
			}

			DeleteAndAddSearchSchemaType(xmlModel, condition, searchField);

			// move the condition behind the last existing condition
			IXmlElement after = storedQueryParent.Children.LastOrDefault(d => d != condition && new BralemexSchemaSearchService().IsStoredQueryCondition(xsdModel, d));
			if (after != null)
			{
				storedQueryParent.RemoveChild(condition);
				storedQueryParent.InsertAfter(condition, after);
			}
			return condition;
		}

		private void DeleteAndAddSearchSchemaType(IXmlModel xmlModel, IXmlElement conditionElem, string searchType)
		{
			// Delete old search schema type
			foreach (IXmlElement child in conditionElem.Children.Where(x => string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_LIST)
				|| string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_BIG_INPUT_LIST)
				|| string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_LIST_ADVANCED)
				|| string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_TEXT)))
			{
				// If a child of the requested input type is found, the method returns without
				// adding one. Children of other types seen before it are removed, and those after
				// it are kept.
				if (string.Equals(child.Name, searchType))
				{
					return;
				}
				child.RemoveFromParent(false);
			}

			// This is reached only when no child of the requested type exists.
			xmlModel.AddElementToParent(searchType, conditionElem, true, BralemexSchema.GetNewGeneratedId);
		}

		/// <summary>
		/// Sets the canquery on the layerElement.
		/// </summary>
		/// <param name="layerElement"></param>
		/// <param name="isCanQueryPossible"></param>
		public void SetCanQuery(IXmlElement layerElement, bool isCanQueryPossible)
		{
			layerElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_CAN_QUERY, isCanQueryPossible);
		}

		/// <summary>
		/// Seems to create a new queryResult with its name.
		///
		/// Also creates a queryresults element and a queryresult element.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="layer"></param>
		/// <param name="projectLanguage"></param>
		/// <param name="queryNameIfEmpty"></param>
		public IXmlElement CreateNewQueryResultOnLayer(IProjectConfiguration projectConfiguration, IXmlElement layer, string projectLanguage, string queryNameIfEmpty)
		{
			//Creates a query with name and returns.
			IXmlElement queryElement = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_QUERY, layer, true, BralemexSchema.GetNewGeneratedId, true);
			new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, queryElement, queryNameIfEmpty, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_QUERY_NAME, true);

			//Creates a queryResults element
			IXmlElement queryResultsElement = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULTS, queryElement, true, BralemexSchema.GetNewGeneratedId, true);

			//Creates queryResult element
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT, queryResultsElement, true, BralemexSchema.GetNewGeneratedId);
		}

		/// <summary>
		/// Seems to create a new storedQuery with its name.
		///
		/// Also creates a storedQueries element and a storedQuery element.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="layerElement"></param>
		/// <param name="projectLanguage"></param>
		/// <param name="queryNameIfEmpty"></param>
		public IXmlElement CreateNewStoredQueryOnLayer(IProjectConfiguration projectConfiguration, IXmlElement layerElement, string projectLanguage, string queryNameIfEmpty)
		{
			//Creates a query with name and returns.
			IXmlElement queryElement = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_QUERY, layerElement, true, BralemexSchema.GetNewGeneratedId, true);
			new BralemexSchemaResourceService().SetResourceNameFromParentNode(projectConfiguration.XmlModel, queryElement, queryNameIfEmpty, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_QUERY_NAME, true);

			//Creates a storedQueries element
			IXmlElement storedQueriesElement = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_STOREDQUERIES, queryElement, true, BralemexSchema.GetNewGeneratedId, true);

			//Creates storedQuery element
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_STOREDQUERY, storedQueriesElement, true, BralemexSchema.GetNewGeneratedId);
		}

		/// <summary>
		/// Creates or gets a resultFields.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="searchResultElement"></param>
		public IXmlElement CreateOrGetResultFields(IProjectConfiguration projectConfiguration, IXmlElement searchResultElement)
		{
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELDS, searchResultElement, true, BralemexSchema.GetNewGeneratedId, true);
		}

		/// <summary>
		/// Creates a new resultField.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="searchResultElement"></param>
		public IXmlElement CreateNewResultField(IProjectConfiguration projectConfiguration, IXmlElement searchResultElement)
		{
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD, searchResultElement, true, BralemexSchema.GetNewGeneratedId);
		}

		/// <summary>
		/// Creates a new searchFields.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="queryElement"></param>
		public IXmlElement CreateSearchFieldsElement(IProjectConfiguration projectConfiguration, IXmlElement queryElement)
		{
			return projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELDS, queryElement, true, BralemexSchema.GetNewGeneratedId);
		}

		/// <summary>
		/// Creates a new structure:query element with a search:searchFields element.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="queryElement"></param>
		/// <param name="name"></param>
		public IXmlElement CreateSearchFieldToQuery(IProjectConfiguration projectConfiguration, IXmlElement queryElement, string name)
		{
			// An existing searchFields element is reused, and a new one is created only when
			// absent.
			IXmlElement searchFields = queryElement.Children.FirstOrDefault(x => string.Equals(x.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELDS));
			if (searchFields == null)
			{
				searchFields = CreateSearchFieldsElement(projectConfiguration, queryElement);
			}
			IXmlElement searchField = projectConfiguration.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD, searchFields, true, BralemexSchema.GetNewGeneratedId);
			searchField.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD, name);
			return searchField;
		}

		/// <summary>
		/// Gets the index at which the layer is inserted, or null when the layer is already present.
		/// </summary>
		/// <param name="projectConfig"></param>
		/// <param name="element"></param>
		/// <param name="layerId"></param>
		/// <param name="isFeatureService"></param>
		/// <param name="layerIdentifiersBeforeAdded"></param>
		private int? GetInsertIndex(IProjectConfiguration projectConfig, IXmlElement element, string layerId, bool isFeatureService, List<string> layerIdentifiersBeforeAdded)
		{
			// Which reference attribute is compared depends on this flag. When the document uses
			// feature layers in its layer mapping, the plain layer-id reference is used even for
			// feature services, so the same flag is recomputed the same way before every lookup in
			// this class.
			isFeatureService = isFeatureService && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(projectConfig?.XmlModel?.XMLDocument);

			int insertIndex;
			foreach (IXmlElement child in element.Children)
			{
				// A child already pointing at this layer id means the item is present. Null is
				// returned so callers return the parent unchanged and never add a duplicate.
				if (string.Equals(child.GetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, false), layerId))
				{
					return null; //this means the layer has already been added to map
				}
			}

			if (layerIdentifiersBeforeAdded != null)
			{
				insertIndex = 0;
				foreach (IXmlElement child in element.Children)
				{
					string refLayerId = child.GetAttribute(isFeatureService ? BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING : BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, false);
					// Maps each existing child back to its layer identifier, so the new item goes
					// after every child whose identifier was listed as coming before it. A child
					// with no resolvable identifier never stops the scan and is counted as
					// preceding.
					string layerIdentifier = new BralemexSchemaGisServicesService().GetLayerIdFromRefLayerId(projectConfig.XmlModel.XMLDocument, refLayerId);
					// The scan stops at the first child whose identifier is known and not in the
					// list, and the new item is inserted there. Example: the children resolve to
					// A, B, C and the list holds A and B, so the index becomes 2 and the new item
					// lands before C.
					if (!layerIdentifiersBeforeAdded.Contains(layerIdentifier) && !string.IsNullOrEmpty(layerIdentifier))
					{
						break;
					}
					insertIndex++;
				}
			}
			else
			{
				// Without an ordering list the index is one past the child count, which places the
				// new item after all existing children.
				insertIndex = element.Children.Count() + 1;
			}
			return insertIndex;
		}

		// ReSharper disable once MethodTooLong
		public int AddAllLayers(IProjectConfiguration configuration, IXmlElement filterLayerList, string layerElementName, Func<string, bool?> isGrouplayer, string projectLanguage)
		{
			if (filterLayerList == null)
			{
				return 0;
			}
			// This is read from the filter list's own document rather than from the configuration.
			bool isFeatureLayersInLayerMapping = new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(filterLayerList.OwnerDocument);
			bool? removeFeatureLayer = true;
			bool? limitType = false;
			bool canIgnoreLimitingType = false;

			if (string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE_EDITING)
			  || string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE))
			{
				limitType = true;
				removeFeatureLayer = false;
			}

			if (string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE))
			{
				limitType = true;
				removeFeatureLayer = true;
			}

			// The non-short-circuit '&' evaluates both sides, which gives the same result as '&&'
			// here because both are plain bools.
			if (string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_LAYER) & isFeatureLayersInLayerMapping)
			{
				limitType = false;
				removeFeatureLayer = null;
			}
			// Because this is always true, group layers are always skipped below.
			canIgnoreLimitingType = true;
			// Only mapping ids that have no element yet with either reference attribute are added.
			// This keeps repeated runs from adding duplicates.
			List<Tuple<string, IXmlElement>> layerIdsToAdd = new BralemexSchemaGisServicesService().GetAllLayerIdMappingIds(filterLayerList.OwnerDocument, removeFeatureLayer, limitType)
				.Where(x => filterLayerList.EvaluateXPathSingleElement(".//" + layerElementName + "[@" + BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING + "='" + x.Item1 + "']") == null &&
									 filterLayerList.EvaluateXPathSingleElement(".//" + layerElementName + "[@" + BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING + "='" + x.Item1 + "']") == null)
				.ToList();
			layerIdsToAdd.Where(x =>
				{
					if (canIgnoreLimitingType)
					{
						bool? isGroupLayer = isGrouplayer(x.Item1);
						return isGroupLayer != true;
					}
					return true;
				}).ToList().ForEach(x =>
			{
				IXmlElement addedLayer = configuration.BralemexSchema.AddElementToParentWithSubElementsAndResources(configuration.XmlModel, layerElementName, filterLayerList, true, ProjectconfigurationType.WOProject);
				// The feature reference is written only for feature-service tables when the
				// document does not use feature layers in mapping.
				if (removeFeatureLayer == false && !isFeatureLayersInLayerMapping)
				{
					addedLayer.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING, x.Item1);
				}
				else
				{
					addedLayer.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, x.Item1);
				}

				if (string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE_EDITING)
					|| string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE)
					|| string.Equals(layerElementName, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE))
				{
					new BralemexSchemaResourceService().SetResourceNameFromParentNode(configuration.XmlModel, addedLayer, x.Item2.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER), projectLanguage, BralemexSchemaConstants.ATTRIBUTE_TABLE_NAME, false);
				}
			});

			// The count is taken before group layers are filtered out, so it can be higher than
			// the number of elements actually added.
			return layerIdsToAdd.Count;
		}
	}
}
