using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Pages;
using Ixvetia.Standalone.Component.EditLayersWizard.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.EditLayersWizard
{
  /// <inheritdoc cref="WizardViewModel{TState}"/>>
  public class EditLayersWizard : WizardViewModel<EditLayersWizardState>
  {
    /// <inheritdoc cref="WizardViewModel{TState}.WizardName"/>>
    public override string WizardName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_EDIT_GROUP_ADD_EDITLAYER");

    /// <summary>
    ///   Gets or sets the <see cref="EditLayersWizardService"/>.
    /// </summary>
    public EditLayersWizardService EditLayersWizardService { get; private set; }

    /// <summary>
    ///   Gets or sets the <see cref="ProjectService"/>.
    /// </summary>
    public ProjectService ProjectService { get; private set; }

    /// <summary>
    ///   Gets or sets the <see cref="ProjectViewModel"/>.
    /// </summary>
    public ProjectViewModel ProjectViewModel { get; private set; }

    /// <summary>
    ///   Gets or sets the <see cref="IProjectConfiguration"/>.
    /// </summary>
    public IProjectConfiguration ProjectConfiguration { get; set; }

    /// <summary>
    ///   Gets the <see cref="EsriConnectorProjectConnectionManager"/>.
    /// </summary>
    public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager => ProjectService?.EsriProjectConnectionManager;

    /// <summary>
    ///   Gets the <see cref="IBribeRoService"/>.
    /// </summary>
    public IBribeRoService WebOfficeService => ProjectService?.BribeRoService;

    /// <inheritdoc cref="WizardViewModel{TState}.IsMustCloseWhenProjectClosed"/>>
    public override bool IsMustCloseWhenProjectClosed => true;

    /// <summary>
    ///   Initialisiert <see cref="ProjectService"/> and <see cref="ProjectViewModel"/>.
    /// </summary>
    /// <param name="projectService">The project service.</param>
    /// <param name="projectConfiguration">The project configuration.</param>
    /// <param name="viewModel">The project view model.</param>
    internal void Initialise(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
    {
      // Must run before any page is used, because the service below and the connection properties
      // depend on these values.
      ProjectService = projectService;
      ProjectConfiguration = projectConfiguration;
      ProjectViewModel = viewModel;
      // The wizard creates its own service and passes in its configuration profile, schema
      // services and event aggregator.
      EditLayersWizardService = new EditLayersWizardService(ConfigurationProfile, projectConfiguration, new BralemexSchemaGisServicesService(), new BralemexSchemaLayerLayerGroupService(), EventAggregator);
      // Called last, so the base setup runs when the services are already set.
      Initialise();
    }

    /// <inheritdoc cref="WizardViewModel{TState}.AddPages"/>>
    public override void AddPages()
    {
      // Only one content page, followed by the summary page.
      AddPage(new SelectServicePageViewModel());
      AddSummaryPage();
    }


    /// <inheritdoc cref="WizardViewModel{TState}.CreateState"/>>
    public override EditLayersWizardState CreateState()
    {
      return new EditLayersWizardState();
    }

    /// <inheritdoc cref="WizardViewModel{TState}.WizardFinish"/>>
    public override bool WizardFinish()
    {
      // The layer is written first; the editing menu and tree below then show the element it
      // produced.
      EditLayersWizardService.FinishWizard(State.CurrentEditLayer);

      AssistantFunctionService.RibbonEditMenuShow(EventAggregator, ProjectConfiguration, "RIBBONBAR_EDIT_TAB_WO_GROUP_EDITLAYERS");
      // Selects the new layer in the tree under the edit layers node; an empty path list is
      // passed.
      new AssistantFunctionService(ProjectViewModel).ShowElementInTree(State.CurrentEditLayer.XmlElementWrapper.XmlElement, new System.Collections.Generic.List<string>(), true, false, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_LAYERCONFIG_EDITLAYERS, "RIBBONBAR_EDIT_TAB_WO_GROUP_EDITLAYERS");
      // Marks the project as changed so the new layer will be saved.
      ProjectViewModel.LoadingTreeview.HasChanges = true;
      return true;
    }

    /// <inheritdoc cref="WizardViewModel{TState}.WizardFinishPageOpened"/>>
    public override bool WizardFinishPageOpened()
    {
      // The finish page needs no checks, so it is always allowed to open.
      return true;
    }
  }
}
