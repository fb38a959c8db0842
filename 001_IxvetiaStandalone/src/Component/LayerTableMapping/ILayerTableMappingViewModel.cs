/*
 * Contract for the view model that maps layers to tables across Esri connector service
 * connections. Callers supply the configuration profile, event aggregator, schema service, user
 * management service and window manager through settable properties. They then drive the view
 * model through ShowDialog, UpdateEntries and the mapping commands. The rows shown for the
 * selected connection are exposed as an observable collection for binding.
 */
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.LayerTableMapping
{
  using System.Collections.ObjectModel;
  using System.Threading.Tasks;

  using Caliburn.Micro;

  using Ixvetia.Shared;
  using Ixvetia.Standalone.Component.LayerTableMapping.Model;
  using Ixvetia.Standalone.Component.Project.Model;
  using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
  using Ixvetia.UmDb;
  using Ixvetia.XmlModel.Bralemex.Service;

  public interface ILayerTableMappingViewModel
  {
    void ShowDialog(bool isLayerTableMappingFailed);

    /// <summary>
    /// The autoMapLayers flag also appears on GenerateLayerTableMappingEntries, which additionally
    /// takes an XSD version string.
    /// </summary>
    void UpdateEntries(bool updateFirstTime, bool autoMapLayers);

    void RefreshMapViewSelectedConnection();

    #region Properties

    ConfigurationProfile ConfigurationProfile { get; set; }

    string CurrentlyNotMappedProjectIdentifierString { get; }

    List<EsriConnectorProjectConnectionServiceMapping> EsriConnectorProjectConnections { get; }

    IEventAggregator EventAggregator { get; set; }

    WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel { get; }

    /// <summary>
    /// Two separate delete switches for not-mapped entries; the second covers entries that still
    /// have references.
    /// </summary>
    bool IsDeleteNotMappedEntries { get; set; }

    bool IsDeleteNotMappedEntriesWithReferences { get; set; }

    bool IsShowErrorMessage { get; }

    ObservableCollection<LayerTableMappingRow> MapViewSelectedConnection { get; }

    EsriConnectorProjectConnectionServiceMapping SelectedEsriConnectorProjectConnection { get; set; }

    BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

    UserManagementService UserManagementService { get; set; }

    IWindowManager WindowManager { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// OnMap and OnMapAll return tasks and can be awaited; the other mapping commands return void.
    /// </summary>
    Task OnMap();

    Task OnMapAll();

    void OnMapAllInSelectedService();

    void MapAllServices();

    void CheckServiceLayerIds(EsriConnectorProjectConnectionServiceMapping esriConnectorProjectConnectionServiceMapping);

    void GenerateLayerTableMappingEntries(string xsdVersionNumber, bool autoMapLayers);    

    #endregion Methods
  }
}
