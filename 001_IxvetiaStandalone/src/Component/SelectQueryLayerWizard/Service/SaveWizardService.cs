/*
 * Writes the result of a query-layer wizard into the project's XML configuration. SaveWizard first
 * creates the new search categories, then gets or creates an element for each layer that has
 * pending changes: a WFS feature type, a JDBC table, or a layer or table. It then writes that
 * layer's search results and stored queries under the element. A stored query is rebuilt by
 * removing its SYN_ children, collecting or creating search field references, and re-adding the
 * conditions, with runs of OR placed under a new OR element. Afterwards, change events are
 * published for the feature type, table and layer lists, and a ribbon group is shown based on the
 * wizard's map kind.
 */
using Caliburn.Micro;
using LayerElement = Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model.LayerElement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Service;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Assistant.Service;

using Ixvetia.ArcGisApi.Model;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;


namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Service
{
    /// <summary>
    /// Holds no state; each step creates a fresh schema service instance, so calls do not depend on
    /// one another except through the XML model they modify.
    /// </summary>
    public class SaveWizardService
    {

        /// <summary>
        /// Search categories are saved before the layers so that new categories already have their
        /// ExistingElement when SaveSearchCategory later reads their id for stored queries.
        /// </summary>
        public void SaveWizard(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, SelectQueryLayerWizardState wizardState)
        {
            // Falls back to false when the selected service is not an ArcGisServiceInformation or
            // is null; the flag only affects the plain layer or table branch of SaveLayerChanges.
            bool isFeatureService = (wizardState.SelectedArcGisService as ArcGisServiceInformation)?.IsFeatureService ?? false;

            SaveSearchCategories(eventAggregator, configurationProfile, projectConfiguration, wizardState.SearchCategories.Where(sc => { return sc != null; }).ToList());
            // Only layers with attribute, search result or stored query changes are written;
            // unchanged layers are left out and raise no events.
            wizardState.Layers
                .Where((LayerElement l) => { return l.GetChanges().Count > 0 || l.GetSearchResultChanges().Count > 0 || l.GetStoredQueryChanges().Count > 0; })
                .ToList()
                .ForEach(layer => SaveLayerChanges(eventAggregator, configurationProfile, projectConfiguration, wizardState.SelectedArcGisService.ServiceId, wizardState.IsAddAsLayer, layer, isFeatureService));


            // Refresh after save is needed.
            IXmlElement wfsFeatureTypeListParent = new BralemexSchemaLayerLayerGroupService().GetWfsFeatureTypeList(projectConfiguration, false)?.Parent;
            // Each parent is published before its list, and a null lookup result simply skips that
            // event, so a project without WFS feature types, tables or layers gets only the events
            // that apply.
            if (wfsFeatureTypeListParent != null)
                EventHelper.PublishElementChanged(wfsFeatureTypeListParent, projectConfiguration, eventAggregator);
            IXmlElement wfsFeatureTypeList = new BralemexSchemaLayerLayerGroupService().GetWfsFeatureTypeList(projectConfiguration, false);
            if (wfsFeatureTypeList != null)
                EventHelper.PublishElementChanged(wfsFeatureTypeList, projectConfiguration, eventAggregator);

            IXmlElement tableListParent = new BralemexSchemaLayerLayerGroupService().GetTableList(projectConfiguration, false)?.Parent;
            if (tableListParent != null)
                EventHelper.PublishElementChanged(tableListParent, projectConfiguration, eventAggregator);
            IXmlElement tableList = new BralemexSchemaLayerLayerGroupService().GetTableList(projectConfiguration, false);
            if (tableList != null)
                EventHelper.PublishElementChanged(tableList, projectConfiguration, eventAggregator);

            IXmlElement layerListParent = new BralemexSchemaLayerLayerGroupService().GetLayerList(projectConfiguration, false)?.Parent;
            if (layerListParent != null)
                EventHelper.PublishElementChanged(layerListParent, projectConfiguration, eventAggregator);
            IXmlElement layerList = new BralemexSchemaLayerLayerGroupService().GetLayerList(projectConfiguration, false);
            if (layerList != null)
                EventHelper.PublishElementChanged(layerList, projectConfiguration, eventAggregator);


            // The branches are checked in order, so a WFS map wins even when IsAddAsLayer is also
            // true. A JDBC map and a wizard not adding as layer both open the tables group, and
            // only a plain add-as-layer run opens the queries group.
            if (wizardState.IsWfsMap)
            {
                AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_WFS");
            }
            else if (wizardState.IsJdbcMap)
            {
                AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_TABLES");
            }
            else if (!wizardState.IsAddAsLayer)
            {
                AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_TABLES");
            }
            else
            {
                AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_WO_GROUP_QUERIES");
            }
        }

        #region save complete elements

        /// <summary>
        /// Does nothing when either argument is null. Otherwise it stores the id of the category's
        /// element as the stored query's search category reference.
        /// </summary>
        private void SaveSearchCategory(IXmlElement storedQueryElement, SearchCategory selectedSearchCateogry)
        {
            if (storedQueryElement == null || selectedSearchCateogry == null)
                return;

            storedQueryElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_SEARCHCATEGORY, new BralemexSchemaSearchService().GetSearchCategoryId(selectedSearchCateogry?.ExistingElement), false, null);
        }

        /// <summary>
        /// Only categories without an ExistingElement are added, and the new element is stored back
        /// on the category so later steps reuse it. A single change event is raised for the parent
        /// of the last created category; when no category is new, anyChangedElement stays null and
        /// is still passed on.
        /// </summary>
        private void SaveSearchCategories(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, List<SearchCategory> searchCategories)
        {
            IXmlElement anyChangedElement = null;
            searchCategories.Where((SearchCategory sc) => sc.ExistingElement == null).ToList().ForEach((SearchCategory sc) =>
            {
                sc.ExistingElement = new BralemexSchemaSearchService().AddSearchCategory(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel, sc.SearchCategoryName, configurationProfile.ProjectLanguage);
                anyChangedElement = sc.ExistingElement.Parent;
            });
            EventHelper.PublishElementChanged(anyChangedElement, projectConfiguration, eventAggregator);
        }

        /// <summary>
        /// The element kind follows the layer's flags. WFS feature types are keyed by service,
        /// namespace, ID and name, and JDBC tables by service, ID and display name. Anything else
        /// becomes a layer or table element, with IsAddAsLayer passed inverted. The as-casts yield
        /// null when Layer has another type, so namespace, name or display name are then passed as
        /// null.
        /// </summary>
        private void SaveLayerChanges(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, string serviceId, bool IsAddAsLayer, LayerElement layer, bool isFeatureService)
        {
            WfsLayer wfsLayer = layer.Layer as WfsLayer;
            JdbcTable jdbcLayer = layer.Layer as JdbcTable;

            IXmlElement layerElement = null;
            if(layer.IsWfsLayer)
            {
                layerElement = new BralemexSchemaLayerLayerGroupService().GetOrCreateWfsFeatureTypeElement(projectConfiguration, serviceId, wfsLayer?.Namespace, layer.LayerID, wfsLayer?.Name, configurationProfile.ProjectLanguage);
            }
            else if (layer.IsJdbcTable)
            {
                layerElement = new BralemexSchemaLayerLayerGroupService().GetOrCreateJdbcTableElement(projectConfiguration, serviceId, layer.LayerID, jdbcLayer?.DisplayName, configurationProfile.ProjectLanguage);
            }
            else
            {
                layerElement = new BralemexSchemaLayerLayerGroupService().GetOrCreateLayerOrTableElement(projectConfiguration, configurationProfile.ProjectLanguage, layer.MappingXmlElement, serviceId, layer.LayerID, isFeatureService, !IsAddAsLayer, layer?.Layer?.IsGroupLayer, layer?.Layer?.IsAnnotationLayer);
            }

            // Saving search results or stored queries needs a parent element, so a missing one
            // aborts the save with a GuiException.
            if (layerElement == null)
                throw new GuiException("SaveLayerChanges(): Layer element for " + layer?.LayerID + " must not be null.");

            // A search layer element is switched on for both querying and identify/select.
            if(string.Equals(layerElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYER))
            {
                new BralemexSchemaLayerLayerGroupService().SetCanQuery(layerElement, true);
                new BralemexSchemaLayerLayerGroupService().SetCanIdentifySelect(layerElement, true);
            }

            // Search results are written by the identify wizard's SaveWizardService, so both
            // wizards share one way of storing results.
            layer.SearchResultsFilteredForResult.ToList().ForEach((SearchResultElement sr) =>
            {
                new SelectIdentifyLayerWizard.Service.SaveWizardService().SaveSearchResultChanges(eventAggregator, configurationProfile, projectConfiguration, layerElement, sr);
            });

            layer.StoredQueriesFilteredForResult.ToList().ForEach(sr => SaveStoredQueryChanges(eventAggregator, configurationProfile, projectConfiguration, layerElement, sr));

            EventHelper.PublishElementChanged(layerElement, projectConfiguration, eventAggregator);
            // Raised once for each saved layer, after its element change event.
            DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(eventAggregator, new Event(EventType.SEARCH_LAYER_TYPE_CHANGED, projectConfiguration, null));
        }

        /// <summary>
        /// A new stored query is created first under a fallback name, and then its name is always
        /// overwritten with sr.Name. Conditions and the category are written before the change
        /// events are published for the query's parent and the query itself.
        /// </summary>
        private void SaveStoredQueryChanges(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, IXmlElement layerElement, StoredQueryElement sr)
        {
            if (sr.ExistingStoredQueryElement == null)
            {
                string queryName = GetQueryNameToSaveIfEmpty(sr);
                sr.ExistingStoredQueryElement = new BralemexSchemaLayerLayerGroupService().CreateNewStoredQueryOnLayer(projectConfiguration, layerElement, configurationProfile.ProjectLanguage, queryName);
            }
            new BralemexSchemaLayerLayerGroupService().SetStoredQueryName(projectConfiguration, sr.ExistingStoredQueryElement, sr.Name, configurationProfile.ProjectLanguage);
            SaveConditions(eventAggregator, configurationProfile, projectConfiguration, layerElement, sr.ExistingStoredQueryElement, sr);
            SaveSearchCategory(sr.ExistingStoredQueryElement, sr.SelectedSearchCateogry);

            EventHelper.PublishElementChanged(sr.ExistingStoredQueryElement.Parent, projectConfiguration, eventAggregator);
            EventHelper.PublishElementChanged(sr.ExistingStoredQueryElement, projectConfiguration, eventAggregator);
        }

        /// <summary>
        /// Starts from the layer ID and switches to the name of the single condition's stored query
        /// when there is exactly one condition. For example, two conditions give the layer ID,
        /// while one condition whose StoredQuery is null gives null.
        /// </summary>
        private string GetQueryNameToSaveIfEmpty(StoredQueryElement sr)
        {
            string queryName = sr?.Layer?.LayerID;
            if (sr?.Conditions?.Count == 1)
            {
                queryName = sr.Conditions.FirstOrDefault()?.StoredQuery?.Name;
            }
            return queryName;
        }

        /// <summary>
        /// Queries flagged as not modellable keep their existing XML untouched. For all others,
        /// every child whose name starts with SYN_ is removed and the conditions are rebuilt from
        /// scratch.
        /// </summary>
        private void SaveConditions(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, IProjectConfiguration projectConfiguration, IXmlElement layerElement, IXmlElement storedQueryElement, StoredQueryElement sr)
        {
            if (sr.IsExistingElementCanNotBeModelled)
                return;

            var parentElement = storedQueryElement;
            parentElement.Children.Where(c => c.Name.StartsWith("SYN_")).ToList().ForEach(c => c.RemoveFromParent(false));
            Dictionary<string, string> fieldReferences = AddRequiredFields(projectConfiguration, layerElement, storedQueryElement, sr, configurationProfile.ProjectLanguage);

            // Conditions without a selected field are dropped, so the previous and next links
            // below refer to neighbours in this filtered list.
            List<StoredQueryConditionElement> conditions = sr.Conditions.Where(f => !string.IsNullOrEmpty(f?.SelectedField)).ToList();
            for (int i = 0; i < conditions.Count; i++)
            {
                // A condition's Link joins it to the following condition. With links [AND, OR,
                // AND], condition 0 goes under the query. Condition 1 (previous AND, own OR, a
                // next exists) opens a new OR element. Condition 2 (previous OR) matches neither
                // branch and so stays in that OR element. With [AND, AND, OR], the last OR has no
                // next, so it goes directly under the query.
                LinkType firstLink = i == 0 ? LinkType.STOREDQUERY_LINK_TYPE_AND : conditions[i - 1].Link;
                StoredQueryConditionElement condition = conditions[i];
                LinkType? nextElementLink = (i + 1 < conditions.Count) ? conditions[i + 1].Link : (LinkType?)null;

                if (firstLink == LinkType.STOREDQUERY_LINK_TYPE_AND && condition.Link == LinkType.STOREDQUERY_LINK_TYPE_OR && nextElementLink.HasValue)
                {
                    // 1A and (2B or 3A) => Create OR element and place both conditons below (2 and 3).
                    parentElement = new BralemexSchemaLayerLayerGroupService().CreateNewOrCondition(projectConfiguration.XsdModel, projectConfiguration.XmlModel, storedQueryElement);
                }
                else if(firstLink == LinkType.STOREDQUERY_LINK_TYPE_AND)
                {
                    // 1A and 2B or 3A => place all after each other, OR will be created at next round
                    parentElement = storedQueryElement;
                }

                // The dictionary lookup relies on AddRequiredFields having added a reference for
                // every non-empty selected field of the query.
                AddStoredQueryConditionIfNeeded(eventAggregator, projectConfiguration, parentElement, condition, fieldReferences[condition.SelectedField]);
            }

            EventHelper.PublishElementChanged(storedQueryElement, projectConfiguration, eventAggregator);
        }

        /// <summary>
        /// Builds a map from field name to search field ID from all search fields under the layer;
        /// a repeated field name keeps the last ID read. Names that are still missing get a new
        /// search field created under the stored query parent's grandparent. Search fields found
        /// under the layer then take each condition's sort mode and alias.
        /// </summary>
        private Dictionary<string, string> AddRequiredFields(IProjectConfiguration projectConfiguration, IXmlElement layerElement, IXmlElement storedQueryParent, StoredQueryElement storedQuery, string projectLanguage)
        {
            // Add Identifer to reference map.
            Dictionary<string, string> fieldReferences = new Dictionary<string, string>();
            layerElement.EvaluateXPath($".//{BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD}", null).ForEach((IXmlElement sf) =>
            {
                fieldReferences[sf.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD, false)] = sf.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_SEARCHFIELD, false);
            });

            // Add unknown attributes to search fields => will decide later about remove useless search fields.
            storedQuery.Conditions.ToList().Select(c => c.SelectedField).Where(c => !string.IsNullOrEmpty(c)).Where(c => !fieldReferences.ContainsKey(c)).ToList().ForEach(fieldName =>
            {
                // Each new search field's ID is recorded at once, so SaveConditions can reference
                // it in the same save.
                var searchFieldElement = new BralemexSchemaLayerLayerGroupService().CreateSearchFieldToQuery(projectConfiguration, storedQueryParent.GrandParent, fieldName);
                fieldReferences[fieldName] = searchFieldElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_SEARCHFIELD, false);
            });

            storedQuery.Conditions.ToList().Select(c => c).Where(c => !string.IsNullOrEmpty(c.SelectedField)).ToList().ForEach(condition =>
            {
                string name = condition.SelectedField;
                // Matches the search field by its field attribute; when no element matches, sort
                // mode and alias are skipped for that condition.
                var searchFieldElement = layerElement.EvaluateXPathSingleElement($".//{BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD}[@{BralemexSchemaConstants.ATTRIBUTE_SELFIELD}='{name}']", null);
                if (searchFieldElement != null)
                {
                    new BralemexSchemaSearchService().SetSearchFieldSortMode(searchFieldElement, condition.SortMode);
                    new BralemexSchemaSearchService().SetSearchFieldAlias(projectConfiguration.XmlModel, searchFieldElement, condition.AliasName, projectLanguage);
                }
            });
            return fieldReferences;
        }

        /// <summary>
        /// Maps each condition type to an element name and a negation flag, where the negated kinds
        /// reuse the greater and smaller elements. For example, STOREDQUERY_SYN_SMALLER_NEGATED
        /// becomes a SYN_SMALLER element with negated set to true. Any other type throws
        /// NotImplementedException before anything is written.
        /// </summary>
        private void AddStoredQueryConditionIfNeeded(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, IXmlElement storedQueryParent, StoredQueryConditionElement condition, string fieldReference)
        {
            string type = "";
            bool negated = false;

            if (condition.Condition == ConditionType.STOREDQUERY_SYN_BETWEEN)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_BETWEEN;
            }
            else if (condition.Condition == ConditionType.STOREDQUERY_SYN_EQUALS)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_EQUALS;
            }
            else if (condition.Condition == ConditionType.STOREDQUERY_SYN_GREATER)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_GREATER;
            }
            else if (condition.Condition == ConditionType.STOREDQUERY_SYN_LIKE)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_LIKE;
            }
            else if (condition.Condition == ConditionType.STOREDQUERY_SYN_SMALLER)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_SMALLER;
            }
            else if (condition.Condition == ConditionType.STOREDQUERY_SYN_SMALLER_NEGATED)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_SMALLER;
                negated = true;
            }
            else if (condition.Condition == ConditionType.STOREDQUERY_SYN_GREATER_NEGATED)
            {
                type = BralemexSchemaConstants.ELEMENT_SEARCH_SYN_GREATER;
                negated = true;
            }
            else
                throw new NotImplementedException(string.Format("AddStoredQueryConditionIfNeeded(): {0} is not implemented. This should never happen.", condition.Condition));

            // Created under the given parent, which is either the stored query itself or an OR
            // element. The field reference is set only when an element comes back, but the change
            // event is published in either case.
            IXmlElement storedQueryConditionElement = new BralemexSchemaLayerLayerGroupService().CreateNewStoredQueryCondition(projectConfiguration.XsdModel, projectConfiguration.XmlModel, storedQueryParent, type, negated, condition.HierarchyLevel, condition.IsRequiredSearchField, condition.LayerElement.GetSearchFieldTypeElement(condition.SearchField), condition.ExistingElement);
            if (storedQueryConditionElement != null)
            {
                new BralemexSchemaLayerLayerGroupService().SetRefSearchField(storedQueryConditionElement, fieldReference);
            }
            EventHelper.PublishElementChanged(storedQueryConditionElement, projectConfiguration, eventAggregator);
        }

        #endregion

    }

}
