/*
 * Wizard that creates a query from a map service. It holds the project context that its pages read
 * through the wizard, and it lists the map-service page, the query page and a summary. On finish
 * it saves the collected state with SaveWizardService.
 */
using System;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Service;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard
{
    public class SelectQueryLayerWizard : WizardViewModel<SelectQueryLayerWizardState>
    {
        /// <summary>
        /// Filled by Unity property injection; the map-service page reads its WCF connection
        /// manager and server instance from it.
        /// </summary>
        [Dependency]
        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; set; }

        public IProjectConfiguration ProjectConfiguration { get; set; }
        public ProjectService ProjectService { get; private set; }

        public void Initialise(ProjectService service,IProjectConfiguration projectConfiguration)
        {
            // Both are set before the parameterless Initialise runs, so anything it triggers can
            // already read them.
            ProjectService = service;
            ProjectConfiguration = projectConfiguration;
            Initialise();
        }

        #region [override]

        public override String WizardName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_QUERIES_GROUP_CREATE_QUERY");

        public override bool IsMustCloseWhenProjectClosed => true;
        public override bool WizardFinish()
        {
            return Finish(true);
        }

        public override bool WizardFinishPageOpened()
        {
            return Finish(false);
        }

        /// <summary>
        /// Only the explicit finish saves; opening the finish page just reports success, and both
        /// paths return true.
        /// </summary>
        private bool Finish(bool execute)
        {
            if (execute)
            {
                new SaveWizardService().SaveWizard(EventAggregator, ConfigurationProfile, ProjectConfiguration, State);
            }
            return true;
        }

        public override void AddPages()
        {
            // The map-service page can insert a service-type page at index 1, between these two
            // pages.
            AddPage(new SelectMapServiceViewModel());
            AddPage(new SelectQueryViewModel());
          
            AddSummaryPage();
        }

        public override SelectQueryLayerWizardState CreateState() => new SelectQueryLayerWizardState();
        #endregion
    }
}
