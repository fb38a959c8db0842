using System.Collections.Generic;
using Caliburn.Micro;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using static Ixvetia.Standalone.Shared.Event.EventType;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Service
{
  public class SaveWizardService
  {
    /// <summary>
    /// Save wizard data to the project configuration.
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="configurationProfile"></param>
    /// <param name="projectConfiguration"></param>
    /// <param name="wizardState"></param>
    public void SaveWizard(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, SelectIdentifyLayerWizardState wizardState)
    {
      // Services that are not ArcGisServiceInformation, or a null selection, count as not being a
      // feature service.
      var isFeatureService = (wizardState.SelectedArcGisService as ArcGisServiceInformation)?.IsFeatureService ?? false;

      // Only layers with changes
      wizardState.Layers.Where(l => l.GetChanges().Count > 0 || l.GetSearchResultChanges().Count > 0).ToList().ForEach(layer =>
      {
        // Save layer changes to configuration
        SaveLayerChanges(eventAggregator, configurationProfile, projectConfiguration, wizardState.SelectedArcGisService.ServiceId, layer, isFeatureService);
      });

      // Create standard tools if needed
      CreateToolsIfNeeded(eventAggregator, projectConfiguration, wizardState.Layers.ToList());

      // Notify that the layers have changed, so associated commands can be updated
      EventHelper.PublishElementChanged(new BralemexSchemaLayerLayerGroupService().GetLayerConfig(projectConfiguration).Parent, projectConfiguration, eventAggregator);
      // Passing false presumably keeps the lookup from creating the list; a null result only means
      // the project has no such list.
      var layerList = new BralemexSchemaLayerLayerGroupService().GetLayerList(projectConfiguration, false);
      if (layerList == null)
      {
        // Possible for WFS-Wizard since we're always operating on a WFS project
        // do not publish in that specific case
      }
      else
      {
        EventHelper.PublishElementChanged(layerList, projectConfiguration, eventAggregator);
      }

      // Only its parent is used here; the same list is fetched again below to publish the list
      // itself.
      var layerFeatureTypeList = new BralemexSchemaLayerLayerGroupService().GetWfsFeatureTypeList(projectConfiguration, false);
      if (layerFeatureTypeList == null)
      {
        // Possible for normal map wizard since we're always operating on a non-wfs project
        // do not publish in that specific case
      }
      else
      {
        // Without a parent nothing is published for the surrounding node.
        var wfsNeighbourList = layerFeatureTypeList.Parent;
        if (wfsNeighbourList == null)
        {
        }
        else
        {
          EventHelper.PublishElementChanged(wfsNeighbourList, projectConfiguration, eventAggregator);
        }
      }
      var wfsFeatureTypeList = new BralemexSchemaLayerLayerGroupService().GetWfsFeatureTypeList(projectConfiguration, false);
      if (wfsFeatureTypeList != null)
      {
        EventHelper.PublishElementChanged(wfsFeatureTypeList, projectConfiguration, eventAggregator);
      }
      // Refresh Ribbon
      if (wizardState.IsWfsMap)
      {
        // Ribbon group depends on the wizard map type, not on the layers that were saved.
        AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_WFS");
      }
      else
      {
        AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_WO_GROUP_QUERIES");
      }
    }

    /// <summary>
    /// Create identify and mapTip tool, if needed.
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="projectConfiguration"></param>
    /// <param name="layers"></param>
    private void CreateToolsIfNeeded(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, List<LayerElement> layers)
    {
      // Create MapTip tool if needed
      if (!layers.Any(l => l.IsMapTipSetOriginal))
      {
        // The tool is only created when no layer had a map tip before the wizard and at least one
        // has one now; if any layer already had one, the tool is assumed present and nothing is
        // created.
        if (layers.Any(l => l.IsMapTipSet))
        {
          CreateMapTipTool(eventAggregator, projectConfiguration);
        }
      }
      // Create Identify tool if needed
      if (!layers.Any(l => l.IsIdentifySelectPossibleOriginal))
      {
        // Same rule as for the map tip tool, based on the original and current identify/select
        // state of all layers, not only changed ones.
        if (layers.Any(l => l.IsIdentifySelectPossible))
        {
          CreateIdentifyTool(eventAggregator, projectConfiguration);
        }
      }
      // Published even when no tool was created, so the identify/select scripts are re-edited
      // after every save.
      DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(eventAggregator, new Event(ReeditWfsScriptsIdentifyAndSelect, projectConfiguration));
    }

    /// <summary>
    /// Save layer changes to the project configuration.
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="configurationProfile"></param>
    /// <param name="projectConfiguration"></param>
    /// <param name="serviceId"></param>
    /// <param name="layer"></param>
    /// <param name="isFeatureService"></param>
    private void SaveLayerChanges(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, string serviceId, LayerElement layer, bool isFeatureService)
    {
      // Null for non-WFS layers; the null checks further down use this, not IsWfsLayer, to decide
      // which optional elements to write.
      var wfsLayer = layer.Layer as WfsLayer;
      var layerElement = layer.IsWfsLayer
        ? new BralemexSchemaLayerLayerGroupService().GetOrCreateWfsFeatureTypeElement(
            projectConfiguration,
            serviceId,
            wfsLayer?.Namespace,
            layer.LayerID,
            wfsLayer?.Name,
            configurationProfile.ProjectLanguage
          )
        : new BralemexSchemaLayerLayerGroupService().GetOrCreateLayerOrTableElement(
          projectConfiguration, 
          configurationProfile.ProjectLanguage, 
          layer.MappingXmlElement, 
          serviceId, 
          layer.LayerID, 
          isFeatureService, 
          layer.Layer.IsStandaloneTable,
          layer?.Layer?.IsGroupLayer,
          layer?.Layer?.IsAnnotationLayer
        );

      // Both GetOrCreate calls may return null; the save stops for the whole wizard at the first
      // layer that cannot be resolved.
      if (layerElement == null)
      {
        throw new GuiException($@"SaveLayerChanges(): Layer element for {layer?.LayerID} must not be null.");
      }

      // Identify/select, query, reference scale and map tip are only written for non-WFS layers.
      if (wfsLayer == null)
      {
        // Write optional element identifySelect
        new BralemexSchemaLayerLayerGroupService().SetCanIdentifySelect(layerElement, layer.IsIdentifySelectPossible);
        // Write optional element canQuery
        new BralemexSchemaLayerLayerGroupService().SetCanQuery(layerElement, layer.IsSearchPossible);
        // Write or remove optional element referenceScale
        new BralemexSchemaLayerLayerGroupService().SetReferenceScale(layerElement, layer.ReferenceScale);
        // Write or remove optional element mapTip
        new BralemexSchemaLayerLayerGroupService().SetOrRemoveMapTip(projectConfiguration.XmlModel, layerElement, layer.IsMapTipSet);
      }

      // APPLY TO SEARCH RESULTS
      layer.SearchResultsFilteredForResult.ToList().ForEach(sr =>
      {
        //Ignore identifySet and mapTip

        // Save search result changes to configuration
        SaveSearchResultChanges(eventAggregator, configurationProfile, projectConfiguration, layerElement, sr);
      });
      // Runs after the search results are saved, so a newly created query result already has its
      // element and id when referenced here. A null SelectedSearchResult passes a null element to
      // GetSearchResultId.
      if (wfsLayer == null)
      {
        // Set query result id on layer
        new BralemexSchemaLayerLayerGroupService().SetIdentifyQueryResultRefIdFromLayer(layerElement, new BralemexSchemaLayerLayerGroupService().GetSearchResultId(layer.SelectedSearchResult?.ExistingSearchResultElement));
      }

      // Notify that the layer has changed, so associated commands can be updated
      EventHelper.PublishElementChanged(layerElement, projectConfiguration, eventAggregator);
      // Published once per changed layer, in addition to the publish in CreateToolsIfNeeded.
      DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(eventAggregator, new Event(ReeditWfsScriptsIdentifyAndSelect, projectConfiguration));
    }

    /// <summary>
    /// Creates the query result on the layer if missing, then writes name and fields.
    /// </summary>
    public void SaveSearchResultChanges(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, IXmlElement layerElement, SearchResultElement sr)
    {
      // Create query result if needed
      if (sr.ExistingSearchResultElement == null)
      {
        // The created element is stored back on the search result, so a second save of the same
        // wizard state updates it instead of creating another query result.
        sr.ExistingSearchResultElement = new BralemexSchemaLayerLayerGroupService().CreateNewQueryResultOnLayer(projectConfiguration, layerElement, configurationProfile.ProjectLanguage, sr?.LayerId);
      }
      new BralemexSchemaLayerLayerGroupService().SetQueryResultName(projectConfiguration, sr.ExistingSearchResultElement, sr.Name, configurationProfile.ProjectLanguage);

      // Handle inner node queryResultFields
      SaveSearchResultFields(eventAggregator, configurationProfile, projectConfiguration, sr.ExistingSearchResultElement, sr);

      // Notify that the result has changed, so associated commands can be updated
      EventHelper.PublishElementChanged(sr.ExistingSearchResultElement.Parent, projectConfiguration, eventAggregator);
      EventHelper.PublishElementChanged(sr.ExistingSearchResultElement, projectConfiguration, eventAggregator);
    }

    /// <summary>
    /// Save search result fields to the configuration.
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="configurationProfile"></param>
    /// <param name="projectConfiguration"></param>
    /// <param name="queryResultElement"></param>
    /// <param name="sr"></param>
    public void SaveSearchResultFields(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, IXmlElement queryResultElement, SearchResultElement sr)
    {
      // Create if needed queryResultFields node
      var resultFields = new BralemexSchemaLayerLayerGroupService().CreateOrGetResultFields(projectConfiguration, queryResultElement);

      // APPLY TO SEARCH FIELDS
      sr.SearchResultFieldElements.Where(f => f?.Name != null).ToList().ForEach(field =>
      {
        AddSearchResultFieldIfNeeded(eventAggregator, configurationProfile, projectConfiguration, resultFields, field);
      });
      // Runs after all fields are applied, so a node created by CreateOrGetResultFields that ends
      // up without any search result field is removed again instead of being left empty; no change
      // event is published for it then.
      if (!new BralemexSchemaLayerLayerGroupService().HasSearchResultAnySearchResult(resultFields))
      {
        // all search fields in configuration are obsolete, so remove the node
        resultFields.RemoveFromParent(false);
        return;
      }
      // Notify result fields have changed
      EventHelper.PublishElementChanged(resultFields, projectConfiguration, eventAggregator);
    }

    /// <summary>
    /// Add or modify search result field if needed.
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="configurationProfile"></param>
    /// <param name="projectConfiguration"></param>
    /// <param name="resultFields"></param>
    /// <param name="field"></param>
    public void AddSearchResultFieldIfNeeded(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, IXmlElement resultFields, SearchResultFieldElement field)
    {
      // Field match is case-insensitive on the selField attribute: a field named "Name" reuses an
      // existing element with selField "NAME" instead of creating a duplicate. Elements without
      // the attribute compare as null and only match a field whose Name is also null, which the
      // caller filters out.
      var searchResultFieldElement = resultFields?.Children.FirstOrDefault(c => string.Equals(c.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD, false)?.ToLower(), field.Name?.ToLower()));
      // An existing field element is always updated, even when no longer shown; a new one is only
      // created for shown fields, so hidden fields never add nodes.
      if (searchResultFieldElement == null && field.IsShowField)
      {
        // create new search result field
        searchResultFieldElement =
          new BralemexSchemaLayerLayerGroupService().CreateNewResultField(projectConfiguration, resultFields);
      }

      // Fill or delete attributes of search result field element
      if (searchResultFieldElement != null)
      {
        // SetDispField receives IsShowField, so a field switched off keeps its element with the
        // display flag cleared rather than being deleted here.
        new BralemexSchemaLayerLayerGroupService().SetDispField(searchResultFieldElement, field.IsShowField);
        new BralemexSchemaLayerLayerGroupService().SetFieldSortMode(searchResultFieldElement, field.SortMode);
        new BralemexSchemaLayerLayerGroupService().SetFieldSortObjectName(searchResultFieldElement, field.SortObjectName);
        // Write mandatory attribute fieldName
        new BralemexSchemaLayerLayerGroupService().SetFieldSelField(searchResultFieldElement, field.Name);
        // Write or remove optional element field alias name
        new BralemexSchemaLayerLayerGroupService().SetFieldAliasName(projectConfiguration, searchResultFieldElement, field.AliasName, configurationProfile.ProjectLanguage);
      }

      // Moving each processed field to the end makes the final order of queryResultFields follow
      // the order of SearchResultFieldElements; fields not in the wizard list drift to the front.
      // With a single child there is nothing to reorder.
      if (searchResultFieldElement != null && resultFields.ChildrenCount > 1)
      {
        // Set position to end in queryResultFields node
        resultFields.RemoveChild(searchResultFieldElement);
        // The element was removed just above, so LastOrDefault is the last remaining sibling and
        // the field lands after it.
        resultFields.InsertAfter(searchResultFieldElement, resultFields.Children.LastOrDefault());
      }

      // Notify query result field has changed
      EventHelper.PublishElementChanged(searchResultFieldElement, projectConfiguration, eventAggregator);
    }

    /// <summary>
    /// Create toolMapTip element with mandatory isScript element if needed.
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="projectConfiguration"></param>
    private void CreateMapTipTool(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration)
    {
      // Null means no tool element was returned; then nothing is published.
      var mapTip = new BralemexSchemaToolService().CreateMapTipToolIfNotExisting(projectConfiguration);
      if (mapTip == null)
      {
        return;
      }
      var toolMapTips = mapTip.Parent;
      if (toolMapTips == null)
      {
        return;
      }
      EventHelper.PublishElementChanged(toolMapTips, projectConfiguration, eventAggregator);
    }

    /// <summary>
    /// Create toolIdentifySelect element with mandatory isScript element if needed
    /// </summary>
    /// <param name="eventAggregator"></param>
    /// <param name="projectConfiguration"></param>
    private void CreateIdentifyTool(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration)
    {
      // Null means no tool element was returned; then nothing is published.
      var identifyTool = new BralemexSchemaToolService().CreateIdentifyToolIfNotExisting(projectConfiguration);
      if (identifyTool == null)
      {
        return;
      }
      var toolIdentifySelect = identifyTool.Parent;
      if (toolIdentifySelect == null)
      {
        return;
      }
      EventHelper.PublishElementChanged(toolIdentifySelect, projectConfiguration, eventAggregator);
    }
  }
}
