/*
 * Wizard container that defines and selects identifiable layers for a project. It creates its
 * state and registers the map service page, the layer page and a summary page, in that order. The
 * pages cast Wizard to this type to reach ProjectConfiguration, ProjectService and the connection
 * manager that Unity injects. On final finish, SaveWizardService persists the state.
 */
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Service;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard
{
    public class SelectIdentifyLayerWizard : WizardViewModel<SelectIdentifyLayerWizardState>
    {
        public override bool IsMustCloseWhenProjectClosed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Read by both pages through a cast, so it must be set, through Initialise, before they
        /// open.
        /// </summary>
        public IProjectConfiguration ProjectConfiguration { get; set; }

        public ProjectService ProjectService { get; private set; }

        [Unity.Dependency]
        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; set; }

        /// <summary>
        /// Both values are stored before the parameterless Initialise runs, so they are already set
        /// when it does.
        /// </summary>
        public void Initialise(ProjectService service, IProjectConfiguration projectConfiguration)
        {
            this.ProjectService = service;
            this.ProjectConfiguration = projectConfiguration;

            Initialise();
        }

        public override string WizardName
        {
            get
            {
                return Globalisation.Helper.GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_QUERIES_GROUP_DEFINE_SELECTABLE_LAYERS");
            }
        }

        public override bool WizardFinish()
        {
            // Finishing saves the state.
            return Finish(true);
        }

        public override bool WizardFinishPageOpened()
        {
            // Merely opening the finish page saves nothing and always succeeds.
            return Finish(false);
        }

        /// <summary>
        /// Returns true in both modes; only execute decides whether SaveWizardService is called.
        /// </summary>
        private bool Finish(bool execute)
        {
            if (execute)
            {

                var saveWizardService = new SaveWizardService();
                saveWizardService.SaveWizard(this.EventAggregator, ConfigurationProfile, ProjectConfiguration, State);
            }

            return true;
        }

        public override void AddPages()
        {
            // The map service page comes first because the layer page reads the service, map and
            // mapping that it stores in the state.
            AddPage(new SelectMapServiceViewModel());
            AddPage(new SelectIdentifyLayerViewModel());
            
            AddSummaryPage();
        }

        public override SelectIdentifyLayerWizardState CreateState()
        {
            return new SelectIdentifyLayerWizardState();
        }
    }
}
