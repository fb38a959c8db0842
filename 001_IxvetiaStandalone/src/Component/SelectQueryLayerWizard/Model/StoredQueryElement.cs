using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
    /// <summary>
    /// StoredQuery element.
    /// </summary>
    public class StoredQueryElement : Screen
    {
        /// <summary>
        /// Original hash value initial instance.
        /// </summary>
        public string OriginalHashValue
        {
            get
            {
                // Combines the hashes of category, result, name and all conditions in order, so
                // reordering conditions changes the value; a null category or result adds nothing.
                return new CryptoFacade()
                    .GetHashSum(
                        this.SelectedSearchCateogry?.OriginalHashValue +
                        this.SelectedSearchResult?.OriginalHashValue +
                        this.Name +
                        string.Join("", this.Conditions.Select(sr => sr.OriginalHashValue))
                    );
            }
        }

        /// <summary>
        /// Parent layer element.
        /// </summary>
        public LayerElement Layer { get; set; } = null!;

        /// <summary>
        /// The existing search result element.
        /// </summary>
        public IXmlElement? ExistingStoredQueryElement { get; set; }

        /// <summary>
        /// A list of search categories.
        /// </summary>
        public ObservableCollection<SearchCategory> SearchCategories { get => this.Layer.WizardState.SearchCategories; }

        /// <summary>
        /// Backing member of the selected search category.
        /// </summary>
        public SearchCategory? _SelectedSearchCateogry;

        /// <summary>
        /// The selected search category.
        /// </summary>
        public SearchCategory? SelectedSearchCateogry
        {
            get => this._SelectedSearchCateogry;
            set
            {
                this._SelectedSearchCateogry = value;
                this.NotifyOfPropertyChange(() => this.SelectedSearchCateogry);
            }
        }

        /// <summary>
        /// The selected search category of initial instance.
        /// </summary>
        public SearchCategory? SelectedSearchCateogryOriginal { get; set; }

        /// <summary>
        /// Sets the name of a new SearchCategory.
        /// </summary>
        public string NewSearchCategory
        {
            set
            {
                // Null is not returned early: the lookup below also runs, and for a null value it
                // ends by setting the selection to null again.
                if (value == null)
                {
                    this.SelectedSearchCateogry = null;
                }

                // An existing category with the same exact name is reused, which keeps category
                // names unique in the shared list.
                SearchCategory? newSearchCategory = this.SearchCategories.FirstOrDefault(s => string.Equals(s?.SearchCategoryName, value));

                if (newSearchCategory != null)
                {
                    this.SelectedSearchCateogry = newSearchCategory;
                    return;
                }

                if (!string.IsNullOrEmpty(value))
                {
                    // A new category has no existing element, so IsNew is true and
                    // RemoveNewSearchCategory can later take it out.
                    newSearchCategory = new SearchCategory(value, null);
                    this.Layer.WizardState.SearchCategories.Add(newSearchCategory);
                    this.SelectedSearchCateogry = newSearchCategory;
                }
                else
                {
                    this.SelectedSearchCateogry = null;
                }
            }
        }

        /// <summary>
        /// The name of stored query.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Name of initial instance of stored query.
        /// </summary>
        public string? OriginalName { get; set; }

        /// <summary>
        /// List of conditions.
        /// </summary>
        public ObservableCollection<StoredQueryConditionElement> Conditions { get; } = new ObservableCollection<StoredQueryConditionElement>();

        /// <summary>
        /// List of removed conditions.
        /// </summary>
        public List<StoredQueryConditionElement> RemovedConditions { get; } = new List<StoredQueryConditionElement>();

        /// <summary>
        /// Is ths element edited.
        /// </summary>
        public bool IsEdited { get; set; } = false;

        /// <summary>
        /// Is or isn't the selected search result changed.
        /// </summary>
        public bool IsSelectedSearchResultChanged { get; internal set; }

        /// <summary>
        /// A member for SelectedSearchResult.
        /// </summary>
        public Standalone.Component.SelectIdentifyLayerWizard.Model.SearchResultElement? _SelectedSearchResult = null;

        /// <summary>
        /// The selected search result.
        /// </summary>
        public Standalone.Component.SelectIdentifyLayerWizard.Model.SearchResultElement? SelectedSearchResult
        {
            get => this._SelectedSearchResult;
            set
            {
                this._SelectedSearchResult = value;

                // The change flag compares the reference id stored in the loaded query with the id
                // of the chosen result; an empty id is made null so that no stored reference and
                // no chosen result compare as equal.
                string? queryResultRefId = new BralemexSchemaLayerLayerGroupService().GetQueryResultRefIdFromStoredQuery(this.ExistingStoredQueryElement);

                if (string.IsNullOrEmpty(queryResultRefId))
                {
                    queryResultRefId = null;
                }

                this.IsSelectedSearchResultChanged = !string.Equals(queryResultRefId, new BralemexSchemaLayerLayerGroupService().GetSearchResultId(this._SelectedSearchResult?.ExistingSearchResultElement));

                this.NotifyOfPropertyChange(() => this.SelectedSearchResult);
            }
        }

        /// <summary>
        /// Removes the new search category.
        /// </summary>
        public void RemoveNewSearchCategory()
        {
            // Only categories created in this wizard are removed from the shared list; existing
            // ones stay.
            if (this.SelectedSearchCateogry?.IsNew == true)
            {
                this.Layer.WizardState.SearchCategories.Remove(this.SelectedSearchCateogry);
                this.SelectedSearchCateogry = null;
            }
        }

        /// <summary>
        /// Returns whether the loaded stored query element
        /// is not able to be modelled in the this wizard.
        /// </summary>
        public bool IsExistingElementCanNotBeModelled
        {
            get
            {
                if (this.ExistingStoredQueryElement == null)
                {
                    return false;
                }

                // A loaded query is treated as not representable when any condition, at any depth,
                // carries the negate attribute set to true.
                return this.ExistingStoredQueryElement.GetChildrenRecursiveDeepSearch().Any(c =>
                {
                    return string.Equals(c.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SYN_CONDITION) && c.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_NEGATE) == true;
                });
            }
        }

        /// <summary>
        /// ToString() method of <see cref="StoredQueryElement"/>.
        /// Returns the caption of stored query in the Tree. Is <see cref="StoredQueryElement.IsEdited"/>
        /// false then returns the string for new search else Name of stored query.
        /// </summary>
        /// <returns>Name of stored query.</returns>
        public override string? ToString()
        {
            // Until the element is edited the tree shows the localised caption for a new search
            // instead of the name.
            if (!this.IsEdited)
            {
                return GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCH");
            }
            else
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Creates a special condition element of typ <see cref="StoredQueryConditionElement"/>.
        /// Adds them to stored query instance's <see cref="StoredQueryElement.Conditions"/>.
        /// </summary>
        /// <param name="layer">Referenced by layer instance for fields.</param>
        /// <param name="layerElement">Parent layer element.</param>
        internal void AddCondition(IFieldLayer layer, LayerElement layerElement)
            => this.Conditions.Add(new StoredQueryConditionElement(layer, layerElement, this));
    }
}
