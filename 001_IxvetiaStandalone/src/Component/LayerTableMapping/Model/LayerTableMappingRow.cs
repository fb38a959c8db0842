/*
 * One row of a layer/table mapping grid. It pairs an Esri layer identifier from a service
 * connection with an optional project-configuration layer chosen from candidate layers. Assigning
 * a candidate through the property updates the mapped state and unmaps conflicting sibling rows
 * found through the owning view model. It then asks that view model to UpdateEntries; the
 * constructor uses the path without that refresh. Setting IsMapped either clears the selection or
 * picks the candidate with the highest string-matching value. GetFinalModelForSaveMapping turns
 * the row into a change record, or returns null when the initial mapping is kept.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.Standalone.Component.LayerTableMapping.Model
{
    public class LayerTableMappingRow : Caliburn.Micro.PropertyChangedBase
    {
        public Project.Model.IEsriConnectorProjectConnectionServiceMapping EsriConnectorProjectConnection { get; private set; }
        /// <summary>
        /// The owning view model. It supplies the sibling rows in MapViewSelectedConnection and is
        /// refreshed after user selections.
        /// </summary>
        private ILayerTableMappingViewModel _ViewModelToUpdate;
        
        private PossibleProjectConfigurationLayer _ProjectConfigurationLayerIdentifier;
        private bool _IsMapped;

        private readonly List<PossibleProjectConfigurationLayer> _PossibleProjectConfigurationLayers = new List<PossibleProjectConfigurationLayer>();

        public LayerTableMappingRow(Project.Model.IEsriConnectorProjectConnectionServiceMapping connection, ILayerTableMappingViewModel viewModelToUpdate, PossibleProjectConfigurationLayer selectedValue,
            string esriLayerIdentifier, bool isFeatureService, bool isEsriTable, bool wasIsTable, bool isGroupLayer, bool isAnnoationLayer, int layerDepthFirstNr, LayerTableMappingState state)
        {
            LayerDepthFirstNr = layerDepthFirstNr;
            IsFeatureService = isFeatureService;
            EsriConnectorProjectConnection = connection;
            IsTable = isEsriTable;

            EsriLayerIdentifier = esriLayerIdentifier;

            MapState = state;
            IsMapped = MapState == LayerTableMappingState.MAPPED;
            IsGrouplayer = isGroupLayer;
            IsAnnotationLayer = isAnnoationLayer;

            // A type change is recorded only for rows that are not mapped and whose table-or-layer
            // kind differs from wasIsTable.
            if (MapState == LayerTableMappingState.NOTMAPPED && IsTable != wasIsTable)
                IsTypeChanged = true;

            _ViewModelToUpdate = viewModelToUpdate;
            // _IsMapped ends up derived from whether selectedValue has a non-empty
            // LayerIdentifier. This path does not call UpdateEntries.
            SetProjectConfigurationLayerIdentifierWithoutUpdate(selectedValue);

            // Snapshot of the initial selection. IsEdited and GetFinalModelForSaveMapping compare
            // against it.
            FirstTimeProjectConfigurationIdentifierName = ProjectConfigurationLayerIdentifier?.LayerIdentifier;
        }

        public string FirstTimeProjectConfigurationIdentifierName { get; private set; }

        public bool IsRootLayer => IsRootLayerByLayerIdentifier(EsriLayerIdentifier);

        public static bool IsRootLayerByLayerIdentifier(string layerIdentifier)
        {
            // "//" separates levels in an identifier, so "Roads" is a root and "Roads//Bridges" is
            // not. A null identifier also counts as a root.
            return layerIdentifier == null || !layerIdentifier.Contains("//");
        }

        public string EsriLayerIdentifier { get; set; }

        public string ShownEsriLayerIdentifier => XmlModel.Bralemex.BralemexSchema.LayerIdentifierToDisplayName(EsriLayerIdentifier);
        
        public PossibleProjectConfigurationLayer ProjectConfigurationLayerIdentifier
        {
            get => _ProjectConfigurationLayerIdentifier;
            set
            {
                SetProjectConfigurationLayerIdentifierWithoutUpdate(value);
                // Unlike the constructor path, a selection made through the property also
                // refreshes the view model's entries.
                _ViewModelToUpdate.UpdateEntries(false, false);
            }
        }

        public void SetProjectConfigurationLayerIdentifierWithoutUpdate(PossibleProjectConfigurationLayer value)
        {
            _ProjectConfigurationLayerIdentifier = value;

            NotifyOfPropertyChange(() => ProjectConfigurationLayerIdentifier);
            // A selection with a null or empty identifier counts as unmapped.
            _IsMapped = !string.IsNullOrEmpty(_ProjectConfigurationLayerIdentifier?.LayerIdentifier);
            NotifyOfPropertyChange(() => IsMapped);

            NotifyOfPropertyChange(() => IsProjectConfigurationLayerIdentifierTextBoxShown);

            NotifyOfPropertyChange(() => IsEdited);
            // For a root row with a selection, other rows under the same Esri prefix whose
            // selection lies outside this row's selected prefix are unmapped. Example: root "A"
            // mapped to "X" unmaps a child "A//b" mapped to "Y//b", but keeps one mapped to
            // "X//b". This row is kept because its own selection matches the prefix.
            if (IsRootLayer)
                _ViewModelToUpdate.MapViewSelectedConnection.Where(
                    x => x.EsriLayerIdentifier.StartsWith(EsriLayerIdentifier) && ProjectConfigurationLayerIdentifier?.LayerIdentifier != null &&
                         x?.ProjectConfigurationLayerIdentifier?.LayerIdentifier.StartsWith(ProjectConfigurationLayerIdentifier?.LayerIdentifier) != true).ToList()
                    .ForEach(x => x.IsMapped = false);
            // Each candidate identifier may be mapped by only one row, so any other row holding
            // the same identifier is unmapped. When value is null, this matches only rows that are
            // already unmapped, and setting IsMapped to false on them does nothing.
            _ViewModelToUpdate.MapViewSelectedConnection?.Where(x => string.Equals(x.ProjectConfigurationLayerIdentifier?.LayerIdentifier, value?.LayerIdentifier) && x != this)?.ToList()?.ForEach(x => x.IsMapped = false);
        }

        public bool IsTable { get; private set; }
        public bool IsTypeChanged { get; set; }

        public int LayerDepthFirstNr { get; }

        public bool IsFeatureService { get; private set; }
        
        public bool IsProjectConfigurationLayerIdentifierTextBoxShown =>
            ProjectConfigurationLayerIdentifier != null && PossibleProjectConfigurationLayers.Count == 1;

        public bool IsMapped
        {
            get => _IsMapped;
            // Setting false on a mapped row clears the selection through the full property, so the
            // view model is refreshed. Setting true on an unmapped row selects the best candidate,
            // and does nothing when there are no candidates. Any other combination is ignored.
            set
            {
                if (!value && _IsMapped)
                {
                    ProjectConfigurationLayerIdentifier = null;
                    return;
                }

                if (value && !_IsMapped && _PossibleProjectConfigurationLayers.Count > 0)
                    ProjectConfigurationLayerIdentifier = MapToMostPossibleLayer();
            }
        }

        private PossibleProjectConfigurationLayer MapToMostPossibleLayer()
        {
            // The comparer compares b before a, so candidates are sorted in descending order of
            // GetStringMatchingDistance against EsriLayerIdentifier. The first one, the largest
            // value, is taken. OrderBy is stable, so ties keep their list order. Returns null for
            // an empty list.
            return _PossibleProjectConfigurationLayers
                .OrderBy(e => e.LayerIdentifier, Comparer<string>.Create((string a, string b) => Ixvetia.Shared.Helper.StringHelper.GetStringMatchingDistance(b, EsriLayerIdentifier).CompareTo(Ixvetia.Shared.Helper.StringHelper.GetStringMatchingDistance(a, EsriLayerIdentifier)))).FirstOrDefault();
        }

        /// <summary>
        /// Compares the current identifier with the snapshot using an ordinal match. A row that had
        /// no selection and still has none is not edited.
        /// </summary>
        public bool IsEdited => !string.Equals(FirstTimeProjectConfigurationIdentifierName, ProjectConfigurationLayerIdentifier?.LayerIdentifier);

        public LayerTableMappingState MapState { get; set; }

        public List<PossibleProjectConfigurationLayer> PossibleProjectConfigurationLayers => _PossibleProjectConfigurationLayers;

        public bool IsGrouplayer { get; internal set; }

        public bool IsAnnotationLayer { get; internal set; }

        public LayerTableMappingRowChange GetFinalModelForSaveMapping()
        {
            var finalLayerIdentifierNew = IsMapped ? EsriLayerIdentifier : null;
            // A newly created layer has no old identifier, so it reports null as the old value.
            var finalLayerIdentifierOld = ProjectConfigurationLayerIdentifier?.IsNewCreated == true ? null : ProjectConfigurationLayerIdentifier?.LayerIdentifier;

            // Returns null (no change) when the row still points at its original existing layer
            // and its type is unchanged. An unmapped row, or one mapped to a newly created layer,
            // always yields a record.
            if (finalLayerIdentifierOld != null &&
                string.Equals(finalLayerIdentifierOld, FirstTimeProjectConfigurationIdentifierName) && !IsTypeChanged)
                return null;
            
            return new LayerTableMappingRowChange()
            {
                ProjectServiceId = EsriConnectorProjectConnection.ProjectServiceID,
                ServiceNameRest = EsriConnectorProjectConnection.ProjectServiceNameRest,
                LayerIdentifierOld = finalLayerIdentifierOld,
                LayerIdentifierOldProjectServiceId = ProjectConfigurationLayerIdentifier?.ServiceId,
                LayerIdentifierNew = finalLayerIdentifierNew,
                FirstTimeIdentifier = FirstTimeProjectConfigurationIdentifierName,
                IsFeatureService = EsriConnectorProjectConnection.IsFeatureService,
                IsTable = IsTable,
                IsGroupLayer = ProjectConfigurationLayerIdentifier?.IsGroupLayer,
                IsAnnotationLayer = ProjectConfigurationLayerIdentifier?.IsAnnotationLayer,
                IsTableChanged = IsTypeChanged
            };
        }
    }

    /// <summary>
    /// Plain data record that carries one row's mapping change to the code that saves the mapping.
    /// </summary>
    public class LayerTableMappingRowChange
    {
        public string ProjectServiceId { get; set; }
        public string ServiceNameRest { get; set; }
        public string LayerIdentifierOldProjectServiceId { get; set; }
        public string LayerIdentifierOld { get; set; }
        public string LayerIdentifierNew { get; set; }
        public string FirstTimeIdentifier { get; set; }
        public bool IsFeatureService { get; set; }
        public bool IsTable { get; set; }
        public bool? IsGroupLayer { get; set; }
        public bool? IsAnnotationLayer { get; set; }
        public bool IsTableChanged { get; set; }
    }
}
