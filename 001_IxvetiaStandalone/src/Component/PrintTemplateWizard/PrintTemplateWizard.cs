namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System.Collections.Generic;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Standalone.Assistant.Service;
    using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
    using Ixvetia.Standalone.Component.PrintTemplateWizard.Service;
    using Ixvetia.Standalone.Component.Project;
    using Ixvetia.Standalone.Shared.Wizard;
    using Ixvetia.WebOffice;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex.Service;

    /// <summary>Define the print template wizard.</summary>
    public class PrintTemplateWizard : WizardViewModel<PrintTemplateWizardState>
    {
        /// <inheritdoc cref="WizardViewModel{TState,TWizardPageViewModelList}.IsMustCloseWhenProjectClosed"/>
        public override bool IsMustCloseWhenProjectClosed => true;

        /// <inheritdoc cref="WizardViewModel{TState,TWizardPageViewModelList}.WizardName"/>
        public override string WizardName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_CONFIGURE_PRINTTEMPLATES");

        /// <summary>Gets or sets the project configuration.</summary>
        /// <value>The project configuration.</value>
        public IProjectConfiguration ProjectConfiguration { get; set; }

        /// <summary>Gets the project service.</summary>
        /// <value>The project service.</value>
        public ProjectService ProjectService { get; private set; }

        /// <summary>Gets the web office service.</summary>
        /// <value>The web office service.</value>
        public IBribeRoService WebOfficeService { get; private set; }

        /// <summary>Gets the project view model.</summary>
        /// <value>The project view model.</value>
        public ProjectViewModel ProjectViewModel { get; private set; }
        
        /// <summary>Initialises the specified project service.</summary>
        /// <param name="projectService">The project service.</param>
        /// <param name="projectConfiguration">The project configuration.</param>
        /// <param name="viewModel">The viewmodel</param>
        internal void Initialise(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            this.ProjectService = projectService;
            this.ProjectConfiguration = projectConfiguration;
            this.ProjectViewModel = viewModel;
            // The web office service comes from the project view model, so viewModel must not be
            // null.
            this.WebOfficeService = viewModel.WebOfficeService;

            // The base initialisation runs only after the project members are set, since the pages
            // read them, for example OutputFormatPageViewModel reads ProjectConfiguration.
            this.Initialise();
        }

        /// <inheritdoc cref="WizardViewModel{TState,TWizardPageViewModelList}.AddPages"/>
        public override void AddPages()
        {
            // The trailing numbers are page positions. AddEsriPrintPages inserts at position 1,
            // which moves every later page down by one.
            AddPage(new TypePageViewModel()); // 0
            AddPage(new PrintTemplatePageViewModel()); // 1
            AddPage(new SettingsPageViewModel()); // 2
            AddPage(new OutputFormatPageViewModel()); // 3
            AddPage(new PrintScalesPageViewModel()); // 4

            AddSummaryPage();
        }

        /// <summary>
        /// The non-Esri path needs no print service page, so removing it is the whole switch.
        /// </summary>
        internal void AddNoneEsriPrintPages()
        {
            RemovePage(typeof(PrintServicePageViewModel));
        }

        internal void AddEsriPrintPages()
        {
            // Inserted at index 1, right after the type page, so the service is chosen before the
            // templates.
            AddPage(new PrintServicePageViewModel(), 1, true);
        }

        /// <summary>Creates the state.</summary>
        /// <returns>The state.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0022:Expression-bodied member", Justification = "Production code.")]
        public override PrintTemplateWizardState CreateState()
        {
            return new PrintTemplateWizardState();
        }

        /// <summary>Wizards the finish.</summary>
        /// <returns>Result true if it was done.</returns>
        public override bool WizardFinish()
        {
            // Saving comes first, so the tree shown below already reflects the new print settings.
            new SavePrintElementsService().Save(this.EventAggregator, this.ConfigurationProfile, this.ProjectConfiguration, this.State);

            if (State.IsUseNoneEsriPrint)
            {
                // This will ensure that printing tool allTabs gets selected
                AssistantFunctionService.RibbonEditMenuShow(EventAggregator, ProjectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL");
                // Passing false for the Esri flag matches the non-Esri print tool.
                // GetOrCreatePrintTool may create the tool if the project lacks it.
                new AssistantFunctionService(ProjectViewModel).ShowElementInTree(new BralemexSchemaPrintService().GetOrCreatePrintTool(ProjectConfiguration, false), new List<string>(), true, false);
            }
            else
            {
                // This will ensure that printing tool allTabs gets selected
                AssistantFunctionService.RibbonEditMenuShow(EventAggregator, ProjectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_ALL");
                // Passing true selects the Esri print tool. Apart from this flag the two branches
                // are identical.
                new AssistantFunctionService(ProjectViewModel).ShowElementInTree(new BralemexSchemaPrintService().GetOrCreatePrintTool(ProjectConfiguration, true), new List<string>(), true, false);
            }

            // Always reports success, so the wizard closes after saving.
            return true;
        }
        
        /// <summary>Wizards the finish page opened.</summary>
        /// <returns>Result true if it was done.</returns>
        public override bool WizardFinishPageOpened()
        {
            return true;
        }
    }
}
