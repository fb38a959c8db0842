/*
 * Drives the multi-page wizard that creates an integration. Every page shares one
 * IntegrationWizardState. SetKeyConfigurationType swaps the middle pages to match the chosen
 * integration kind. WizardFinish hands the state to SaveService, together with the project
 * configuration reached through LoadingTreeview. The internal Initialise overload stores the tree
 * view before running the parameterless Initialise.
 */
namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Standalone.Component.IntegrationWizard.Model;
    using Ixvetia.Standalone.Component.IntegrationWizard.Service;
    using Ixvetia.Standalone.Component.Portal.Service;
    using Ixvetia.Standalone.Component.Project;
    using Ixvetia.Standalone.Component.Project.Model;
    using Ixvetia.Standalone.Component.ProjectConfiguration;
    using Ixvetia.Standalone.Shared.Wizard;
    using Ixvetia.Standalone.Shell.Services;
    using Ixvetia.WebOffice;

    public class IntegrationWizard : WizardViewModel<IntegrationWizardState>
    {
        public override string WizardName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_QUERIES_GROUP_CREATE_INTEGRATION");

        public ProjectService ProjectService
        {
            get; private set;
        }

        public IBribeRoService WebOfficeService
        {
            get; private set;
        }

        public IPortalsManagerService PortalsManagerService
        {
            get; private set;
        }

        public ShellManagerService ShellManagerService
        {
            get; private set;
        }

        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager
        {
            get; private set;
        }

        public override bool IsMustCloseWhenProjectClosed => true;

        public XmlTreeViewModel LoadingTreeview
        {
            get; private set;
        }

        /// <summary>
        /// LoadingTreeview is assigned before Initialise() runs, so any page logic executed during
        /// initialisation can already reach the project configuration through it.
        /// </summary>
        internal void Initialise(XmlTreeViewModel loadingTreeview)
        {
            LoadingTreeview = loadingTreeview;
            Initialise();
        }

        /// <summary>
        /// Default page order for a new wizard; the summary page is added last, behind all content
        /// pages.
        /// </summary>
        public override void AddPages()
        {
            AddPage(new SelectSearchResultPageViewModel());
            AddPage(new SelectIntegrationTypePageViewModel());
            AddPage(new SelectIntegrationPropertiesViewModel());
            AddPage(new SelectIntegrationKeyConfigurationPageViewModel());
            AddPage(new SelectDisplayModePageViewModel());
            AddSummaryPage();
        }

        /// <summary>
        /// Removes all five pages that depend on the integration kind and re-inserts the set for
        /// the new kind before the final page. Hyperlink gives properties, hyperlink key
        /// configuration and display mode. ProOffice gives the ProOffice page, properties, key
        /// configuration and display mode. Any other kind gives properties, key configuration and
        /// display mode. Hyperlink wins when both flags are true.
        /// </summary>
        internal void SetKeyConfigurationType(bool isHyperlink, bool isProOffice)
        {
            RemovePage(typeof(SelectIntegrationKeyConfigurationPageViewModel));
            RemovePage(typeof(SelectHyperlinkKeyConfigurationPageViewModel));
            RemovePage(typeof(ProOfficePageViewModel));
            RemovePage(typeof(SelectDisplayModePageViewModel));
            RemovePage(typeof(SelectIntegrationPropertiesViewModel));

            if (isHyperlink)
            {
                AddPageBeforeLast(new SelectIntegrationPropertiesViewModel(), false);
                AddPageBeforeLast(new SelectHyperlinkKeyConfigurationPageViewModel(), false);
            }
            else if (!isProOffice)
            {
                AddPageBeforeLast(new SelectIntegrationPropertiesViewModel(), false);
                AddPageBeforeLast(new SelectIntegrationKeyConfigurationPageViewModel(), false);

            }
            else
            {
                AddPageBeforeLast(new ProOfficePageViewModel(), false);
                AddPageBeforeLast(new SelectIntegrationPropertiesViewModel(), false);
                AddPageBeforeLast(new SelectIntegrationKeyConfigurationPageViewModel(), false);
            }

            // Added in every branch, so display mode always comes right after the kind-specific
            // pages.
            AddPageBeforeLast(new SelectDisplayModePageViewModel(), false);
        }

        /// <summary>
        /// An exception from saving is shown as an error notification and reported as false instead
        /// of propagating; without a tree view the save receives a null project configuration.
        /// </summary>
        public override bool WizardFinish()
        {
            try
            {
                SaveService saveService = new SaveService();
                saveService.SaveIntegration(EventAggregator, LoadingTreeview?.ProjectConfig, State);
                return true;
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByException(Ixvetia.Shared.NotificationService.NotificationType.Error, ex, false);
                return false;
            }
        }

        public override bool WizardFinishPageOpened()
        {
            return true;
        }

        public override IntegrationWizardState CreateState()
        {
            return new IntegrationWizardState();
        }
    }
}
