/*
 * Adds the map layers or services chosen as targets to each checked element under a rep-models
 * element. DoAction first refuses the action if that parent holds a search rep-model without an
 * external call id. It then applies every target to every checked element: layer targets recreate
 * their layer path under the element through AddLayerToRepModelRecursive, and other targets add
 * their whole service. Layer targets are processed in ascending depth of their layer path.
 * AddLayerToRepModelRecursive walks up to the root layer, anchors it under a layer grouping below
 * the child that references the map service, and inserts each layer after its preceding siblings.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixvetia.ArcGisApi.Model;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Exceptions;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex;
    using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
    using Ixvetia.XmlModel.Bralemex.Service;
    using System.Xml;
    using Ixvetia.Shared.NotificationService;
    using Caliburn.Micro;
    using Ixvetia.XmlModel.Model.Properties;

    public class CheckElementHandlerSelectMapViews : BaseCheckElementHandler
    {
        public CheckElementHandlerSelectMapViews(Func<List<CheckElementServiceTargetElement>> getTargetElements, Func<IXmlElement, bool> isElementCheckableFilter= null)
            : base(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CHECKELEMENTS"),
                "RIBBONBAR_EDIT_TAB_MAPS_GROUP_REPMODELS", true, getTargetElements, isElementCheckableFilter)
        {
        }

        public override void DoAction(INotificationService notificationService, IEventAggregator eventAggregator, ConfigurationProfile configurationProfile,
            IProjectConfiguration projectConfig, List<CheckElementServiceTargetElement> targetElements,
            List<XmlTreeModelElement> checkedElements)
        {
            // With no checked elements nothing happens; the steps below rely on at least one being
            // present.
            if (checkedElements.Count <= 0)
            {
                return;
            }
            
            XmlTreeModelElement firstTreeChild = checkedElements.FirstOrDefault();

            // The parent of the first checked element is taken as the rep-models container for the
            // whole action.
            IXmlElement repModelsModels = firstTreeChild?.ParentElement?.Element;
            
            //Der Hintergrund ist: Die SearchRepModelsModels ohne ID sind diejenige, die als Quelle dienen! Das ist die einzige Verbindung!
            if (repModelsModels.Children.Any(c =>
                string.Equals(c.Name, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL) &&
                !c.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID)))
            {
                // Throwing here stops the action before any element is added, so the tree is left
                // unchanged.
                throw new GuiException (GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_TO_REPMODEL_NO_ID"));
            }
            
            // Non-layer targets sort first with key -1, then layers by path length, e.g. a root
            // layer with length 1 comes before its sub-layer with 2; each target is then applied
            // to every checked element in turn.
            targetElements.OrderBy(e => (e as CheckElementServiceTargetElementLayer)?.Layer.TotalPath.Count ?? -1).ToList().ForEach(
                targetElement => checkedElements.ForEach(ce =>
                {
                    var targetElementSelectable = (targetElement as CheckElementServiceTargetElementLayer);

                    // The service id is computed for every target but is only used when the target
                    // is not a layer.
                    String targetElementServiceId = new BralemexSchemaCreateGisServicesService().GetServiceId(targetElement.XmlElement);
                    
                    if (targetElementSelectable != null)
                    {
                        //Rekursion! muss auch alle vorher in der Oberfläche erzeugten Layer erzeugen..
                        this.AddLayerToRepModelRecursive(configurationProfile, projectConfig,  ce, targetElementSelectable.Layer, targetElementSelectable.Map, targetElementSelectable.MapServiceElement, targetElementSelectable.MapServiceId);
                        
                        // Returning here only ends the current target and element pair; the
                        // ForEach carries on with the next pair.
                        return;
                    }

                    if (targetElementServiceId != null)
                    {
                        new BralemexSchemaCreateGisServicesService().AddServiceToRepModel(projectConfig.BralemexSchema,   projectConfig.XmlModel, ce.Element, targetElementServiceId, true);
                        return;
                    }

                    // Reached when a target is neither a layer nor resolvable to a service id; it
                    // warns but does not stop the remaining pairs.
                    notificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_TO_REPMODEL_NO_SERVICEID"));
                }));

            //Bespoke event notification needs to be published for this specific action:
            if (firstTreeChild?.ParentElement?.Element != null)
            {
                // Published once for the shared parent after all pairs are handled, not once per
                // added element.
                EventHelper.PublishElementChanged(firstTreeChild?.ParentElement?.Element, projectConfig, eventAggregator);
            }
        }

        public override bool IsElementCheckable(XmlTreeModelElement element, Func<IXmlElement, bool> checkableFilter)
        {
            // Only children of a rep-models element are checkable; the base filter is applied
            // after this test.
            if (BralemexSchemaElementService.IsRepModels(element?.ParentElement?.Element?.Name) == false)
            {
                return false;
            }
            return base.IsElementCheckable(element, checkableFilter);
        }

        /// <summary>
        /// Returns the XML element for the layer under the rep model, creating its ancestors first,
        /// or null when the rep model has no child referencing the map service.
        /// </summary>
        public IXmlElement AddLayerToRepModelRecursive(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfig, XmlTreeModelElement repModel, BaseLayer layer, Map m, IXmlElement mapServiceElement,
            string serviceId)
        {
            IXmlElement parentXmlElementToBeAddedto = null;

            // Recursion reaches the parent layers first, so each parent's element exists before
            // its child is added; e.g. for the path A > B > C, A goes under the layer grouping,
            // then B under A, then C under B.
            if (layer.GetParentLayer(m) != null)
            {
                parentXmlElementToBeAddedto = AddLayerToRepModelRecursive(configurationProfile, projectConfig, repModel, layer.GetParentLayer(m), m, mapServiceElement, serviceId);
            }
            else
            {
                // At root level the anchor is the rep-model child whose map-service reference
                // equals serviceId.
                parentXmlElementToBeAddedto =
                    repModel.Element.Children.FirstOrDefault(c =>
                        string.Equals(
                            c.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), serviceId));

                if(parentXmlElementToBeAddedto == null)
                {
                    return null;
                }

                // A layer grouping element with a generated id is added beneath that child, and
                // the root layer is placed under it.
                parentXmlElementToBeAddedto = projectConfig.XmlModel.AddElementToParent(
                    BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING, parentXmlElementToBeAddedto, true, 
                    (xmlModel, elementName) => BralemexSchema.GetNewGeneratedId(xmlModel, elementName));
            }

            if (parentXmlElementToBeAddedto == null)
            {
                return null;
            }

            IXmlElement layerMapping;
            

        // The layer mapping for this service and layer comes back through the out parameter; its
        // id decides below whether the layer is already present.
        new BralemexSchemaGisServicesService().AddXmlLayerMapping(
                configurationProfile.ProjectLanguage, projectConfig.BralemexSchema,
                projectConfig.XmlModel,
                serviceId, layer.LayerIdentifier,
                layer.IsStandaloneTable, layer.IsGroupLayer, layer.IsAnnotationLayer, out layerMapping);

            string id = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(layerMapping);
            
            // A child matching the mapping id by either the reference or the mapping attribute is
            // reused, so repeated calls do not duplicate a layer; an empty id matches nothing.
            var existingLayer = parentXmlElementToBeAddedto.Children.FirstOrDefault(c =>
                !string.IsNullOrEmpty(id) && (string.Equals(c.GetAttribute(
                    BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING), id) || string.Equals(c.GetAttribute(
                    BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING), id)));

            if (existingLayer != null)
            {
                return existingLayer;
            }

            // QD change (22-03-2021): add all "LayerGroupMapping" layers BEFORE this new layer here.
            // Without this, the display order gets WRONG!
            List<string> layerBefore = new List<string>();
            // Collects the identifiers of preceding siblings at every level up to the root;
            // Distinct below drops repeats.
            this.AddLayersBefore(m, layer, layerBefore);

            var element = new BralemexSchemaLayerLayerGroupService().AddLayer(configurationProfile, projectConfig,
                layer.IsGroupLayer, parentXmlElementToBeAddedto, layer.DisplayName, layer.Visibility, layer.Expanded,
                layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING), new Dictionary<string, string>(), false, false, false, layerBefore.Distinct().ToList());

            return element;
        }

        private void AddLayersBefore(Map m, BaseLayer layer, List<string> layerBefore)
        {
            // Ends the recursion after the root level, since a root layer's parent is null.
            if (layer == null) return;
            var l = layer?.GetParentLayer(m);
            // Siblings are the parent's children or, for a root layer, the map's root layers.
            var layers = l != null ? l.GetChildLayer(m, true) : layer.GetRootLayers(m);

            foreach (var l2 in layers)
            {
                // Only the layers listed before this one are collected, e.g. siblings X, Y, layer,
                // Z yield X and Y.
                if (l2 == layer) break;
                layerBefore.Add(l2.LayerIdentifier);
            }

            AddLayersBefore(m, l, layerBefore);
        }

    }
}
