/*
 * Builds and saves the edit-layer configuration for map layers, standalone tables and WFS feature
 * types in the project XML document held by ProjectConfiguration.XmlModel. GetExisting* turns
 * layer and feature-type mappings into EditLayerElement candidates, and
 * GetNotAlreadyExistingLayersFromRestToLayers adds candidates for the remaining layers of the
 * connected map. CreateEditLayerXmlElementWrapper produces the working element, either a deep
 * clone of an existing edit layer or a new element. The GetAvailable* methods read that element
 * through editLayer.XmlElementWrapper, so the wrapper must be in place before they run.
 * FinishWizard then inserts the element into the document, or swaps it in for the existing one,
 * and publishes a ReloadXmlChildrenEvent.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using static Ixvetia.Globalisation.Constants;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.XmlAdapter.History.Events;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XmlModel.Model;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Service
{
    public class EditLayersWizardService
    {
        /// <summary>
        /// There are three families of element names: layer, table and WFS. Each family has an
        /// edit-layer element, a reference attribute that points to the mapped layer, an actions
        /// container and an action element.
        /// </summary>
        public static readonly string LAYER_EDITLAYER_NODE = "EDITLAYER";
        public static readonly string LAYER_EDITLAYER_LAYER_REF_ATTRIBUTE = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING;
        public static readonly string LAYER_EDITACTIONS_NODE = "EDITACTIONS";
        public static readonly string LAYER_EDITACTION_NODE = "EDITACTION";

        public static readonly string TABLE_EDITLAYER_NODE = "TABLE_ARCGIS_FEATURESERVICE_EDITING";

        /// <summary>
        /// Table edit layers use the same reference attribute as layer edit layers.
        /// CreateTableEditLayerXmlElement and CreateLayerEditLayerXmlElement therefore write the
        /// layer id under the same attribute name.
        /// </summary>
        public static readonly string TABLE_EDITLAYER_LAYER_REF_ATTRIBUTE = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING;
        public static readonly string TABLE_EDITACTIONS_NODE = "EDITACTIONS_TABLE_ARCGIS";
        public static readonly string TABLE_EDITACTION_NODE = "EDITACTION_TABLE_ARCGIS";

        public static readonly string WFS_EDITLAYER_NODE = "EDITLAYER_WFS";
        /// <summary>
        /// Unlike the other two families, the WFS reference attribute is a literal.
        /// CreateWfsEditLayerXmlElement stores the value read from the mapping's ATTRIBUTE_ID_TABLE
        /// under this name.
        /// </summary>
        public static readonly string WFS_EDITLAYER_LAYER_REF_ATTRIBUTE = "ref_id_table";
        public static readonly string WFS_EDITACTIONS_NODE = "EDITACTIONS_WFS";
        public static readonly string WFS_EDITACTION_NODE = "EDITACTION_WFS";

        /// <summary>
        /// action_name is both the lookup key for existing action elements and the schema attribute
        /// whose string enumeration lists the allowed actions.
        /// </summary>
        public static readonly string EDITACTION_ATTRIBUTE = "action_name";
        public static readonly string EDITACTION_DEFAULT_ATTRIBUTE = "default_action";

        public static readonly string INPUTFIELDLIST = "INPUTFIELDLIST";
        public static readonly string INPUTFIELD = "INPUTFIELD";

        public static readonly string SNAPLAYERS = "SNAPLAYERS";
        public static readonly string SNAPLAYER = "SNAPLAYER";

        private BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

        private BralemexSchemaLayerLayerGroupService BralemexSchemaLayerLayerGroupService { get; set; }

        /// <summary>
        /// Supplies the XML document, the XSD model and the schema helper used by nearly every
        /// method. Elements created here belong to its XMLDocument.
        /// </summary>
        private IProjectConfiguration ProjectConfiguration { get; set; }

        private ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// FinishWizard publishes its reload event on this aggregator, on the UI thread.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        public EditLayersWizardService(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, BralemexSchemaGisServicesService bralemexSchemaGisServicesService, BralemexSchemaLayerLayerGroupService bralemexSchemaLayerLayerGroupService, IEventAggregator eventAggregator)
        {
            this.BralemexSchemaGisServicesService = bralemexSchemaGisServicesService;
            this.BralemexSchemaLayerLayerGroupService = bralemexSchemaLayerLayerGroupService;
            this.ProjectConfiguration = projectConfiguration;
            this.ConfigurationProfile = configurationProfile;
            this.EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Only mappings that carry ATTRIBUTE_ID_TABLE are considered. A mapping is dropped when
        /// GetWfsLayerFromFeatureTypeMapping returns null, which happens when the id is missing or
        /// no map layer matches.
        /// </summary>
        public List<EditLayerElement> GetExistingWfsFeatureTypeMappingToLayers(IXmlModel xmlModel, List<IXmlElement> existingMapping, Map m)
        {
            List<EditLayerElement> result = new List<EditLayerElement>();

            existingMapping
                .Where(l => l.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_TABLE))
                .ToList()
                .ForEach(mapping =>
                {
                    EditLayerElement layer = GetWfsLayerFromFeatureTypeMapping(xmlModel, m, mapping);
                    if (layer != null)
                    {
                        result.Add(layer);
                    }
                });

            return result;
        }

        /// <summary>
        /// Only mappings that carry ATTRIBUTE_LAYER_IDENTIFIER are considered. Mappings whose layer
        /// id cannot be resolved, or whose layer is absent from the map, are left out.
        /// </summary>
        public List<EditLayerElement> GetExistingLayerMappingToLayers(IXmlModel xmlModel, List<IXmlElement> existingMapping, Map m)
        {
            List<EditLayerElement> result = new List<EditLayerElement>();

            existingMapping
                .Where(l => l.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER))
                .ToList()
                .ForEach(mapping =>
                {
                    EditLayerElement layer = GetLayerFromLayerMapping(xmlModel, m, mapping);
                    if (layer != null)
                    {
                        result.Add(layer);
                    }
                });

            return result;
        }

        /// <summary>
        /// Annotation sublayers and group layers are skipped. A map layer is also skipped when a
        /// current candidate's LayerId matches its LayerIdentifier, ignoring case, so a current
        /// "Roads" excludes a map layer "ROADS". Each remaining layer becomes a candidate with no
        /// mapping and no existing element.
        /// </summary>
        public List<EditLayerElement> GetNotAlreadyExistingLayersFromRestToLayers(List<EditLayerElement> currentLayers, IXmlModel xmlModel, Map map)
        {
            List<EditLayerElement> result = new List<EditLayerElement>();

            map.Layers
                .Where(l => !l.IsAnnotationSubLayer)
                .Where(l => !l.IsGroupLayer)
                .Where(layer => !currentLayers.Concat(result).Any(l => string.Equals(l.LayerId, layer.LayerIdentifier, System.StringComparison.InvariantCultureIgnoreCase)))
                .ToList()
                .ForEach(layer => result.Add(GetLayerFromConnectedLayer(xmlModel, layer)));

            return result;
        }

        public List<IAttributeContainerViewModel> GetAttributeAndResourceViewModels(IXmlElement element, IEnumerable<string> filter)
        {
            // Attributes come straight from the element's schema. Resources are child element
            // types whose own possible children include the search-resource element, taken once
            // per name.
            SchemaElementNode schemaElement = ProjectConfiguration.XsdModel.GetSchemaElementFromNode(element);

            // Get Resource-Models
            var resources = schemaElement.PossibleChildren
                .Where(x => filter == null || filter.Any(f => f.Equals(x.Name, System.StringComparison.InvariantCultureIgnoreCase)))
                .Where(c => c.PossibleChildren.Any(cc => string.Equals(cc.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)))
                .Select(r => r.Name)
                .Distinct()
                .Select(t => new ResourceNodeViewModel(ConfigurationProfile, null, null, new List<IXmlElement>() { element }, ProjectConfiguration, t));

            // Get Attribute-Models
            var attributes = schemaElement.Attributes
                .Where(x => filter == null || filter.Any(f => f.Equals(x.GetName(), System.StringComparison.InvariantCultureIgnoreCase)))
                .Select(a => new AttributeNodeViewModel(ConfigurationProfile, ProjectConfiguration, null, null, new List<IXmlElement>() { element }, a, false));

            // With no filter, the result lists all attributes first and then all resources.
            IEnumerable<IAttributeContainerViewModel> allItems = new List<IAttributeContainerViewModel>(attributes).Concat(resources);

            if (filter != null)
            {
                // With a filter, the output follows the filter's order and has one entry per
                // filter name, matched on AttributeName ignoring case. A name with no match gives
                // a null entry at its position.
                return filter.Select(x => allItems.FirstOrDefault(r => r.AttributeName.Equals(x, System.StringComparison.InvariantCultureIgnoreCase))).ToList();
            }

            return allItems.ToList();
        }

        /// <summary>
        /// An existing element takes precedence over the WFS and table checks. The wizard edits a
        /// clone of it, and the original stays in the document until FinishWizard swaps it out.
        /// </summary>
        public IXmlElement CreateEditLayerXmlElementWrapper(EditLayerElement editLayer)
        {
            IXmlElement element = null;

            if (editLayer.ExistingXmlElement != null)
            {
                // The clone is deep, so edit actions, input fields and snap layers are copied
                // along and can be changed without touching the document.
                element = editLayer.ExistingXmlElement.CloneNode(true);
            }
            else if (editLayer.IsWfsLayer)
            {
                element = CreateWfsEditLayerXmlElement(editLayer);
            }
            else if (editLayer.IsTableLayer)
            {
                element = CreateTableEditLayerXmlElement(editLayer);
            }
            else
            {
                element = CreateLayerEditLayerXmlElement(editLayer);
            }
            // Doing this here lets every wizard do this for each result not only the last specific one
            ProjectConfiguration.BralemexSchema.SetResourceElementsToDefaultLocaleInElementRecursive(element);

            return element;
        }

        /// <summary>
        /// The branch depends on ExistingXmlElement. A new edit layer is added under
        /// WEBGIS/LAYERCONFIG/EDITLAYERS, and any missing part of that chain is created first. An
        /// existing edit layer is replaced at the same position by the edited clone.
        /// </summary>
        public void FinishWizard(EditLayerElement editLayer)
        {
            if (editLayer.ExistingXmlElement == null)
            {
                // Only the highest newly created node is reported. For example, if WEBGIS exists
                // but LAYERCONFIG is missing, the event names WEBGIS as parent and LAYERCONFIG as
                // child. If nothing had to be created, the event names the new edit layer under
                // EDITLAYERS.
                ReloadXmlChildrenEvent evt = null;

                // Create a WEBGIS-Node or use the already existing one
                var xmlWebGis = this.GetOrCreateXmlElement(ProjectConfiguration.XmlModel.XMLDocument.DocumentElement, "WEBGIS", null);
                // GetOrCreateXmlElement has already attached the new node to its parent. This step
                // fills in the child elements the schema requires.
                if (xmlWebGis.Item2)
                {
                    ProjectConfiguration.XmlModel.CreateMinimumSubElementModel(xmlWebGis.Item1, BralemexSchema.GetNewGeneratedId, null);
                    evt = new ReloadXmlChildrenEvent(ProjectConfiguration.XmlModel.XMLDocument.DocumentElement, xmlWebGis.Item1);
                }

                // Create a LAYERCONFIG-Node or use the already existing one
                var xmlLayerConfig = this.GetOrCreateXmlElement(xmlWebGis.Item1, "LAYERCONFIG", null);
                if (xmlLayerConfig.Item2)
                {
                    ProjectConfiguration.XmlModel.CreateMinimumSubElementModel(xmlLayerConfig.Item1, BralemexSchema.GetNewGeneratedId, null);
                    if (evt == null)
                    {
                        evt = new ReloadXmlChildrenEvent(xmlWebGis.Item1, xmlLayerConfig.Item1);
                    }
                }

                // Create a EDITLAYERS-Node or use the already existing one
                var xmlEditLayers = this.GetOrCreateXmlElement(xmlLayerConfig.Item1, "EDITLAYERS", null);
                if (xmlEditLayers.Item2)
                {
                    ProjectConfiguration.XmlModel.CreateMinimumSubElementModel(xmlEditLayers.Item1, BralemexSchema.GetNewGeneratedId, null);
                    if (evt == null)
                    {
                        evt = new ReloadXmlChildrenEvent(xmlLayerConfig.Item1, xmlEditLayers.Item1);
                    }
                }

                // Do this after creation of parent tree ( because of getting addable position of element )
                var possiblePosition = ProjectConfiguration.XmlModel.GetAddablePosition(xmlEditLayers.Item1, null, editLayer.XmlElementWrapper.XmlElement.Name, true);
                // The position's Value is read directly. This relies on GetAddablePosition finding
                // a place under EDITLAYERS for this element name, unlike GetOrCreateXmlElement,
                // which falls back to -1.
                int insertionIndex = possiblePosition.Value;

                xmlEditLayers.Item1.AddChildElement(editLayer.XmlElementWrapper.XmlElement, insertionIndex);
                if (evt == null)
                {
                    evt = new ReloadXmlChildrenEvent(xmlEditLayers.Item1, editLayer.XmlElementWrapper.XmlElement);
                }

                EventAggregator.PublishOnUIThreadAsync(evt);
            }
            else
            {
                // Get the inserted position
                int index = editLayer.ExistingXmlElement.GetPositionOfElementInParent();

                // Replace the existing instance of the element
                var parent = editLayer.ExistingXmlElement.Parent;
                // The position is taken before removal, so the replacement lands in the same slot
                // and sibling order is kept.
                parent.RemoveChildAt(index);
                parent.AddChildElement(editLayer.XmlElementWrapper.XmlElement, index);

                // Fire an event to inform others of the change
                var evt = new ReloadXmlChildrenEvent(parent, editLayer.XmlElementWrapper.XmlElement);
                EventAggregator.PublishOnUIThreadAsync(evt);
            }
        }

        /// <summary>
        /// Like the table and WFS variants below, this returns the actions container of the working
        /// element. A missing container is created and attached to that element as a side effect.
        /// </summary>
        public IXmlElement GetLayerEditActionsElement(EditLayerElement editLayer)
        {
            return GetOrCreateXmlElement(editLayer.XmlElementWrapper.XmlElement, LAYER_EDITACTIONS_NODE, null).Item1;
        }

        public IXmlElement GetTableEditActionsElement(EditLayerElement editLayer)
        {
            return GetOrCreateXmlElement(editLayer.XmlElementWrapper.XmlElement, TABLE_EDITACTIONS_NODE, null).Item1;
        }

        public IXmlElement GetWfsEditActionsElement(EditLayerElement editLayer)
        {
            return GetOrCreateXmlElement(editLayer.XmlElementWrapper.XmlElement, WFS_EDITACTIONS_NODE, null).Item1;
        }

        public List<EditActionWrapper> GetAvailableLayerEditActions(EditLayerElement editLayer)
        {
            // Table layers use the table action element names even when they are reached through
            // the layer entry point.
            if (editLayer.IsTableLayer)
            {
                return GetAvailableTableEditActions(editLayer);
            }
            return GetAvailableEditActions(GetLayerEditActionsElement(editLayer), LAYER_EDITACTION_NODE);
        }

        public List<EditActionWrapper> GetAvailableTableEditActions(EditLayerElement editLayer)
        {
            return GetAvailableEditActions(GetTableEditActionsElement(editLayer), TABLE_EDITACTION_NODE);
        }

        public List<EditActionWrapper> GetAvailableWfsEditActions(EditLayerElement editLayer)
        {
            return GetAvailableEditActions(GetWfsEditActionsElement(editLayer), WFS_EDITACTION_NODE);
        }

        /// <summary>
        /// One wrapper is returned for each non-shape field of the layer. Fields that already have
        /// an INPUTFIELD under INPUTFIELDLIST are enabled and reuse that element. Other fields get
        /// a new, detached INPUTFIELD that is handed to the wrapper together with the list element.
        /// </summary>
        public List<EditLayerInputFieldWrapper> GetAvailableInputFields(EditLayerElement editLayer)
        {
            List<EditLayerInputFieldWrapper> result = new List<EditLayerInputFieldWrapper>();
            IXmlElement inputFieldsElement = GetOrCreateXmlElement(editLayer.XmlElementWrapper.XmlElement, INPUTFIELDLIST, null).Item1;

            var existingInputFieldElements = editLayer.ExistingXmlElement?.SearchChildrenByNameBreadthFirst(INPUTFIELD);
            // Existing input fields are keyed by their inputfield attribute. ToDictionary throws
            // if two of them share the same value.
            var existingInputfieldElementMap = inputFieldsElement.Children.Where(x => string.Equals(x.Name, INPUTFIELD)).ToDictionary(x => x.GetAttribute("inputfield")) ?? new Dictionary<string, IXmlElement>();

            // The fields come from the first of these layer types that the layer actually is. Any
            // other layer type leaves layerFields null and gives an empty result.
            var layerFields = ((editLayer.Layer as FeatureLayer)?.Fields)
                ?? ((editLayer.Layer as WfsLayer)?.Fields)
                ?? ((editLayer.Layer as JdbcTable)?.Fields)
                ?? (editLayer.Layer as StandaloneTableLayer)?.Fields;

            if (layerFields == null) return result;
            var restFields = layerFields.Where(field => !field.IsAnyShapeField);

            if (restFields == null) return result;
            restFields.ToList().ForEach(field =>
            {
                IXmlElement xmlElement = null;
                bool isEnabled = false;

                // Reuse existing Element or create a new one
                if (existingInputfieldElementMap.ContainsKey(field.Name))
                {
                    xmlElement = existingInputfieldElementMap[field.Name];
                    isEnabled = true;
                }
                else
                {
                    xmlElement = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(INPUTFIELD);
                    xmlElement.SetAttribute("inputfield", field.Name);
                    // A new element gets its own generated id_inputfield. Nothing adds it to
                    // inputFieldsElement here.
                    xmlElement.SetAttribute("id_inputfield", ProjectConfiguration.XmlModel.GetNewGeneratedId(string.Empty));
                }

                EditLayerInputFieldWrapper wrapper = new EditLayerInputFieldWrapper(xmlElement, inputFieldsElement, this);
                wrapper.IsEnabled = isEnabled;
                result.Add(wrapper);
            });

            return result;
        }

        /// <summary>
        /// Offers every normal layer in the document that a SNAPLAYER may reference as a snap
        /// target. Targets already listed under SNAPLAYERS come back enabled with their existing
        /// element. The result is sorted by layer name.
        /// </summary>
        public List<EditLayerSnapLayerWrapper> GetAvailableSnapLayers(EditLayerElement editLayer)
        {
            // Get the possible connection-points for this type of element
            var mappingToLayerIDSchemaAttributes = ProjectConfiguration.XsdModel.GetSchemaElementByName(SNAPLAYER).Attributes.FirstOrDefault(x => x.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING));
            // Candidates are the key-ref targets of SNAPLAYER's layer-mapping attribute across the
            // whole document. Because of the comparison with true, a null ProjectConfiguration or
            // decorator excludes every target.
            var availableSnapLayerConnectionPoints = ProjectConfiguration.XmlModel.GetKeyRefTargets(ProjectConfiguration.XmlModel.XMLDocument.DocumentElement, mappingToLayerIDSchemaAttributes)
                    .Where(x => ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerNormalLayer(x.TargetAttribute?.Value, false) == true)
                    .Select(key =>
                    {
                        // The display name is built for the current UI language and the project
                        // language, and it becomes the wrapper's LayerName that the result is
                        // sorted by.
                        string targetElementName = this.ProjectConfiguration.BralemexSchema.GenerateKeyName(
                            this.ProjectConfiguration,
                            key.TargetElement,
                            GlobalisationSettings.Instance.Language,
                            this.ConfigurationProfile.ProjectLanguage
                        );

                        return new MultiProjectNamedReferencedKeyRefTarget(this.ProjectConfiguration.WOProjectID, targetElementName, key);
                    });

            List<EditLayerSnapLayerWrapper> result = new List<EditLayerSnapLayerWrapper>();
            IXmlElement snapLayersElement = GetOrCreateXmlElement(editLayer.XmlElementWrapper.XmlElement, SNAPLAYERS, null).Item1;
            // Existing snap layers are keyed by their layer-mapping reference, the same value as
            // each target's RefID. Duplicate references would make ToDictionary throw.
            var existingSnapLayerElementsMap = snapLayersElement.Children.Where(x => string.Equals(x.Name, SNAPLAYER)).ToDictionary(x => x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING)) ?? new Dictionary<string, IXmlElement>();

            foreach (var connectionPoint in availableSnapLayerConnectionPoints)
            {
                var connectionPointName = connectionPoint.Name;
                IXmlElement xmlElement = null;
                bool isEnabled = false;

                // Reuse existing Element or create a new one
                if (existingSnapLayerElementsMap.ContainsKey(connectionPoint.RefID))
                {
                    xmlElement = existingSnapLayerElementsMap[connectionPoint.RefID];
                    isEnabled = true;
                }
                else
                {
                    // New snap layer elements get the target reference and a generated
                    // id_snaplayer but stay detached. They are handed to the wrapper together with
                    // the SNAPLAYERS element.
                    xmlElement = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(SNAPLAYER);
                    xmlElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, connectionPoint.RefID);
                    xmlElement.SetAttribute("id_snaplayer", ProjectConfiguration.XmlModel.GetNewGeneratedId(string.Empty));
                }

                EditLayerSnapLayerWrapper wrapper = new EditLayerSnapLayerWrapper(xmlElement, snapLayersElement, connectionPointName, this);
                wrapper.IsEnabled = isEnabled;
                result.Add(wrapper);
            }

            return result.OrderBy(x => x.LayerName).ToList();
        }

        /// <summary>
        /// Returns the first child of the parent named node that also passes filter, together with
        /// false. If there is none, it creates the element, sets its resources to the default
        /// locale, attaches it to the parent and returns true. With a null parent, the new element
        /// stays detached.
        /// </summary>
        private System.Tuple<IXmlElement, bool> GetOrCreateXmlElement(IXmlElement wrapperParent, string node, System.Predicate<IXmlElement> filter)
        {
            bool newCreated = false;
            IXmlElement searchElement = null;

            if (wrapperParent != null)
            {
                searchElement = wrapperParent.Children.Where(x => string.Equals(x.Name, node) && (filter == null || filter(x))).FirstOrDefault();
            }

            if (searchElement != null)
            {
                return new System.Tuple<IXmlElement, bool>(searchElement, false);
            }

            // Create a new element if missing
            if (searchElement == null)
            {
                searchElement = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(node);
                // Doing this here lets every wizard do this for the wrapper elements
                ProjectConfiguration.BralemexSchema.SetResourceElementsToDefaultLocaleInElementRecursive(searchElement);
                newCreated = true;
            }

            // Insert the element
            if (wrapperParent != null)
            {
                var possiblePosition = ProjectConfiguration.XmlModel.GetAddablePosition(wrapperParent, wrapperParent, node, true);
                // When the schema gives no position, -1 is passed to AddChildElement.
                wrapperParent.AddChildElement(searchElement, possiblePosition ?? -1);
            }

            return new System.Tuple<IXmlElement, bool>(searchElement, newCreated);
        }

        /// <summary>
        /// Builds one wrapper for every value allowed by the schema enumeration on action_name of
        /// editactionNode. Values that already have an element are enabled. Existing elements whose
        /// action_name is not in the enumeration get no wrapper.
        /// </summary>
        private List<EditActionWrapper> GetAvailableEditActions(IXmlElement parentElement, string editactionNode)
        {
            // Existing actions are keyed by action_name, so two elements with the same action name
            // would make ToDictionary throw.
            var existingActionsMap = parentElement.Children.Where(x => string.Equals(x.Name, editactionNode)).ToDictionary(x => x.GetAttribute(EDITACTION_ATTRIBUTE));

            return ((ProjectConfiguration.XsdModel.GetSchemaElementByName(editactionNode).Attributes
                                .FirstOrDefault(n => n.GetName().Equals(EDITACTION_ATTRIBUTE, System.StringComparison.InvariantCultureIgnoreCase))
                                .Restriction as SchemaRestrictionString).StringEnums)
                .Select(actionName =>
                {
                    IXmlElement element = null;
                    bool isEnabled = false;

                    // Reuse existing Element or create a new one
                    if (existingActionsMap.ContainsKey(actionName))
                    {
                        element = existingActionsMap[actionName];
                        isEnabled = true;
                    }
                    else
                    {
                        // A new action element carries only its action name and is not attached to
                        // parentElement here.
                        element = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(editactionNode);
                        element.SetAttribute(EDITACTION_ATTRIBUTE, actionName);
                    }

                    EditActionWrapper wrapper = new EditActionWrapper(element, parentElement, EDITACTION_ATTRIBUTE, EDITACTION_DEFAULT_ATTRIBUTE, false);
                    wrapper.IsEnabled = isEnabled;
                    return wrapper;
                })
                .ToList();
        }

        private EditLayerElement GetFromFeatureTypeMapping(IXmlModel xmlModel, Map m, IXmlElement layerMapping)
        {
            return null;
        }

        private EditLayerElement GetLayerFromLayerMapping(IXmlModel xmlModel, Map m, IXmlElement layerMapping)
        {
            // Whether the mapping is for a feature layer decides how GetLayerIdFromLayerMapping
            // reads the layer id. A null id means the mapping is skipped.
            bool IsFeatureLayer = this.BralemexSchemaGisServicesService.IsFeatureLayerIdMappingElement(layerMapping);
            var layerId = this.BralemexSchemaGisServicesService.GetLayerIdFromLayerMapping(layerMapping, IsFeatureLayer);

            if (layerId != null)
            {
                // The map layer is matched on the mapping's layer identifier, ignoring case. It is
                // not matched on the resolved layerId.
                BaseLayer layer = m.Layers.FirstOrDefault(l => string.Equals(l.LayerIdentifier, layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER), System.StringComparison.InvariantCultureIgnoreCase));

                if (layer == null)
                    return null;
                // If editLayer already exists as XmlElement, reuse the existing element
                var editLayerElement = this.BralemexSchemaLayerLayerGroupService.Test(xmlModel, layerId);
                return new EditLayerElement()
                {
                    LayerId = layerId,
                    FriendlyLayerId = this.BralemexSchemaGisServicesService.GetFriendlyNameFromLayerMapping(layerMapping),
                    LayerMappingXmlElement = layerMapping,
                    Layer = layer,
                    ExistingXmlElement = editLayerElement
                };
            }

            return null;
        }

        private EditLayerElement GetWfsLayerFromFeatureTypeMapping(IXmlModel xmlModel, Map m, IXmlElement layerMapping)
        {
            var layerId = layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_TABLE);

            if (layerId != null)
            {
                // If the mapping names a namespace, its URL and prefix are looked up in the
                // document, and the prefix gets a trailing colon. Without a namespace, both stay
                // empty.
                var namespaceId = layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_NAMESPACE);
                string namespaceUrl = string.Empty;
                string namespacePrefix = string.Empty;
                string technicalName = layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME);

                if (!string.IsNullOrEmpty(namespaceId))
                {
                    namespaceUrl = new BralemexSchemaWfsService().GetWfsNamespaceUrlById(xmlModel.XMLDocument, namespaceId);
                    namespacePrefix = new BralemexSchemaWfsService().GetWfsNamespacePrefixById(xmlModel.XMLDocument, namespaceId);
                    namespacePrefix = string.IsNullOrEmpty(namespacePrefix) ? string.Empty : namespacePrefix + ":";
                }

                // A layer matches on both namespace URL and prefixed name, ignoring case. For
                // prefix "ns" and technical name "parcels", the layer needs NameWithNamespace
                // "ns:parcels" and the namespace's URL. Without a namespace, it needs Namespace ""
                // and the name "parcels".
                BaseLayer layer = m.Layers.FirstOrDefault(l => string.Equals((l as WfsLayer).Namespace, namespaceUrl, System.StringComparison.InvariantCultureIgnoreCase) && string.Equals((l as WfsLayer).NameWithNamespace, namespacePrefix + layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME), System.StringComparison.InvariantCultureIgnoreCase));
                if (layer == null)
                {
                    return null;
                }
                // If editLayer already exists as XmlElement, reuse the existing element
                IXmlElement existingEditLayerElement = BralemexSchemaLayerLayerGroupService.Test(xmlModel, layerId);
                return new EditLayerElement()
                {
                    LayerId = layerId,
                    FriendlyLayerId = technicalName,
                    LayerMappingXmlElement = layerMapping,
                    Layer = layer,
                    ExistingXmlElement = existingEditLayerElement
                };
            }

            return null;
        }

        /// <summary>
        /// A candidate taken from the map alone has no mapping element and no existing element, so
        /// CreateEditLayerXmlElementWrapper always builds a new element for it.
        /// </summary>
        private EditLayerElement GetLayerFromConnectedLayer(IXmlModel xmlModel, BaseLayer layer)
        {
            return new EditLayerElement()
            {
                LayerId = layer.LayerIdentifier,
                FriendlyLayerId = GetFriendName(layer),
                Layer = layer
            };
        }

        private IXmlElement CreateWfsEditLayerXmlElement(EditLayerElement editLayer)
        {
            // Search for the schema
            SchemaElementNode schemaElement = ProjectConfiguration.XsdModel.GetSchemaElementNodesByName(WFS_EDITLAYER_NODE).FirstOrDefault() as SchemaElementNode;

            // Create the element
            IXmlElement editLayerXmlElement = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(WFS_EDITLAYER_NODE);
            // The schema's required sub-elements are created before the reference attribute is
            // set.
            ProjectConfiguration.XmlModel.CreateMinimumSubElementModel(editLayerXmlElement, BralemexSchema.GetNewGeneratedId, schemaElement);

            editLayerXmlElement.SetAttribute(WFS_EDITLAYER_LAYER_REF_ATTRIBUTE, editLayer.LayerId);

            return editLayerXmlElement;
        }

        /// <summary>
        /// Unlike the WFS and layer variants, the table element is not filled in from the schema.
        /// It carries only its layer reference.
        /// </summary>
        private IXmlElement CreateTableEditLayerXmlElement(EditLayerElement editLayer)
        {
            // Create the element
            IXmlElement editLayerXmlElement = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(TABLE_EDITLAYER_NODE);
            editLayerXmlElement.SetAttribute(TABLE_EDITLAYER_LAYER_REF_ATTRIBUTE, editLayer.LayerId);

            return editLayerXmlElement;
        }

        private IXmlElement CreateLayerEditLayerXmlElement(EditLayerElement editLayer)
        {
            // Search for the schema
            SchemaElementNode schemaElement = ProjectConfiguration.XsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER).FirstOrDefault() as SchemaElementNode;

            // Create the element
            IXmlElement editLayerXmlElement = ProjectConfiguration.XmlModel.XMLDocument.CreateElement(BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER);
            ProjectConfiguration.XmlModel.CreateMinimumSubElementModel(editLayerXmlElement, BralemexSchema.GetNewGeneratedId, schemaElement);

            editLayerXmlElement.SetAttribute(LAYER_EDITLAYER_LAYER_REF_ATTRIBUTE, editLayer.LayerId);

            return editLayerXmlElement;
        }

        /// <summary>
        /// JdbcTable layers use their display name. Other layers use the last segment of TotalPath.
        /// A null layer or an empty path gives null.
        /// </summary>
        private string GetFriendName(BaseLayer layer)
        {
            JdbcTable jdbcTable = layer as JdbcTable;
            if (jdbcTable != null)
            {
                return jdbcTable?.DisplayName;
            }
            return layer?.TotalPath?.LastOrDefault();
        }
    }
}
