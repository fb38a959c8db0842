/*
 * A per-layer view model for the query-layer wizard that holds the layer's search results and
 * stored queries and keeps a current selection of each. Selecting a stored query pulls in that
 * query's own selected search result, and selecting a search result writes it back into the
 * selected query, so the two selections stay paired. Stored queries are either created empty or
 * rebuilt from an existing XML stored query, turning its field conditions into condition elements
 * with current and original values. The change methods compare current values against the
 * originals to build localised summary strings, and a static method hashes the original state of a
 * set of layers and search categories.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.Crypto;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.XmlModel.XsdModel;
using static Ixvetia.Globalisation.Helper.GlobalisationHelper;

#endregion

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
    public partial class LayerElement : Screen
    {
        #region Constructors

        public LayerElement() { }

        #endregion

        #region Properties

        #region Gettere & Settere für Variablen

        /// <summary>
        /// May hold null entries; SearchResultsFilteredForResult skips them and builds a fresh list
        /// on every read.
        /// </summary>
        public ObservableCollection<SearchResultElement> SearchResults { get; } = new ObservableCollection<SearchResultElement>();

        public ObservableCollection<StoredQueryElement> StoredQueries { get; } = new ObservableCollection<StoredQueryElement>();

        /// <summary>
        /// Builds a new null-free snapshot on each read, so iterating it is unaffected by later
        /// changes to StoredQueries; GetStoredQueryChanges walks this list.
        /// </summary>
        public List<StoredQueryElement> StoredQueriesFilteredForResult => StoredQueries.Where(sr => sr != null).ToList();

        /// <summary>
        /// Dereferenced without a null check by the IsShowSearchResults setter and by
        /// CreateStoredQuery for an existing element, so it must be assigned before either runs.
        /// </summary>
        public SelectQueryLayerWizardState WizardState { get; internal set; }

        public List<SearchResultElement> SearchResultsFilteredForResult => SearchResults.Where(sr => sr != null).ToList();


        /// <summary>
        /// Internal, so code in the same assembly can change the selection without the setter's
        /// pairing logic and notifications.
        /// </summary>
        internal StoredQueryElement _SelectedStoredQuery;
        private SearchResultElement _SelectedSearchResult;
        /// <summary>
        /// Backing field of IsShowSearchResults; writing it directly skips both the change
        /// notification and the wizard's filter update.
        /// </summary>
        public bool _IsShowSearchResults;

        public StoredQueryElement SelectedStoredQuery
        {
            get => _SelectedStoredQuery;
            // Assigning a query also replaces the search-result selection with the query's own
            // SelectedSearchResult, or null when the query is null.
            set
            {
                _SelectedStoredQuery = value;
                _SelectedSearchResult = _SelectedStoredQuery?.SelectedSearchResult;
                // The category is read before the change notification and written back after it,
                // so any change made to it while that notification is handled is reverted.
                var veced = SelectedStoredQuery?.SelectedSearchCateogry;
                NotifyOfPropertyChange(() => SelectedStoredQuery);
                if (SelectedStoredQuery != null)
                {
                    SelectedStoredQuery.SelectedSearchCateogry = veced;
                }
                // Raised by hand because the search-result selection was changed through its
                // backing field above.
                NotifyOfPropertyChange(() => SelectedSearchResult);
            }
        }

        public SearchResultElement SelectedSearchResult
        {
            get => _SelectedSearchResult;
            // Writes the choice through to the selected stored query, so each query remembers its
            // own search result; SelectedStoredQuery is notified too because that query's state
            // changed.
            set
            {
                _SelectedSearchResult = value;
                if (SelectedStoredQuery != null) _SelectedStoredQuery.SelectedSearchResult = _SelectedSearchResult;
                NotifyOfPropertyChange(() => SelectedSearchResult);
                NotifyOfPropertyChange(() => SelectedStoredQuery);
            }
        }

        /// <summary>
        /// Read-only mirror of LayerID; assigning any value discards it and only raises a change
        /// notification.
        /// </summary>
        public string ShownLayerID
        {
            get => LayerID;
            set => NotifyOfPropertyChange(() => ShownLayerID);
        }

        public string LayerID { get; set; } = "";

        public string FriendlyLayerID { get; set; } = "";

        public bool IsInLayerMapping { get; set; }

        /// <summary>
        /// True exactly when the layer is not in the layer mapping, the same condition under which
        /// GetChanges reports anything.
        /// </summary>
        public bool HasChanges => !IsInLayerMapping;

        public INotificationService NotificationService { get; set; }

        public IXsdModelBase XsdModel { get; internal set; }

        public IXmlElement MappingXmlElement { get; internal set; }

        public bool IsWfsLayer => Layer is WfsLayer;

        public bool IsJdbcTable => Layer is JdbcTable;

        public BaseLayer Layer { get; internal set; }

        /// <summary>
        /// False when Layer is not an IFieldLayer or has no field list, because a null count
        /// compared with 0 yields false.
        /// </summary>
        public bool HasFields => (Layer as IFieldLayer)?.Fields?.Count > 0;

        public string SelectedSearchResultIdOriginal { get; internal set; }

        public bool IsShowSearchResults
        {
            get => _IsShowSearchResults;
            // Besides notifying, asks the wizard state to recompute its filtered layers, so
            // WizardState must already be set.
            set
            {
                _IsShowSearchResults = value;
                NotifyOfPropertyChange(() => IsShowSearchResults);
                WizardState.UpdateFilteredLayers();
            }
        }

        public bool IsValid => true;

        #endregion

        #endregion

        #region Methods

        #region Method(s) for creating index element

        /// <summary>
        /// When no non-null search result exists yet, the results view is switched on before the
        /// first one is made; for example, with an empty collection IsShowSearchResults becomes
        /// true and the wizard's filtered layers are updated.
        /// </summary>
        public SearchResultElement CreateSearchResult()
        {
            if (SearchResults.ToList().Where(sr => sr != null).Count() <= 0) IsShowSearchResults = true;
            return CreateSearchResult(null, null);
        }

        public SearchResultElement CreateSearchResult(IXmlElement existingElement, string projectLanguage)
        {
            // Delegates to the identify-layer wizard's static helper with this layer's collection,
            // layer, ID and the selected stored query's name, which is null when no query is
            // selected.
            return SelectIdentifyLayerWizard.Model.LayerElement.CreateSearchResultInSearchResult(SearchResults, Layer, LayerID, SelectedStoredQuery?.Name, existingElement, projectLanguage);
        }

        /// <summary>
        /// Builds an empty stored query, then hands the adding of a first condition to the UI
        /// dispatcher; the returned task is not awaited, so that condition may not be in Conditions
        /// yet when the caller gets the query.
        /// </summary>
        internal StoredQueryElement CreateStoredQuery()
        {
            var returnStoredQuery = CreateStoredQuery(null, null);

            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
            {
                returnStoredQuery.AddCondition(Layer as IFieldLayer, this);
            });

            return returnStoredQuery;
        }

        /// <summary>
        /// With a null element the query is new: it is named after FriendlyLayerID and IsEdited is
        /// false. With an element, the name for projectLanguage and the search category are read
        /// from the XML and stored as both current and original values.
        /// </summary>
        internal StoredQueryElement CreateStoredQuery(IXmlElement existingElement, string projectLanguage)
        {
            var newStoredQuery = new StoredQueryElement
            {
                Layer = this,
                Name = FriendlyLayerID,
                IsEdited = existingElement != null,
                ExistingStoredQueryElement = existingElement,
            };

            if (existingElement != null)
            {
                newStoredQuery.OriginalName =
                    newStoredQuery.Name = new BralemexSchemaSearchService().GetSearchName(existingElement, projectLanguage);

                var storedQueryElement = new BralemexSchemaSearchService().GetSearchCategoryFromStoredQuery(existingElement);
                // Matches the stored query's category element against the wizard's known
                // categories; the selection stays null when none matches.
                newStoredQuery.SelectedSearchCateogry = newStoredQuery.SelectedSearchCateogryOriginal = WizardState.SearchCategories.FirstOrDefault(sc => sc?.ExistingElement == storedQueryElement);

            }

            var currentFieldLayer = Layer as IFieldLayer;
            // Each condition element is examined in document order; the loop index is needed to
            // look one element ahead.
            var conditionElements = new BralemexSchemaSearchService().GetQueryConditionsFromStoredQuery(XsdModel, existingElement);
            for (int i = 0; i < conditionElements.Count; i++)
            {
                var conditionElement = conditionElements[i];
                // The following condition element, or null for the last one; GetLink uses it to
                // decide whether this condition ends an OR group.
                var nextCondition = i + 1 >= conditionElements.Count ? null : conditionElements[i + 1];

                // Kind of condition element
                var isSynCondition = new BralemexSchemaSearchService().IsSynCondition(conditionElement);
                // Only elements for which IsSynCondition is false become conditions; the other
                // elements are skipped.
                if (!isSynCondition)
                {
                    // Find corresponding layer field
                    var referenceFieldId = conditionElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_SEARCHFIELD);
                    // Finds the search field whose ID equals the condition's reference, searching
                    // the search fields under the enclosing search query; without that parent or a
                    // match, both the field element and its name are null.
                    var searchFieldElement = existingElement.GetParentByName(BralemexSchemaConstants.ELEMENT_SEARCH_QUERY)?.EvaluateXPathSingleElement(@".//" + BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELDS + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD + "[@" + BralemexSchemaConstants.ATTRIBUTE_ID_SEARCHFIELD + "='" + referenceFieldId + "']");
                    var referenceFieldName = searchFieldElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD);

                    // Condition element (= field with condition)
                    var newConditionElement = new StoredQueryConditionElement(currentFieldLayer, this, newStoredQuery)
                    {
                        Condition = MapConditionToString(conditionElement),
                        ConditionOriginal = MapConditionToString(conditionElement),
                        SearchField = GetSearchFieldType(conditionElement),
                        SearchFieldOriginal = GetSearchFieldType(conditionElement),
                        IsRequiredSearchField = conditionElement?.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_VALMUSTBE) == true,
                        IsRequiredSearchFieldOriginal = conditionElement?.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_VALMUSTBE) == true,
                        AliasNameOriginal = new BralemexSchemaSearchService().GetSearchFieldAlias(searchFieldElement, projectLanguage),
                        AliasName = new BralemexSchemaSearchService().GetSearchFieldAlias(searchFieldElement, projectLanguage),
                        SortMode = new BralemexSchemaSearchService().GetSearchFieldSortMode(searchFieldElement),
                        SortModeOriginal = new BralemexSchemaSearchService().GetSearchFieldSortMode(searchFieldElement),
                        ExistingElement = conditionElement,
                        IsExisting = true,
                        Link = GetLink(conditionElement, nextCondition),
                        LinkOriginal = GetLink(conditionElement, nextCondition),
                        HierarchyLevelOriginal = conditionElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_HIERARCHICAL_POS),
                        HierarchyLevel = conditionElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_HIERARCHICAL_POS),
                        SelectedField = referenceFieldName,
                        SelectedFieldOriginal = referenceFieldName,
                    };
                    // Conditions are appended in the same order as their XML elements.
                    newStoredQuery.Conditions.Add(newConditionElement);
                }
            }

            // Both the new and the rebuilt query are added here, so callers must not add the
            // returned query to StoredQueries again.
            StoredQueries.Add(newStoredQuery);
            return newStoredQuery;
        }

        /// <summary>
        /// Returns OR only when the condition's parent is an OR group and the next condition shares
        /// that parent or there is none. For example, with A and B under an OR group followed by C
        /// elsewhere, A gives OR, B gives AND because C has another parent; outside an OR group the
        /// result is always AND.
        /// </summary>
        private LinkType GetLink(IXmlElement condition, IXmlElement nextCondition)
        {
            var orParentElement = new BralemexSchemaSearchService().IsOrSynCondition(condition?.Parent);
            if (orParentElement)
            {
                if (condition?.Parent == nextCondition?.Parent
                    || nextCondition == null)
                {
                    return LinkType.STOREDQUERY_LINK_TYPE_OR;
                }
            }
            return LinkType.STOREDQUERY_LINK_TYPE_AND;
        }

        public void AddNewSearchResult()
        {
            var newSearchResult = CreateSearchResult();
            // Selecting through the property also stores the new result on the selected stored
            // query, if one exists.
            SelectedSearchResult = newSearchResult;
            NotifyOfPropertyChange(() => SearchResults);
        }

        public void AddNewStoredQuery()
        {
            var newStoredQuery = CreateStoredQuery();
            // Selecting the new query pulls in its search result and re-applies its category
            // through the SelectedStoredQuery setter.
            SelectedStoredQuery = newStoredQuery;
            NotifyOfPropertyChange(() => StoredQueries);
        }

        public void RemoveNewStoredQuery()
        {
            // Removes whichever query is selected; with nothing selected, Remove(null) only
            // removes a null entry if the collection holds one.
            StoredQueries.Remove(SelectedStoredQuery);
            SelectedStoredQuery = null;
            NotifyOfPropertyChange(() => StoredQueries);
        }

        public void RemoveNewSearchResult()
        {
            // The same pattern as RemoveNewStoredQuery, applied to the selected search result.
            SearchResults.Remove(SelectedSearchResult);
            SelectedSearchResult = null;
            NotifyOfPropertyChange(() => SearchResults);
        }

        public void CreateNewCondition()
        {
            // Without a selected query there is nothing to attach a condition to; the null check
            // inside the queued action covers a selection cleared before it runs.
            if (SelectedStoredQuery == null) return;
            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
            {
                SelectedStoredQuery?.AddCondition(Layer as IFieldLayer, this);
            });
        }

        /// <summary>
        /// Maps the condition element's name, and for smaller and greater also its negate
        /// attribute, to a ConditionType. For example, a smaller element with negate true gives
        /// SMALLER_NEGATED and without it SMALLER, while equals, between and like ignore negate.
        /// Any other name, or a null element, throws.
        /// </summary>
        private ConditionType MapConditionToString(IXmlElement conditionElement)
        {
            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_EQUALS)) return ConditionType.STOREDQUERY_SYN_EQUALS;

            // The negated test must come before the plain test for the same name, since the plain
            // test would also match a negated element.
            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_SMALLER) && conditionElement.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_NEGATE) == true) return ConditionType.STOREDQUERY_SYN_SMALLER_NEGATED;
            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_SMALLER)) return ConditionType.STOREDQUERY_SYN_SMALLER;

            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_GREATER) && conditionElement.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_NEGATE) == true) return ConditionType.STOREDQUERY_SYN_GREATER_NEGATED;
            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_GREATER)) return ConditionType.STOREDQUERY_SYN_GREATER;

            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_BETWEEN)) return ConditionType.STOREDQUERY_SYN_BETWEEN;
            if (string.Equals(conditionElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_LIKE)) return ConditionType.STOREDQUERY_SYN_LIKE;

            throw new System.Exception("MapConditionToString(): Unknown Element");
        }

        /// <summary>
        /// Derives the input type from the condition's child elements, checked in this order with
        /// the first match winning; a null condition or one with none of these children counts as
        /// text.
        /// </summary>
        private SearchFieldType GetSearchFieldType(IXmlElement condition)
        {
            if (condition?.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_LIST) == true)
            {
                return SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOICE;
            }
            if (condition?.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_BIG_INPUT_LIST) == true)
            {
                return SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_EXTENDED;
            }
            if (condition?.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_LIST_ADVANCED) == true)
            {
                return SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO;
            }
            return SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_TEXT;
        }

        /// <summary>
        /// Inverse of GetSearchFieldType; TEXT and any other unlisted value map to the plain text
        /// input element name.
        /// </summary>
        public string GetSearchFieldTypeElement(SearchFieldType type)
        {
            if (type == SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOICE)
            {
                return BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_LIST;
            }
            if (type == SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_EXTENDED)
            {
                return BralemexSchemaConstants.ELEMENT_SEARCH_BIG_INPUT_LIST;
            }
            if (type == SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO)
            {
                return BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_LIST_ADVANCED;
            }
            return BralemexSchemaConstants.ELEMENT_SEARCH_INPUT_TEXT;
        }

        #endregion

        #region Textbausteine, welche bei der Pseudo-Protokollfunktion verwendet werden.

        public List<string> GetChanges()
        {
            var test = LocaliseString("BUTTON_NO");
            var test2 = LocaliseString("BUTTON_YES");
            // At most one generic entry is returned, no matter how many detailed changes exist.
            var returnList = new List<string>();
            // Only get changes if this is not in layer mapping
            if (!IsInLayerMapping)
            {
                // Both detailed lists are built in full only to test whether either is non-empty.
                if (GetSearchResultChanges().Count > 0 || GetStoredQueryChanges().Count > 0)
                {
                    returnList.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_CREATE") ?? "");
                }
            }
            return returnList;
        }

        /// <summary>
        /// Produces one bracketed entry per non-null search result that has changes. A result
        /// without an existing XML element is reported as new, with its name in parentheses when it
        /// has one; an existing one reports a rename, then one entry per changed field. For
        /// example, result A renamed from B with field X changed gives "[label B -&gt; A, A: field
        /// label X (…)]".
        /// </summary>
        public List<string> GetSearchResultChanges()
        {
            var resultStrings = new List<string>();
            SearchResultsFilteredForResult.ToList().ForEach(sr =>
            {
                var searchResultStrings = new List<string>();

                // New Searchresult
                if (sr.ExistingSearchResultElement == null)
                {
                    if (string.IsNullOrEmpty(sr.Name))
                    {
                        searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCHRESULT") ?? "");
                    }
                    else
                    {
                        searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCHRESULT") + " (" + sr.Name + ")");
                    }
                }

                // Name
                else if (sr.OriginalName != sr.Name && !string.IsNullOrEmpty(sr.OriginalName))
                {
                    searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_NAME_SHORT") + " " + sr.OriginalName + " -> " + sr.Name);
                }
                else if (sr.OriginalName != sr.Name)
                {
                    searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_NAME_SHORT") + " " + sr.Name);
                }

                // Fields
                sr.SearchResultFieldElements.ToList().ForEach(field =>
                {
                    if (field.GetChanges().Count > 0)
                    {
                        searchResultStrings.Add(sr.Name + ": " +
                                                LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD") + " " +
                                                field.Name + " (" + string.Join(", ", field.GetChanges()) + ")");
                    }
                });

                // Results without any change contribute nothing, so an unchanged layer yields an
                // empty list.
                if (searchResultStrings.Count > 0) resultStrings.Add("[" + string.Join(", ", searchResultStrings) + "]");
            });
            return resultStrings;
        }

        /// <summary>
        /// Works like GetSearchResultChanges for stored queries, adding a changed search-result
        /// selection and a changed search category, and prefixes each entry with the query's name.
        /// </summary>
        internal List<string> GetStoredQueryChanges()
        {
            var resultStrings = new List<string>();
            StoredQueriesFilteredForResult.ToList().ForEach(sr =>
            {
                var searchResultStrings = new List<string>();

                // Searchresult selected changed
                if (sr.IsSelectedSearchResultChanged)
                {
                    // An empty or missing name for the newly selected search result is reported
                    // with the remove text instead of a name.
                    searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_NAME_SHORT") +
                                            " " + (string.IsNullOrEmpty(sr.SelectedSearchResult?.Name) ? LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_REMOVE") : sr.SelectedSearchResult.Name));
                }

                // New StoredQuery
                if (sr.ExistingStoredQueryElement == null)
                {
                    if (string.IsNullOrEmpty(sr.Name))
                    {
                        searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCH") ?? "");
                    }
                    else
                    {
                        searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCH") + " (" + sr.Name + ")");
                    }
                }

                // Name
                else if (sr.OriginalName != sr.Name && !string.IsNullOrEmpty(sr.OriginalName))
                {
                    searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_NAME_SHORT") + " " + sr.OriginalName + " -> " + sr.Name);
                }
                else if (sr.OriginalName != sr.Name)
                {
                    searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_NAME_SHORT") + " " + sr.Name);
                }

                // Suchkategorie
                if (sr.SelectedSearchCateogryOriginal != sr.SelectedSearchCateogry)
                {
                    // A null category on either side is shown as "-", for example "- -> Name" when
                    // a category is first assigned.
                    searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCHRESULT_SEARCHCATEGORY") + " " +
                                            (sr.SelectedSearchCateogryOriginal == null ? "-" : sr.SelectedSearchCateogryOriginal.SearchCategoryName) + " -> " +
                                            (sr.SelectedSearchCateogry == null ? "-" : sr.SelectedSearchCateogry.SearchCategoryName));
                }

                // Conditions
                sr.Conditions.ToList().ForEach(condition =>
                {
                    if (condition.GetChanges().Count > 0)
                    {
                        // Each condition with changes is listed by its selected field, followed by
                        // its own change texts.
                        searchResultStrings.Add(LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_CONDITION") +
                                                " " + condition.SelectedField + " (" + string.Join(", ", condition.GetChanges()) + ")");
                    }
                });

                // Entries look like "Query: [change, change]" and are only added when the query
                // has at least one change.
                if (searchResultStrings.Count > 0) resultStrings.Add(sr.Name + ": [" + string.Join(", ", searchResultStrings) + "]");
            });

            return resultStrings;
        }
        #endregion

        #region Hash

        /// <summary>
        /// Joins the layers' OriginalHashValue strings with commas, then the categories' the same
        /// way, with a null category contributing an empty item. The two strings are concatenated
        /// without a separator and hashed through CryptoFacade, so the order of layers and
        /// categories changes the result.
        /// </summary>
        public static string GetHashValueFromLayers(List<LayerElement> layers, List<SearchCategory> searchCategories)
        {
            var layerString = string.Join(",", layers.Select(l => l.OriginalHashValue));
            var searchCategoryString = string.Join(",", searchCategories.Select(l => l?.OriginalHashValue));
            return new CryptoFacade().GetHashSum(layerString + searchCategoryString);
        }

        #endregion

        #endregion
    }
}
