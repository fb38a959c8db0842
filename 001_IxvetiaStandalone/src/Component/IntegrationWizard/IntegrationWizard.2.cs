/*
 * Drives a wizard that creates or edits an integration. It builds a fixed page list that ends in a
 * summary page, and SetKeyConfigurationType lets a page rebuild the middle of that list to match
 * the chosen integration type. Initialise stores the loading tree view, whose project
 * configuration the ProOffice page reads. On finish, that configuration and the shared
 * IntegrationWizardState go to SaveService.
 */
using System;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Component.IntegrationWizard.Service;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shell.Services;
using Ixvetia.WebOffice;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class IntegrationWizard : WizardViewModel<IntegrationWizardState>
    {
        public override string WizardName => GlobalisationHelper.LocaliseString
                ("RIBBONBAR_WIZARDS_TAB_QUERIES_GROUP_CREATE_INTEGRATION");

        public ProjectService ProjectService { get; private set; }
        public IBribeRoService WebOfficeService { get; private set; }

        public IPortalsManagerService PortalsManagerService { get; private set; }

        public ShellManagerService ShellManagerService { get; private set; }

        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; private set; }

        public override bool IsMustCloseWhenProjectClosed => true;

        public XmlTreeViewModel LoadingTreeview { get; private set; }

        public IntegrationWizard()
        {

        }

        /// <summary>
        /// Stores the tree view before base initialisation runs, so the property is already set for
        /// anything that initialisation triggers.
        /// </summary>
        internal void Initialise(ProjectConfiguration.XmlTreeViewModel loadingTreeview)
        {
            this.LoadingTreeview = loadingTreeview;
            base.Initialise();
        }

        /// <summary>
        /// Starts with the generic key configuration page. No ProOffice or hyperlink page is
        /// present until SetKeyConfigurationType rebuilds the list. The summary page is added last
        /// so that later insertions can go before it.
        /// </summary>
        public override void AddPages()
        {
            base.AddPage(new SelectSearchResultPageViewModel());
            base.AddPage(new SelectIntegrationTypePageViewModel());
            base.AddPage(new SelectIntegrationPropertiesViewModel());
            base.AddPage(new SelectIntegrationKeyConfigurationPageViewModel());
            base.AddPage(new SelectDisplayModePageViewModel());


            AddSummaryPage();
        }

        /// <summary>
        /// Removes every page type it may add, then inserts fresh instances before the summary
        /// page. Repeated calls therefore never duplicate pages, and entries on the rebuilt pages
        /// start over. Hyperlink wins when both flags are true. With only isProOffice set, the
        /// order becomes ProOffice, properties, key configuration, display mode, summary.
        /// </summary>
        internal void SetKeyConfigurationType(bool isHyperlink, bool isProOffice)
        {
            base.RemovePage(typeof(SelectIntegrationKeyConfigurationPageViewModel));
            base.RemovePage(typeof(SelectHyperlinkKeyConfigurationPageViewModel));
            base.RemovePage(typeof(ProOfficePageViewModel));
            base.RemovePage(typeof(SelectDisplayModePageViewModel));
            base.RemovePage(typeof(SelectIntegrationPropertiesViewModel));

            if (isHyperlink)
            {
                base.AddPageBeforeLast(new SelectIntegrationPropertiesViewModel(), false);
                base.AddPageBeforeLast(new SelectHyperlinkKeyConfigurationPageViewModel(), false);
            }
            else if (!isProOffice)
            {
                base.AddPageBeforeLast(new SelectIntegrationPropertiesViewModel(), false);
                base.AddPageBeforeLast(new SelectIntegrationKeyConfigurationPageViewModel(), false);
            }
            else
            {
                base.AddPageBeforeLast(new ProOfficePageViewModel(), false);
                base.AddPageBeforeLast(new SelectIntegrationPropertiesViewModel(), false);
                base.AddPageBeforeLast(new SelectIntegrationKeyConfigurationPageViewModel(), false);
            }

            base.AddPageBeforeLast(new SelectDisplayModePageViewModel(), false);
        }

        public override bool WizardFinish()
        {
            try
            {
                // Without a loading tree view, a null configuration is passed to the save.
                new SaveService().SaveIntegration(EventAggregator, LoadingTreeview?.ProjectConfig, State);
                return true;
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByException(Ixvetia.Shared.NotificationService.NotificationType.Failure, ex);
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
