/*
 * Defines a wizard that has only a summary page, keeps its state in an empty
 * FullTextSearchWizardState and is closed together with the project. The internal Initialise
 * overload stores the project service, configuration and view model, takes the web-office service
 * from that view model, and then calls the parameterless Initialise. Finishing the wizard and
 * opening its finish page both report success without doing further work.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.FullTextSearchWizard.Model;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.FullTextSearchWizard
{
    public class FullTextSearchWizard : WizardViewModel<FullTextSearchWizardState>
    {
        public override string WizardName 
        {
            get { return GlobalisationHelper.LocaliseString("RIBBONBAR_EDIT_TAB_WO_GROUP_FULLTEXTSEARCH"); }
        }

        public IProjectConfiguration ProjectConfiguration { get; set; }

        public ProjectService ProjectService { get; private set; }

        public IBribeRoService WebOfficeService { get; private set; }

        public ProjectViewModel ProjectViewModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Always true, so this wizard closes whenever the project closes.
        /// </summary>
        public override bool IsMustCloseWhenProjectClosed
        {
            get { return true; }
        }

        /// <summary>
        /// viewModel must not be null, because its WebOfficeService is read here; all four
        /// properties are assigned before the inherited Initialise runs.
        /// </summary>
        internal void Initialise(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            this.ProjectService = projectService;
            this.ProjectConfiguration = projectConfiguration;
            this.ProjectViewModel = viewModel;
            this.WebOfficeService = viewModel.WebOfficeService;
            this.Initialise();
        }

        public override void AddPages()
        {
            this.AddSummaryPage();
        }

        public override FullTextSearchWizardState CreateState()
        {
            return new FullTextSearchWizardState();
        }

        public override bool WizardFinish()
        {
            return true;
        }

        public override bool WizardFinishPageOpened()
        {
            return true;
        }
    }
}
