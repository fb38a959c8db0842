/*
 * Builds an editable copy of the chosen integration element, loads its attributes and resources
 * into a list, and tracks whether the page's inputs or the copy have changed. When the page is
 * opened first or no longer valid, it subscribes to events and builds the copy, either from the
 * selected existing integration or from the search result. It then records hash sums of the inputs
 * and of the copy, and loads the attribute list from the copy. UpdatePage compares the copy's
 * current hash with the stored one to flag changes. Save or change-failure events for this project
 * configuration make the wizard update.
 */
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Globalisation.Helper;
using Ixvetia.XmlModel;
using Ixvetia.Shared.XmlAdapter;
using Caliburn.Micro;
using System.Linq;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Standalone.Shared;
using System;
using Ixvetia.Shared;


namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class SelectIntegrationPropertiesViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>,
                                                        IHandle<Events.Event>
    {

        /// <summary>
        /// Set only after a successful subscription, so SubscribeEvents registers this page with
        /// the aggregator at most once.
        /// </summary>
        private bool _HasBeenSubscribeToEventAggregator = false;

        public AttributeAndResourceListViewModel AttributeAndResourceListViewModel { get; } = new AttributeAndResourceListViewModel();

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_QUERYRESULTS_ATTRIBUTES");

        public IXmlElement SelectedIntegrationElementPropertyClone
        {
            get
            {
                return WizardState.SelectedIntegrationElementPropertyClone;
            }
        }

        /// <summary>
        /// Hashes the selected type with the search result element's XML and id; a null search
        /// result or element adds empty text, so only the type counts then.
        /// </summary>
        private string HashSum => new CryptoFacade().GetHashSum($"{WizardState.SelectedType}{WizardState?.SelectedSearchResult?.Element?.OuterXml}{WizardState?.SelectedSearchResult?.Element?.Id}");

        /// <summary>
        /// Hashes the copy's XML, or empty text when there is no copy; a difference from
        /// OriginalHashSumElement means the attribute list edited the copy.
        /// </summary>
        private string HashSumElement => new CryptoFacade().GetHashSum($"{SelectedIntegrationElementPropertyClone?.OuterXml ?? ""}");

        private string OriginalHashSum { get; set; }

        private string OriginalHashSumElement { get; set; }

        private IProjectConfiguration ProjectConfiguration
        {
            get
            {
                // Null when the loading tree view of the integration wizard is null.
                return (this.Wizard as IntegrationWizard).LoadingTreeview?.ProjectConfig;
            }
        }

        public string IntegrationName
        {
            get
            {
                // Value of the first resource node whose attribute name equals the external app
                // name constant; null when there is none, which makes UpdateSummary skip the name.
                return AttributeAndResourceListViewModel?.Attributes?.OfType<ResourceNodeViewModel>()?.FirstOrDefault(a => string.Equals(a?.AttributeName, BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNAPPNAME))?.Value;
            }
        }

        /// <summary>
        /// True only while the type and search result hash the same as when the page was last
        /// built.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return string.Equals(HashSum, OriginalHashSum);
        }

        public override bool IsNextPageAllowed()
        {
            if (WizardState.SelectedIntegrationElementPropertyClone != null)
            {
                // Next is allowed only if some child of the copy that has a resource child gives a
                // non-empty resource in the project language. For example, a copy whose only such
                // child resolves to empty text blocks the next page.
                return WizardState.SelectedIntegrationElementPropertyClone.Children.Where(c => c.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                                                                                  .Any(c => !string.IsNullOrEmpty(new BralemexSchemaResourceService().GetResourceFromElement(WizardState.SelectedIntegrationElementPropertyClone, c.Name, this.Wizard.ConfigurationProfile.ProjectLanguage)));
            }
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            this.SubscribeEvents();
            // The copy must exist before the hashes are taken, so that OriginalHashSumElement
            // describes the unedited copy that the attribute list is then loaded from.
            SelectIntegrationPropertiesViewModel.CreateOfIntegrationElementPropertyClone(this.ProjectConfiguration, this.WizardState);

            // Hashsum for changes!
            this.OriginalHashSum = this.HashSum;
            this.OriginalHashSumElement = this.HashSumElement;

            new XmlElementPropertyLoaderService().CreateAndReloadAttributeList(
                Wizard.Container, Wizard.EventAggregator, Wizard.ConfigurationProfile, this.ProjectConfiguration,
                                                AttributeAndResourceListViewModel, WizardState.SelectedIntegrationElementPropertyClone);
        }

        /// <summary>
        /// Looks up the existing integration's schema path in a clone of its owning document, so
        /// edits made on this page are made on that result; with no existing integration a new
        /// element is built from the search result.
        /// </summary>
        public static void CreateOfIntegrationElementPropertyClone(IProjectConfiguration projectConfiguration, IntegrationWizardState wizardState)
        {
            if (wizardState.SelectedIntegrationElement != null)
            {
                // Null when the element has no owner document or the path is not found in the
                // cloned root.
                IXmlElement linkedElements = wizardState.SelectedIntegrationElement?.OwnerDocument?.Clone()?.DocumentElement?.SearchElementByElementPath(wizardState.SelectedIntegrationElement?.ElementSchemaPath);
                wizardState.SelectedIntegrationElementPropertyClone = linkedElements;
            }
            else
            {
                wizardState.SelectedIntegrationElementPropertyClone = CreateTemporarySelectedIntegrationCloneFromSearchResult(projectConfiguration, wizardState);
            }
        }

        /// <summary>
        /// Starting from the search result's schema path in a cloned document, ensures an external
        /// apps child (adds one, or takes the first existing), adds a hyperlink or parameterized
        /// app under it, adds a concatenated keyset under that app and returns the app. Returns
        /// null when there is no search result or the path is not found.
        /// </summary>
        private static IXmlElement CreateTemporarySelectedIntegrationCloneFromSearchResult(IProjectConfiguration projectConfiguration, IntegrationWizardState wizardState)
        {
            IXmlElement newElement = wizardState.SelectedSearchResult?.Element.OwnerDocument.Clone().DocumentElement?.SearchElementByElementPath(wizardState.SelectedSearchResult?.Element.ElementSchemaPath);
            if (newElement != null)
            {
                if (!newElement.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS))
                {
                    // The returned element becomes the parent of the app element added below.
                    newElement = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                        projectConfiguration.XmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS, newElement, true, ProjectconfigurationType.WOProject);
                }
                else
                {
                    newElement = newElement.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS);
                }

                // Any type other than hyperlink gets the parameterized app element.
                IXmlElement newElementChild = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                        projectConfiguration.XmlModel, wizardState.IsHyperlink ? BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPP_HYPERLINK : BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED, newElement, true, ProjectconfigurationType.WOProject);

                // Element keyset must exist
                projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(
                        projectConfiguration.XmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED, newElementChild, true, ProjectconfigurationType.WOProject);

                return newElementChild;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Completes at once, because all handling is synchronous in Handle.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(Events.Event message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        public void Handle(Events.Event message)
        {
            // Only change failures and successful saves matter, and only for this page's
            // configuration; the interface comparison checks reference identity.
            if (message.EventType == Shared.Event.EventType.ProjectConfigurationChangeDocumentFailure || message.EventType == Shared.Event.EventType.ProjectConfigurationSavedSuccessfully)
            {

                if (message.ProjectConfiguration == ProjectConfiguration)
                {
                    this.Wizard.UpdateWizard();

                }
            }
        }

        public override void UpdatePage()
        {
            // This page only ever sets HasChanges to true, so undoing an edit to the copy does not
            // clear the flag here.
            if (!string.Equals(OriginalHashSumElement, HashSumElement))
            {
                this.HasChanges = true;
            }
            // The summary is refreshed before the base update runs.
            this.UpdateSummary();
            base.UpdatePage();
        }

        public void SubscribeEvents()
        {
            if (!this._HasBeenSubscribeToEventAggregator)
            {
                // With no aggregator nothing is subscribed and the flag stays false, so a later
                // call tries again.
                if (this.Wizard.EventAggregator != null)
                {
                    this.Wizard.EventAggregator.SubscribeOnPublishedThread(this);
                    this._HasBeenSubscribeToEventAggregator = true;
                }
            }
        }

        private void UpdateSummary()
        {
            // Clears the chapter under this page's title key, then sets the integration name under
            // the type title chapter only when a name exists.
            this.Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_QUERYRESULTS_ATTRIBUTES", false);
            if (!string.IsNullOrEmpty(IntegrationName))
            {
                this.Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE", "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE", IntegrationName, false, true);
            }
        }

    }
}
