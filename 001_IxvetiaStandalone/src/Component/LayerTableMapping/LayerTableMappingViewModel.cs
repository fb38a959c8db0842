/*
 * Builds and edits the mapping between the layers of connected map services and the layers of a
 * project configuration, then hands the result to a mapper that writes it. Reset stores the
 * project configuration and the list of unmapped layers from other services, creates one row list
 * per connection in _Rows, fills the rows from each connection's table of contents, and then
 * selects the first connection. The rows of the selected connection are copied into
 * MapViewSelectedConnection for the view; these are the same row objects, so edits made there show
 * up in _Rows. OnMap, OnMapAll and MapAllServices pass rows to MapperService together with the
 * project layers that the selected connection leaves unmapped.
 */
namespace Ixvetia.Standalone.Component.LayerTableMapping
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Unity;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.LayerTableMapping.Model;
    using Ixvetia.Standalone.Component.LayerTableMapping.Service;
    using Ixvetia.Standalone.Component.Project.Model;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
    using Ixvetia.UmDb;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex.Service;

    /// <summary>
    /// The dialog that maps the layers and tables of the connected services to the layers of the project
    /// configuration: one row per service layer, with the project layers it can be mapped to.
    /// </summary>
    public class LayerTableMappingViewModel : GlobalisedScreen, ILayerTableMappingViewModel
    {
        /// <summary>
        /// One entry per connection that has a TocMapping; the key set is the list of connections
        /// that Reset accepted, and each value holds that connection's rows in table-of-contents
        /// order.
        /// </summary>
        private readonly Dictionary<EsriConnectorProjectConnectionServiceMapping, List<LayerTableMappingRow>> _Rows = new Dictionary<EsriConnectorProjectConnectionServiceMapping, List<LayerTableMappingRow>>();
        private IProjectConfiguration _ProjectConfiguration;
        private List<IXmlElement> _CurrentlyNotMappedProjectIdentifierFromOtherServices = new List<IXmlElement>();
        private EsriConnectorProjectConnectionServiceMapping _SelectedEsriConnectorProjectConnection;

        #region Properties

        /// <summary>
        /// Unity fills these through property injection once the container resolves the view model,
        /// so they are null on an instance that was created directly.
        /// </summary>
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel { get; } = new WebOfficeErrorBoxViewModel();

        /// <summary>
        /// A new list is built on each read, so after the keys change the view only sees them when
        /// a change is raised, as Reset does.
        /// </summary>
        public List<EsriConnectorProjectConnectionServiceMapping> EsriConnectorProjectConnections => _Rows.Keys.ToList();

        public EsriConnectorProjectConnectionServiceMapping SelectedEsriConnectorProjectConnection
        {
            get { return _SelectedEsriConnectorProjectConnection; }
            set
            {
                _SelectedEsriConnectorProjectConnection = value;
                // The rows are reloaded before the change is raised, so a binding that reacts to
                // the new selection already finds its rows.
                RefreshMapViewSelectedConnection();
                NotifyOfPropertyChange(() => SelectedEsriConnectorProjectConnection);
            }
        }

        public ObservableCollection<LayerTableMappingRow> MapViewSelectedConnection { get; } = new ObservableCollection<LayerTableMappingRow>();

        public bool IsDeleteNotMappedEntries { get; set; }

        public bool IsDeleteNotMappedEntriesWithReferences { get; set; }

        public bool IsShowErrorMessage => !string.IsNullOrEmpty(SelectedEsriConnectorProjectConnection?.ErrorMessage);

        /// <summary>
        /// The project layers of the selected service that no row maps, and those of other services that are not mapped.
        /// </summary>
        public string CurrentlyNotMappedProjectIdentifierString => string.Join(", ", GetNotMappedProjectIdentifiers().Values.Concat(
            _CurrentlyNotMappedProjectIdentifierFromOtherServices.Select(e => BralemexSchemaGisServicesService?.GetLayerIdentifierFromXmlElement(e))).Where(s => !string.IsNullOrEmpty(s)).Distinct());

        #endregion Properties

        /// <summary>
        /// Loads the rows of the connected services of the project configuration.
        /// </summary>
        public void Reset(IProjectConfiguration projectConfiguration, string xsdVersionNumber, List<EsriConnectorProjectConnectionServiceMapping> esriConnections, List<IXmlElement> currentlyNotMappedProjectIdentifierFromOtherServices, bool autoMapLayers)
        {
            // A null list from the caller becomes an empty one, so the summary string and
            // MapperService never receive null.
            _ProjectConfiguration = projectConfiguration;
            _CurrentlyNotMappedProjectIdentifierFromOtherServices = currentlyNotMappedProjectIdentifierFromOtherServices ?? new List<IXmlElement>();
            // Without this, connections from an earlier Reset would stay in the list and be mapped
            // again.
            _Rows.Clear();
            (esriConnections ?? new List<EsriConnectorProjectConnectionServiceMapping>()).Where(c => c?.TocMapping != null).ToList().ForEach(c => _Rows[c] = new List<LayerTableMappingRow>());
            GenerateLayerTableMappingEntries(xsdVersionNumber, autoMapLayers);
            NotifyOfPropertyChange(() => EsriConnectorProjectConnections);
            // This runs last because the setter reloads the visible rows from _Rows, which must be
            // filled first. With no connections the selection is null and the grid is emptied.
            SelectedEsriConnectorProjectConnection = _Rows.Keys.FirstOrDefault();
        }

        public void ShowDialog(bool isLayerTableMappingFailed)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                // Repeated calls while the dialog is already open do not open a second one.
                if (!IsActive)
                {
                    WindowManager.ShowDialogAsync(this);
                }
            });
        }

        /// <summary>
        /// One row per layer and table of each service: mapped to its project layer when the table of contents
        /// connects them, otherwise (with autoMapLayers) to the most probable project layer.
        /// </summary>
        public void GenerateLayerTableMappingEntries(string xsdVersionNumber, bool autoMapLayers)
        {
            // The keys are copied first because the loop assigns a new row list to each key while
            // it runs.
            foreach (var connection in _Rows.Keys.ToList())
            {
                var toc = connection.TocMapping;
                // Without autoMapLayers the dictionary is empty, so no guesses are made.
                var probableMatches = autoMapLayers ? toc.GetProbableLayerMatches() : new Dictionary<string, string>();
                // Connected and unconnected service layers are merged and ordered by depth-first
                // number, so the rows follow the service's tree order.
                var esriLayers = toc.GetConnectedEsriConnectorLayers().Concat(toc.GetNotConnectedEsriConnectorLayers()).OrderBy(l => l.LayerDepthFirstNr).ToList();
                _Rows[connection] = esriLayers.Select(layer =>
                {
                    var identifier = layer.LayerIdentifier;
                    string projectIdentifier = null;
                    var state = LayerTableMappingState.NOTMAPPED;
                    // An explicit table-of-contents mapping wins and marks the row MAPPED. A
                    // probable match only preselects a project layer and leaves the row NOTMAPPED.
                    // Example: "Roads" mapped to "Streets" gives MAPPED with "Streets"; "Parcel"
                    // with a probable "Parcels" gives NOTMAPPED with "Parcels"; with neither, the
                    // selection is null.
                    if (toc.MapEsriConnectorLayerToProjectLayer.TryGetValue(identifier, out var mapped))
                    {
                        projectIdentifier = mapped;
                        state = LayerTableMappingState.MAPPED;
                    }
                    else if (probableMatches.TryGetValue(identifier, out var probable))
                    {
                        projectIdentifier = probable;
                    }
                    var selected = projectIdentifier == null ? null : CreatePossibleLayer(connection, projectIdentifier, false);
                    return new LayerTableMappingRow(connection, this, selected, identifier, connection.IsFeatureService, toc.IsEsriConnectorLayerTable(identifier),
                        projectIdentifier != null && toc.IsProjectLayerTable(projectIdentifier), toc.IsEsriConnectorGroupLayer(identifier), toc.IsEsriConnectorAnnotationLayer(identifier),
                        toc.GetEsriConnectorLayerDepthFirstNr(identifier), state);
                }).ToList();
            }
            // Each row's list of possible project layers is only filled here, after every row of
            // every connection exists, because a row's options depend on the selections of the
            // other rows.
            UpdateEntries(true, autoMapLayers);
        }

        /// <summary>
        /// Offers each row the project layers of its service that no other row maps (its own one included),
        /// and a new layer of its own name.
        /// </summary>
        public void UpdateEntries(bool updateFirstTime, bool autoMapLayers)
        {
            foreach (var entry in _Rows)
            {
                var projectIdentifiers = GetProjectLayerIdentifiers(entry.Key);
                foreach (var row in entry.Value)
                {
                    // Only rows of the same connection count, so one project layer can be chosen
                    // once per service but again in another service.
                    var usedByOthers = entry.Value.Where(r => r != row).Select(r => r.ProjectConfigurationLayerIdentifier?.LayerIdentifier).Where(i => i != null).ToList();
                    row.PossibleProjectConfigurationLayers.Clear();
                    // When an identifier equals the row's current selection, the existing object
                    // is put in the list rather than a new one, so the current selection is still
                    // one of the items.
                    row.PossibleProjectConfigurationLayers.AddRange(projectIdentifiers.Where(i => !usedByOthers.Contains(i)).Select(i =>
                        string.Equals(i, row.ProjectConfigurationLayerIdentifier?.LayerIdentifier) ? row.ProjectConfigurationLayerIdentifier : CreatePossibleLayer(entry.Key, i, false)));
                    // A "new layer" entry named after the service layer is offered only if no
                    // project layer has that name and no other row has chosen it. Example: service
                    // layers A and B, project layers A and C, row A choosing A: row A gets A and
                    // C; row B gets C plus a new B.
                    if (!projectIdentifiers.Contains(row.EsriLayerIdentifier) && !usedByOthers.Contains(row.EsriLayerIdentifier))
                    {
                        row.PossibleProjectConfigurationLayers.Add(row.ProjectConfigurationLayerIdentifier?.IsNewCreated == true ? row.ProjectConfigurationLayerIdentifier : CreatePossibleLayer(entry.Key, row.EsriLayerIdentifier, true));
                    }
                    // The list is changed in place, so the row raises the change itself for
                    // bindings to read it again.
                    row.NotifyOfPropertyChange(() => row.PossibleProjectConfigurationLayers);
                    row.NotifyOfPropertyChange(() => row.IsProjectConfigurationLayerIdentifierTextBoxShown);
                }
            }
            NotifyOfPropertyChange(() => CurrentlyNotMappedProjectIdentifierString);
        }

        public void RefreshMapViewSelectedConnection()
        {
            // The dispatcher is used because MapViewSelectedConnection is bound to the view.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                MapViewSelectedConnection.Clear();
                // If nothing is selected, or the selection is not a key of _Rows, the grid stays
                // empty.
                if (SelectedEsriConnectorProjectConnection != null && _Rows.TryGetValue(SelectedEsriConnectorProjectConnection, out var rows))
                {
                    rows.ForEach(MapViewSelectedConnection.Add);
                }
                // The error box gets a null message when nothing is selected.
                WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, SelectedEsriConnectorProjectConnection?.ErrorMessage);
                NotifyOfPropertyChange(() => IsShowErrorMessage);
                NotifyOfPropertyChange(() => CurrentlyNotMappedProjectIdentifierString);
            });
        }

        #region Mapping

        /// <summary>
        /// Writes the mapping of the selected service and closes the dialog.
        /// </summary>
        public async Task OnMap()
        {
            if (SelectedEsriConnectorProjectConnection == null)
            {
                return;
            }
            // Only the selected service's rows are passed; the unmapped project layers are also
            // taken from the selected service.
            Map(_Rows[SelectedEsriConnectorProjectConnection]);
            await TryCloseAsync(true);
        }

        /// <summary>
        /// Writes the mapping of all services and closes the dialog.
        /// </summary>
        public async Task OnMapAll()
        {
            // The rows of every connection are flattened into one list, but the unmapped project
            // layers passed to Map are still those of the selected service only.
            Map(_Rows.Values.SelectMany(r => r).ToList());
            await TryCloseAsync(true);
        }

        /// <summary>
        /// Maps every row of the selected service to its most probable project layer.
        /// </summary>
        public void OnMapAllInSelectedService()
        {
            // The list is copied before the loop, and the rows are the same objects as in _Rows,
            // so a later Map sees these flags.
            MapViewSelectedConnection.ToList().ForEach(r => r.IsMapped = true);
        }

        /// <summary>
        /// Maps every row of every service to its most probable project layer and writes the mapping.
        /// </summary>
        public void MapAllServices()
        {
            // Unlike OnMapAll, this writes the mapping without closing the dialog.
            _Rows.Values.SelectMany(r => r).ToList().ForEach(r => r.IsMapped = true);
            Map(_Rows.Values.SelectMany(r => r).ToList());
        }

        private void Map(List<LayerTableMappingRow> rows)
        {
            // A new MapperService is built from the injected services on each call, and the two
            // delete flags from the dialog are passed through unchanged.
            new MapperService(ConfigurationProfile, EventAggregator, UserManagementService).MapServices(_ProjectConfiguration, rows, GetNotMappedProjectIdentifiers(),
                _CurrentlyNotMappedProjectIdentifierFromOtherServices, IsDeleteNotMappedEntries, IsDeleteNotMappedEntriesWithReferences);
        }

        /// <summary>
        /// Warns about the project layers of the service that no layer of the connected service maps.
        /// </summary>
        public void CheckServiceLayerIds(EsriConnectorProjectConnectionServiceMapping esriConnectorProjectConnectionServiceMapping)
        {
            // A null mapping or a null table of contents gives null here, and no warning is shown.
            var notConnected = esriConnectorProjectConnectionServiceMapping?.TocMapping?.GetNotConnectedProjectConfigurationLayers();
            if (notConnected == null || notConnected.Count == 0)
            {
                return;
            }
            // Identifiers are deduplicated before joining; if NotificationService is null, nothing
            // is shown.
            NotificationService?.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_TOC_LAYERMAPPING_NOT_FOUND"),
                string.Join(", ", notConnected.Select(e => BralemexSchemaGisServicesService?.GetLayerIdentifierFromXmlElement(e)).Distinct())));
        }

        #endregion Mapping

        private List<string> GetProjectLayerIdentifiers(EsriConnectorProjectConnectionServiceMapping connection)
        {
            var toc = connection.TocMapping;
            // Connected and unconnected project layers are merged, converted to identifiers, and
            // empty or duplicate identifiers are dropped.
            return toc.GetConnectedProjectConfigurationLayers().Concat(toc.GetNotConnectedProjectConfigurationLayers())
                .Select(e => BralemexSchemaGisServicesService.GetLayerIdentifierFromXmlElement(e))
                .Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
        }

        /// <summary>
        /// The project layers of the selected service that no row maps, with their identifiers.
        /// </summary>
        private Dictionary<IXmlElement, string> GetNotMappedProjectIdentifiers()
        {
            var result = new Dictionary<IXmlElement, string>();
            // An empty result is returned when nothing is selected, the schema service is missing,
            // or the selection has no rows.
            if (SelectedEsriConnectorProjectConnection == null || BralemexSchemaGisServicesService == null || !_Rows.TryGetValue(SelectedEsriConnectorProjectConnection, out var rows))
            {
                return result;
            }
            // Only rows flagged IsMapped count, whatever layer they preselect, so a row that was
            // only guessed leaves its project layer in the result.
            var mapped = rows.Where(r => r.IsMapped).Select(r => r.ProjectConfigurationLayerIdentifier?.LayerIdentifier).ToList();
            var toc = SelectedEsriConnectorProjectConnection.TocMapping;
            foreach (var element in toc.GetConnectedProjectConfigurationLayers().Concat(toc.GetNotConnectedProjectConfigurationLayers()))
            {
                var identifier = BralemexSchemaGisServicesService.GetLayerIdentifierFromXmlElement(element);
                if (!mapped.Contains(identifier))
                {
                    // The result is keyed by element, so two elements with the same identifier are
                    // both listed.
                    result[element] = identifier;
                }
            }
            return result;
        }

        private PossibleProjectConfigurationLayer CreatePossibleLayer(EsriConnectorProjectConnectionServiceMapping connection, string layerIdentifier, bool isNewCreated)
        {
            // The group and annotation flags are looked up on the service side by the same
            // identifier string, even when it names a project layer.
            return new PossibleProjectConfigurationLayer
            {
                LayerIdentifier = layerIdentifier,
                IsNewCreated = isNewCreated,
                ServiceId = connection.ProjectServiceID,
                IsGroupLayer = connection.TocMapping.IsEsriConnectorGroupLayer(layerIdentifier),
                IsAnnotationLayer = connection.TocMapping.IsEsriConnectorAnnotationLayer(layerIdentifier),
            };
        }
    }
}
