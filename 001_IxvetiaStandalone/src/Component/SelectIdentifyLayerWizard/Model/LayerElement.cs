/*
 * Models one map layer in the select/identify layer wizard as a Caliburn.Micro screen. It holds
 * the search, identify/select and map tip flags and a reference scale, next to *Original values
 * that are set from outside the class, and compares the two sets to tell whether and how the layer
 * changed. Search results are built by the static CreateSearchResultInSearchResult, which adds one
 * field element for each non-shape layer field and fills it from the matching XML result field
 * when an existing search result element is given. GetChanges and GetSearchResultChanges turn the
 * differences into localised summary lines. OriginalHashValue and GetHashValueFromLayers reduce
 * the current state of one or many layers to a hash string.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Crypto;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Bralemex;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model
{
    public class LayerElement : Screen
    {
        /// <summary>
        /// Backing fields for the notifying properties below; assigning them directly changes the
        /// value without raising a property change notification.
        /// </summary>
        public SearchResultElement _SelectedSearchResult;
        public bool _IsSearchPossible;
        public bool _IsIdentifySelectPossible;
        public bool _IsMapTipSet;
        public bool _IsShowSearchResults;

        /// <summary>
        /// Built from the current flags and reference scale, followed by the comma-joined hashes of
        /// the non-null search results, so any edit to them changes it. For example, search and
        /// identify on, scale 5000, map tip off and no results hash the text "TrueTrue5000False".
        /// </summary>
        public string OriginalHashValue =>
            new CryptoFacade().GetHashSum(
                $"{IsSearchPossible}{IsIdentifySelectPossible}{ReferenceScale}{IsMapTipSet}{string.Join(",", SearchResults.Where(sr => sr != null).Select(r => r.OriginalHashValue).ToList())}");

        public ObservableCollection<SearchResultElement> SearchResults { get; } = new ObservableCollection<SearchResultElement>();

        /// <summary>
        /// The search results worth reporting are the non-null ones that are marked edited or are
        /// the current selection; GetSearchResultChanges walks this list.
        /// </summary>
        public List<SearchResultElement> SearchResultsFilteredForResult => SearchResults.Where(sr => sr != null).Where(sr => sr.IsEdited || sr == SelectedSearchResult).ToList();

        public string LayerID { get; set; } = "";

        public string FriendlyLayerID { get; set; } = "";

        public SearchResultElement SelectedSearchResult
        {
            get => this._SelectedSearchResult;
            set
            {
                this._SelectedSearchResult = value;
                this.NotifyOfPropertyChange(() => this.SelectedSearchResult);
            }
        }

        public bool IsSearchPossible
        {
            get => this._IsSearchPossible;
            set
            {
                this._IsSearchPossible = value;
                this.NotifyOfPropertyChange(() => this.IsSearchPossible);
            }
        }

        /// <summary>
        /// Reads true only when both flags are on; setting it writes the same value to both, and
        /// each of those setters raises its own notification.
        /// </summary>
        public bool IsSearchIdentifySelectPossible
        {
            get => this.IsSearchPossible && this.IsIdentifySelectPossible;
            set
            {
                this.IsSearchPossible = value;
                this.IsIdentifySelectPossible = value;
                this.NotifyOfPropertyChange(() => this.IsSearchIdentifySelectPossible);
            }
        }

        public bool IsIdentifySelectPossible
        {
            get => this._IsIdentifySelectPossible;
            set
            {
                this._IsIdentifySelectPossible = value;
                this.NotifyOfPropertyChange(() => this.IsIdentifySelectPossible);
            }
        }

        /// <summary>
        /// Unlike the flags, setting this raises no change notification.
        /// </summary>
        public int ReferenceScale { get; set; }

        public bool IsMapTipSet
        {
            get => this._IsMapTipSet;
            set
            {
                this._IsMapTipSet = value;
                this.NotifyOfPropertyChange(() => this.IsMapTipSet);
            }
        }

        public bool IsInLayerMapping { get; set; }

        /// <summary>
        /// A layer that is not in the layer mapping always counts as changed; a mapped layer counts
        /// as changed when any of the three flags differs from its original.
        /// </summary>
        public bool HasChanges =>
            !IsInLayerMapping
            || IsMapTipSet != IsMapTipSetOriginal
            || IsSearchPossible != IsSearchPossibleOriginal
            || IsIdentifySelectPossible != IsIdentifySelectPossibleOriginal;

        public IXmlElement MappingXmlElement { get; internal set; }

        public bool IsWfsLayer => Layer is WfsLayer;

        public BaseLayer Layer { get; internal set; }

        /// <summary>
        /// False when the layer does not implement IFieldLayer, when Fields is null, or when Fields
        /// is empty, because the lifted comparison with null yields false.
        /// </summary>
        public bool HasFields => (Layer as IFieldLayer)?.Fields?.Count > 0;

        /// <summary>
        /// The *Original values are the baseline that HasChanges, GetChanges and
        /// GetSearchResultChanges compare the live values against.
        /// </summary>
        public int ReferenceScaleOriginal { get; internal set; }

        public string SelectedSearchResultIdOriginal { get; internal set; }

        public bool IsSearchPossibleOriginal { get; internal set; }

        public bool IsMapTipSetOriginal { get; internal set; }

        public bool IsShowSearchResults
        {
            get => this._IsShowSearchResults;
            set
            {
                this._IsShowSearchResults = value;
                this.NotifyOfPropertyChange(() => this.IsShowSearchResults);
            }
        }

        public bool IsIdentifySelectPossibleOriginal { get; internal set; }

        public bool IsValid => true;

        public SearchResultElement CreateSearchResult()
        {
            // The search results panel is opened only when this is the first non-null result. The
            // new result has no existing element, so it starts unedited, is named after
            // FriendlyLayerID, and takes field visibility from the layer fields.
            if (this.SearchResults.ToList().Where(sr => sr != null).Count() <= 0)
            {
                this.IsShowSearchResults = true;
            }

            return this.CreateSearchResult(null, null);
        }

        public SearchResultElement CreateSearchResult(IXmlElement existingElement, string projectLanguage)
        {
            return LayerElement.CreateSearchResultInSearchResult(
                this.SearchResults,
                this.Layer,
                this.LayerID,
                this.FriendlyLayerID,
                existingElement,
                projectLanguage);
        }

        internal static SearchResultElement CreateSearchResultInSearchResult(
            ObservableCollection<SearchResultElement> searchResults,
            BaseLayer layer,
            string layerId,
            string layerIdFriendly,
            IXmlElement existingElement,
            string projectLanguage)
        {
            // IsEdited is true only when the result is loaded from an existing XML element.
            var newSearchResult = new SearchResultElement
                                      {
                                          LayerId = layerId,
                                          Name = layerIdFriendly,
                                          IsEdited = existingElement != null,
                                          ExistingSearchResultElement = existingElement
                                      };

            if (existingElement != null)
            {
                // A loaded result takes its name from the element, and OriginalName gets the same
                // value, so a rename is detected only after the user edits Name.
                newSearchResult.OriginalName = newSearchResult.Name =
                    new BralemexSchemaSearchService().GetSearchResultName(
                        existingElement,
                        projectLanguage);
            }

            // These result fields of the existing element are matched by name against each layer
            // field below.
            var resultFields =
                new BralemexSchemaFieldService().GetResultFieldsFromSearchResultElement(
                    existingElement);

            if (layer is IFieldLayer fieldLayer)
            {
                // Shape fields are skipped and the rest are ordered by FieldInx, so the field
                // elements follow the layer's field order. A layer that is not an IFieldLayer gets
                // a result with no fields.
                fieldLayer.Fields.Where(f => !f.IsShapeField)
                    .OrderBy(f => f.FieldInx)
                    .ToList()
                    .ForEach(
                        f =>
                        {
                            AddSearchResultFieldElementtoSearchResult(
                                existingElement,
                                projectLanguage,
                                f,
                                newSearchResult,
                                resultFields);
                        });
            }

            // The result is added to the collection before it is returned, so callers receive an
            // element that is already in SearchResults.
            searchResults.Add(newSearchResult);

            return newSearchResult;
        }

        private static int GetSearchResultFieldOrder(
            LayerField layerField,
            List<IXmlElement> resultFields)
        {
            var existingElement = LayerElement.GetExistingSearchResultField(layerField, resultFields);
            return existingElement != null
                       ? existingElement.GetPositionOfElementInParent()
                       : int.MaxValue;
        }

        private static void AddSearchResultFieldElementtoSearchResult(
            IXmlElement existingElement,
            string projectLanguage,
            LayerField layerField,
            SearchResultElement newSearchResult,
            List<IXmlElement> resultFields)
        {
            // The alias is left blank when it equals the name (case-sensitive). By default the
            // field is hidden if it is the object id field or if the layer marks it as not shown.
            var resultField = new SearchResultFieldElement
                                  {
                                      AliasName = string.Equals(layerField.Name, layerField.Alias)
                                                      ? ""
                                                      : layerField.Alias,
                                      Name = layerField.Name,
                                      IsShowField = !layerField.IsObjectIdField && layerField.IsFieldShown,
                                      ParentSearchResult = newSearchResult
                                  };

            var existingSearchResultElement =
                LayerElement.GetExistingSearchResultField(layerField, resultFields);

            if (existingSearchResultElement != null)
            {
                // exists in project, populate fields
                resultField.IsExisting = true;
                // Each value read from the project is also stored in its *Original counterpart, so
                // the field's own change detection starts from the project state.
                resultField.AliasName = resultField.AliasNameOriginal =
                    new BralemexSchemaResourceService().GetResourceFromElement(
                        existingSearchResultElement,
                        BralemexSchemaConstants.ATTRIBUTE_DISPFIELDALIAS,
                        projectLanguage);
                resultField.SortMode = resultField.SortModeOriginal =
                    existingSearchResultElement.GetAttribute(
                        BralemexSchemaConstants.ATTRIBUTE_SORTMODE);
                // The sort order attribute is stored as SortObjectName.
                resultField.SortObjectName = resultField.SortObjectNameOriginal =
                    existingSearchResultElement.GetAttribute(
                        BralemexSchemaConstants.ATTRIBUTE_SORTORDER);
                // Only an explicit false in the display attribute hides the field; any other
                // result of GetBoolAttribute leaves it shown.
                resultField.IsShowField = resultField.IsShowFieldOriginal =
                                              !(existingSearchResultElement.GetBoolAttribute(
                                                    BralemexSchemaConstants.ATTRIBUTE_DISPFIELD)
                                                == false);

            }
            else if (existingElement != null)
            {
                // does not exist in project, so has to be hidden
                resultField.IsShowField = false;
            }

            newSearchResult.SearchResultFieldElements.Add(resultField);
        }

        private static IXmlElement GetExistingSearchResultField(
            LayerField layerField,
            List<IXmlElement> resultFields)
        {
            // Matches case-insensitively and the first hit wins, so a selection field "OBJECTID"
            // matches a layer field "ObjectId". A result field without the attribute matches only
            // a layer field whose name is null.
            return resultFields.FirstOrDefault(
                rf => string
                    .Equals(
                        rf?.GetAttribute(
                                BralemexSchemaConstants.ATTRIBUTE_SELFIELD)
                            ?.ToLower(),
                        layerField.Name?.ToLower()));
        }

        public List<string> GetChanges()
        {
            // Localised yes/no words used to render every flag value in the lines below.
            var no = GlobalisationHelper.LocaliseString("BUTTON_NO");
            var yes = GlobalisationHelper.LocaliseString("BUTTON_YES");

            var resultStrings = new List<string>();

            // A layer that is not yet mapped gets a single "create" line when any flag is on.
            if (!IsInLayerMapping)
            {
                if (IsIdentifySelectPossible || IsSearchPossible || IsMapTipSet)
                {
                    resultStrings.Add(
                        GlobalisationHelper.LocaliseString(
                            "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_CREATE") ?? "");
                }
            }

            // WFS layers report nothing beyond that create line.
            if (!IsWfsLayer)
            {
                // A mapped layer reports "old -> new", for example "Search: no -> yes"; an
                // unmapped layer reports only the new value.
                if (IsSearchPossibleOriginal != IsSearchPossible)
                {
                    if (IsInLayerMapping)
                    {
                        resultStrings.Add(
                            GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH") + ": " +
                            (IsSearchPossibleOriginal ? yes : no) + " -> " + (IsSearchPossible ? yes : no));
                    }
                    else
                    {
                        resultStrings.Add(
                            GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH") + ": " +
                            (IsSearchPossible ? yes : no));
                    }
                }

                if (IsIdentifySelectPossibleOriginal != IsIdentifySelectPossible)
                {
                    if (IsInLayerMapping)
                    {
                        resultStrings.Add(
                            GlobalisationHelper.LocaliseString(
                                "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_IDENTIFYSELECT") + ": " + (IsIdentifySelectPossibleOriginal ? yes : no) + " -> " +
                            (IsIdentifySelectPossible ? yes : no));
                    }
                    else
                    {
                        resultStrings.Add(
                            GlobalisationHelper.LocaliseString(
                                "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_IDENTIFYSELECT") + ": " + (IsIdentifySelectPossible ? yes : no));
                    }
                }

                if (IsMapTipSetOriginal != IsMapTipSet)
                {
                    if (IsInLayerMapping)
                    {
                        resultStrings.Add(
                            GlobalisationHelper.LocaliseString(
                                            "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_MAPTIP") + ": " + (IsMapTipSetOriginal ? yes : no) + " -> "
                                        + (IsMapTipSet ? yes : no));
                    }
                    else
                    {
                        resultStrings.Add(
                            GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_MAPTIP") + ": " + (IsMapTipSet ? yes : no));
                    }
                }

                // The old value is shown only for a mapped layer whose original scale is not 0.
                // Going from 0 to 5000 therefore prints only the label and 5000, separated by a
                // space and not by a colon.
                if (ReferenceScaleOriginal != ReferenceScale)
                {
                    if (IsInLayerMapping && ReferenceScaleOriginal != 0)
                    {
                        resultStrings.Add(
                            string.Format(
                                "{0} {1} -> {2}",
                                GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_REFERENCE_SCALE"),
                                ReferenceScaleOriginal,
                                ReferenceScale));
                    }
                    else
                    {
                        resultStrings.Add(
                            string.Format(
                                "{0} {1}",
                                GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_REFERENCE_SCALE"),
                                ReferenceScale));
                    }
                }
            }

            return resultStrings;
        }

        public List<string> GetSearchResultChanges()
        {
            var resultStrings = new List<string>();

            // Compares the id of the selected result's existing element with the original id; a
            // null selection passes null to the id lookup. The line names the selection, or shows
            // the localised empty text when nothing is selected.
            if (!string.Equals(
                    new BralemexSchemaLayerLayerGroupService().GetSearchResultId(
                        this.SelectedSearchResult?.ExistingSearchResultElement),
                    this.SelectedSearchResultIdOriginal))
            {
                resultStrings.Add(
                    GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_NAME_SHORT") + " "
                    + (this.SelectedSearchResult?.Name ?? GlobalisationHelper.LocaliseString("ATTRIBUTE_VIEW_ATTRIBUTE_EMPTY")));
            }

            SearchResultsFilteredForResult.ToList().ForEach(
                sr =>
                    {
                        var searchResultStrings = new List<string>();

                        // A result with no existing element is new. Its name is appended in
                        // parentheses only when it is set.
                        if (sr.ExistingSearchResultElement == null)
                        {
                            // search result did not exist -> new
                            if (string.IsNullOrEmpty(sr.Name))
                            {
                                searchResultStrings.Add(
                                    GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCHRESULT") ?? "");
                            }
                            else
                            {
                                searchResultStrings.Add(
                                    GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCHRESULT") + " (" + sr.Name + ")");
                            }
                        }
                        else if (!string.Equals(sr.OriginalName, sr.Name) && !string.IsNullOrEmpty(sr.OriginalName))
                        {
                            // search result name changed
                            searchResultStrings.Add(
                                GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_NAME_SHORT") + " "
                                + sr.OriginalName + " -> " + sr.Name);
                        }
                        else if (!string.Equals(sr.OriginalName, sr.Name))
                        {
                            // Reached when the name changed but OriginalName is null or empty, so
                            // only the new name is shown.
                            searchResultStrings.Add(
                                GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_NAME_SHORT") + " "
                                + sr.Name);
                        }

                        sr.SearchResultFieldElements.ToList().ForEach(
                            field =>
                                {
                                    // Each field with at least one change adds one entry that
                                    // lists all of that field's changes.
                                    if (field.GetChanges().Count > 0)
                                    {
                                        searchResultStrings.Add(
                                            GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD")
                                            + " " + field.Name + " (" + string.Join(", ", field.GetChanges()) + ")");
                                    }
                                });

                        if (searchResultStrings.Count > 0)
                        {
                            // A result produces one line only if it has something to report, for
                            // example "Parcels: [Field AREA (…), …]".
                            resultStrings.Add(sr.Name + ": " + "[" + string.Join(", ", searchResultStrings) + "]");
                        }
                    });
            return resultStrings;
        }

        public static string GetHashValueFromLayers(List<LayerElement> layers)
        {
            // The per-layer hashes are joined in list order, so reordering the layers changes the
            // result.
            return new CryptoFacade().GetHashSum(string.Join(",", layers.Select(l => l.OriginalHashValue).ToList()));
        }
    }
}
