/*
 * Holds one condition row of a stored query in a layer wizard, with a current and an "Original"
 * copy of each editable value. Setting SelectedField drives the work. It rebuilds the allowed
 * comparison operators from the layer field's type and refreshes the field lists of every
 * condition in the same stored query, so a field picked here drops out of the others. It also
 * offers the auto choice search type only for non-numeric fields. SortMode and AliasName are
 * copied to every condition under the parent LayerElement that shares the selected field.
 * GetChanges compares current values with the Original ones to build localised change lines, and
 * collection edits run through DispatcherHelper on the UI thread.
 */
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Caliburn;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
    /// <summary>
    /// Condition element.
    /// </summary>
    public class StoredQueryConditionElement : GlobalisedScreen
    {
        /// <summary>
        /// Private member.
        /// </summary>
        private string? _SelectedField;

        /// <summary>
        /// Gets the original hash.
        /// </summary>
        public string OriginalHashValue
        {
            get
            {
                // Recomputed on every read from the current values, concatenated without
                // separators; null strings add nothing and enums add their names.
                return new CryptoFacade()
                    .GetHashSum(
                        $"{this.SelectedField}" +
                        $"{this.Condition}" +
                        $"{this.SearchField}" +
                        $"{this.Link}" +
                        $"{this.HierarchyLevel}" +
                        $"{this.IsRequiredSearchField}" +
                        $"{this.SortMode}" +
                        $"{this.AliasName}");
            }
        }

        /// <summary>
        /// Selected field.
        /// </summary>
        public string? SelectedField
        {
            get => this._SelectedField;
            set
            {
                // Stored first because the update calls below read SelectedField.
                this._SelectedField = value;

                // If the name is not found on the layer, this call assigns "" to SelectedField,
                // re-entering this setter. The inner pass clears the operators and finishes, then
                // this outer pass continues with _SelectedField already "".
                this.UpdatePossibleConditionsAndFields();
                // Refreshes this row and then every sibling, this one included. A sibling that
                // still offers the newly picked field removes it, and the previously picked field
                // becomes available to them again.
                this.UpdateFields();
                this.StoredQuery.Conditions
                    .ToList()
                    .ForEach(c =>
                    {
                        c.UpdateFields();
                    }
                );

                // The name match here is exact-case. A missing layer, an unknown name or a
                // non-numeric field all fail the IsNumType check. For example, "" after an
                // unknown-name reset still gets the auto choice type offered.
                if (this._SelectedField != null
                    && this.Layer?.Fields?.FirstOrDefault(f => string.Equals(f?.Name, this._SelectedField))?.IsNumType != true)
                {
                    if (!this.AvailableSearchFieldTypes.Any(a => a == SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO))
                    {
                        this.AvailableSearchFieldTypes.Add(SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO);
                    }
                }
                else
                {
                    // Taken for a null selection or a numeric field: the auto choice type is
                    // withdrawn from the offered types.
                    this.AvailableSearchFieldTypes.Remove(this.AvailableSearchFieldTypes.FirstOrDefault(a => a == SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO));
                }

                // Keeps SearchField valid against the offered types. For example, auto choice
                // picked on a text field falls back to plain choice when a numeric field is
                // chosen.
                if (!this.AvailableSearchFieldTypes.Contains(this.SearchField))
                {
                    this.SearchField = SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOICE;
                }

                // SearchField is a plain auto property that raises no notification itself, so its
                // change is announced here together with the list and the selection.
                this.NotifyOfPropertyChange(() => this.AvailableSearchFieldTypes);
                this.NotifyOfPropertyChange(() => this.SelectedField);
                this.NotifyOfPropertyChange(() => this.SearchField);
            }
        }

        /// <summary>
        /// The selected value of initial instance.
        /// </summary>
        public string? SelectedFieldOriginal { get; set; }

        /// <summary>
        /// List of fields not yet used by another condition.
        /// </summary>
        public ObservableCollection<string> Fields
        {
            // Filled and trimmed by UpdateFields: it holds the layer field names not selected by
            // any other condition of the same stored query.
            get;
        } = new ObservableCollection<string>();

        /// <summary>
        /// Available search fìeld types.
        /// </summary>
        public ObservableCollection<SearchFieldType> AvailableSearchFieldTypes { get; } = new ObservableCollection<SearchFieldType>
        {
            SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_TEXT,
            SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOICE,
            SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO,
            SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_EXTENDED,
        };

        /// <summary>
        /// Selected search field type.
        /// </summary>
        public SearchFieldType SearchField { get; set; } = SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO;

        /// <summary>
        /// Searrch field type value of initial instance.
        /// </summary>
        public SearchFieldType SearchFieldOriginal { get; set; } = SearchFieldType.STOREDQUERY_SEARCHFIELD_TYPE_CHOISE_AUTO;

        /// <summary>
        /// The link of element.
        /// </summary>
        public LinkType Link { get; set; } = LinkType.STOREDQUERY_LINK_TYPE_AND;

        /// <summary>
        /// The link of initial element.
        /// </summary>
        public LinkType LinkOriginal { get; set; } = LinkType.STOREDQUERY_LINK_TYPE_AND;

        /// <summary>
        /// A list of possible conditions of selected field.
        /// </summary>
        public ObservableCollection<ConditionType> PossibleConditions { get; } = new ObservableCollection<ConditionType>();

        /// <summary>
        /// The selected search condition.
        /// </summary>
        public ConditionType Condition { get; set; }

        /// <summary>
        /// The search condition of initial instance.
        /// </summary>
        public ConditionType ConditionOriginal { get; set; }

        /// <summary>
        /// The height of navigation structure.
        /// </summary>
        public string? HierarchyLevel { get; set; }

        /// <summary>
        /// Hierarchy level original.
        /// </summary>
        public string? HierarchyLevelOriginal { get; set; }

        /// <summary>
        /// Is required search field original.
        /// </summary>
        public bool IsRequiredSearchFieldOriginal { get; set; }

        /// <summary>
        /// Is or not the selected field required search field.
        /// </summary>
        public bool IsRequiredSearchField { get; set; }

        /// <summary>
        /// Sort mode original.
        /// </summary>
        public string? SortModeOriginal { get; set; }

        /// <summary>
        /// Private member.
        /// </summary>
        public string? _SortMode;

        /// <summary>
        /// Sort mode.
        /// </summary>
        public string? SortMode
        {
            get => this._SortMode;
            set
            {
                // Assigned before the loop, which visits this instance too and writes the same
                // value again.
                this._SortMode = value;

                // Covers the conditions of all stored queries under the layer element, not just
                // this one. Writing _SortMode directly avoids re-entering this setter for each
                // match. string.Equals treats two null selections as equal, so with no field
                // chosen every condition without a field is updated.
                this.LayerElement.StoredQueries
                  .Where(s => s != null && s.Conditions != null)
                  .SelectMany(s => s.Conditions)
                  .ToList()
                  .ForEach(condition =>
                  {
                      if (string.Equals(condition.SelectedField, this.SelectedField))
                      {
                          condition._SortMode = value;
                          this.NotifyOfPropertyChange(() => condition.SortMode);
                      }
                  });

                this.NotifyOfPropertyChange(() => this.SortMode);
            }
        }

        /// <summary>
        /// Private member.
        /// </summary>
        private string? _AliasName;

        /// <summary>
        /// Alias name.
        /// </summary>
        public string? AliasName
        {
            // Same propagation rule as SortMode: every condition with an equal SelectedField
            // across the layer element's stored queries receives the alias.
            get => this._AliasName;
            set
            {
                this._AliasName = value;

                this.LayerElement.StoredQueries
                  .Where(s => s != null && s.Conditions != null)
                  .SelectMany(s => s.Conditions)
                  .ToList()
                  .ForEach(condition =>
                  {
                      if (string.Equals(condition.SelectedField, this.SelectedField))
                      {
                          // Backing-field write, so matched conditions do not repeat the
                          // propagation loop.
                          condition._AliasName = value;
                          this.NotifyOfPropertyChange(() => condition.AliasName);
                      }
                  });

                this.NotifyOfPropertyChange(() => this.AliasName);
            }
        }

        /// <summary>
        /// Alias name original.
        /// </summary>
        public string? AliasNameOriginal { get; set; }

        /// <summary>
        /// Object constructor.
        /// </summary>
        /// <param name="layer">Layer instance.</param>
        /// <param name="layerElement">Parent layer element.</param>
        /// <param name="storedQuery">Parent stored query.</param>
        public StoredQueryConditionElement(IFieldLayer layer, LayerElement layerElement, StoredQueryElement storedQuery)
        {
            // All three references are set before UpdateFields, which reads Layer and
            // StoredQuery.Conditions. When created through AddCondition, this instance is not yet
            // in that collection at this point.
            this.Layer = layer;
            this.LayerElement = layerElement;
            this.StoredQuery = storedQuery;

            this.UpdateFields();
        }

        /// <summary>
        /// Private methd. 
        /// Updates the possible conditions of the selected field.
        /// </summary>
        private void UpdatePossibleConditionsAndFields()
        {
            // Without a layer there is nothing to derive from, so PossibleConditions keeps its
            // contents.
            if (this.Layer == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.SelectedField))
            {
                // An empty selection leaves no operators to offer; the clear is handed to the UI
                // thread through DispatcherHelper.
                DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
                {
                    this.PossibleConditions.Clear();
                });

                return;
            }

            // Case-insensitive lookup, so a selection of "NAME" matches a layer field named
            // "Name".
            var field = this.Layer?.Fields?.FirstOrDefault(f => string.Equals(f?.Name?.ToLower(), this.SelectedField?.ToLower()));

            if (field == null)
            {
                // An unknown name is reset to "". Through the setter this clears
                // PossibleConditions on the re-entered pass.
                this.SelectedField = "";
                return;
            }

            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
            {
                this.PossibleConditions.Clear();
                // Equals and like are offered for every field type; numeric and object id fields
                // get five more comparisons, seven in total.
                this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_EQUALS);
                this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_LIKE);

                if (field.IsNumType || field.IsObjectIdField)
                {
                    this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_GREATER);
                    this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_SMALLER_NEGATED);
                    this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_SMALLER);
                    this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_GREATER_NEGATED);
                    this.PossibleConditions.Add(ConditionType.STOREDQUERY_SYN_BETWEEN);
                }

                // A still-offered operator is kept; otherwise the operator falls back to equals.
                // For example, between chosen on a numeric field becomes equals after switching to
                // a text field.
                if (!this.PossibleConditions.Contains(this.Condition))
                {
                    this.Condition = ConditionType.STOREDQUERY_SYN_EQUALS;
                }

                // Raised whether or not Condition changed, since the operator list itself was
                // rebuilt.
                this.NotifyOfPropertyChange(() => this.Condition);
            });
        }

        /// <summary>
        /// Private methd. 
        /// Updates the list of fields not yet used by another condition.
        /// </summary>
        private void UpdateFields()
        {
            // With no layer, the Fields collection is left untouched.
            if (this.Layer == null)
            {
                return;
            }

            // A name is excluded when another condition of the same stored query has selected it,
            // compared case-insensitively. For example, if a sibling selected "name", the layer
            // field "Name" is missing from this list, while this row's own selection stays in it.
            List<string> notFieldsMappedYet = this.Layer.Fields
                .Where(f => !this.StoredQuery.Conditions.Any(c => c != this && string.Equals(f.Name?.ToLower(), c.SelectedField?.ToLower())))
                .Select(f => f.Name)
                .ToList();

            DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
                {
                    // Syncs incrementally instead of clearing: missing names are added and stale
                    // ones removed, so an entry that stays valid is never removed and re-added.
                    notFieldsMappedYet
                        .Where(f => !this.Fields.Contains(f))
                        .ToList()
                        .ForEach(f => this.Fields.Add(f));

                    this.Fields
                        .Where(f => !notFieldsMappedYet.Contains(f))
                        .ToList()
                        .ForEach(f => this.Fields.Remove(f));
                }
            );
        }

        /// <summary>
        /// Close button clicked to remove this element.
        /// </summary>
        public void RemoveClicked()
        {
            // The removed row is recorded in RemovedConditions, which GetChanges checks to report
            // it as a removal.
            this.StoredQuery.Conditions.Remove(this);
            this.StoredQuery.RemovedConditions.Add(this);

            // When the last condition goes, the layer element's CreateNewCondition is called.
            if (this.StoredQuery.Conditions.Count == 0)
            {
                this.LayerElement.CreateNewCondition();
            }

            // The remaining rows refresh their field lists, so the removed row's field becomes
            // selectable again.
            this.StoredQuery.Conditions
                    .ToList()
                    .ForEach(c =>
                    {
                        c.UpdateFields();
                    }
                );
        }

        /// <summary>
        /// Referenced layer.
        /// </summary>
        public IFieldLayer? Layer { get; set; }

        /// <summary>
        /// Parent layer element.
        /// </summary>
        public LayerElement LayerElement { get; set; }

        /// <summary>
        /// Parent stored query.
        /// </summary>
        public StoredQueryElement StoredQuery { get; internal set; }

        /// <summary>
        /// Returns whenter this condition objekt is based on an existing condition.
        /// </summary>
        public bool IsExisting { get; set; }

        /// <summary>
        /// The existing condition element.
        /// </summary>
        public IXmlElement ExistingElement { get; internal set; }

        /// <summary>
        /// Returns List of changes done by this Instance if exists.
        /// </summary>
        /// <returns>List of changes done by this Instance (list can be empty).</returns>
        public List<string> GetChanges()
        {
            // Localised once and reused to render the required flag in both the new-row and the
            // changed-row cases.
            string no = GlobalisationHelper.LocaliseString("BUTTON_NO");
            string yes = GlobalisationHelper.LocaliseString("BUTTON_YES");

            List<string> changes = new List<string>();

            // There are three cases. A row not based on an existing element lists a creation line
            // plus its current values, even if it was later removed. An existing row that was
            // removed yields only a removal line. Any other existing row lists one line per
            // differing property.
            if (!this.IsExisting)
            {
                // A missing translation is replaced with an empty string so that the list never
                // holds null.
                changes.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_CREATE") ?? "");
                if (!string.IsNullOrEmpty(this.AliasName))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_ALIAS")}: {this.AliasName}");
                }
                changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_CONDITION")}: {GlobalisationHelper.LocaliseEnumByDescription(typeof(ConditionType), this.Condition)}");
                if (!string.IsNullOrEmpty(this.HierarchyLevel))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_HIERARCHY")}: {this.HierarchyLevel}");
                }
                changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_LINK")}: {GlobalisationHelper.LocaliseEnumByDescription(typeof(LinkType), this.Link)}");
                changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_SEARCHFIELDTYPE")}: {GlobalisationHelper.LocaliseEnumByDescription(typeof(SearchFieldType), this.SearchField)}");
                changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_SEARCHFIELDREQUIRED")}: {(this.IsRequiredSearchField ? yes : no)}");
                if (!string.IsNullOrEmpty(this.SortMode))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_SORTMODE")}: {this.SortMode}");
                }
            }
            else if (this.IsExisting && this.StoredQuery.RemovedConditions.Contains(this))
            {
                changes.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_REMOVE") ?? "");
            }
            else if (this.IsExisting)
            {
                // string.Equals treats null and "" as different, so an original null with a
                // current "" still produces an alias line.
                if (!string.Equals(this.AliasName, this.AliasNameOriginal))
                {
                    // With no previous alias, only the new value is shown. For example, "" to
                    // "Roads" gives "…: Roads", while "Streets" to "Roads" gives "…: Streets ->
                    // Roads".
                    if (string.IsNullOrEmpty(this.AliasNameOriginal))
                    {
                        changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_ALIAS")}: {this.AliasName}");
                    }
                    else
                    {
                        changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_ALIAS")}: {this.AliasNameOriginal} -> {this.AliasName}");
                    }
                }
                if (this.Condition != this.ConditionOriginal)
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_CONDITION")}: {GlobalisationHelper.LocaliseEnumByDescription(typeof(ConditionType), this.ConditionOriginal)} -> {GlobalisationHelper.LocaliseEnumByDescription(typeof(ConditionType), this.Condition)}");
                }
                if (!string.Equals(this.HierarchyLevel, this.HierarchyLevelOriginal))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_HIERARCHY")}: {this.HierarchyLevelOriginal} -> {this.HierarchyLevel}");
                }
                // object.Equals boxes both enum values and compares them by value, so this acts
                // like !=.
                if (!object.Equals(this.Link, this.LinkOriginal))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_LINK")}: {GlobalisationHelper.LocaliseEnumByDescription(typeof(LinkType), this.LinkOriginal)} -> {GlobalisationHelper.LocaliseEnumByDescription(typeof(LinkType), this.Link)}");
                }
                if (this.SearchField != this.SearchFieldOriginal)
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_SEARCHFIELDTYPE")}: {GlobalisationHelper.LocaliseEnumByDescription(typeof(SearchFieldType), this.SearchFieldOriginal)} -> {GlobalisationHelper.LocaliseEnumByDescription(typeof(SearchFieldType), this.SearchField)}");
                }
                if (!object.Equals(this.IsRequiredSearchField, this.IsRequiredSearchFieldOriginal))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_SEARCHFIELDREQUIRED")}: {(this.IsRequiredSearchFieldOriginal ? yes : no)} -> {(this.IsRequiredSearchField ? yes : no)}");
                }
                if (!string.Equals(this.SortMode, this.SortModeOriginal))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_SORTMODE")}: {this.SortModeOriginal} -> {this.SortMode}");
                }
                // The field change is checked last, so it appears as the final line for a row
                // whose field was switched.
                if (!string.Equals(this.SelectedField, this.SelectedFieldOriginal))
                {
                    changes.Add($"{GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY_FIELD")}: {this.SelectedFieldOriginal} -> {this.SelectedField}");
                }
            }

            // The list is empty for an existing, unremoved row whose values all equal their
            // originals.
            return changes;
        }
    }
}
