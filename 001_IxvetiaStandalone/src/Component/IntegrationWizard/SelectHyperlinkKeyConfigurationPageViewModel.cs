/*
 * A wizard page for editing the hyperlink search-key element found under the cloned integration
 * element in the shared wizard state. On the first opening, or when the page is no longer valid
 * after the wizard closed, it subscribes once to the wizard's event aggregator, records a SHA-256
 * hash of the element's XML, and loads the attribute editor list for that element. Each UpdatePage
 * compares the current hash with the recorded one to flag changes, then rebuilds this page's
 * summary chapter. Element save and load events for the same project configuration make the wizard
 * refresh, which keeps the page and summary in step with edits.
 */
using System;
using Caliburn.Micro;
using System.Linq;
using Ixvetia.Globalisation;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Shared.Crypto;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class SelectHyperlinkKeyConfigurationPageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>, IHandle<Standalone.Events.Event>
    {
        public AttributeAndResourceListViewModel AttributeAndResourceListViewModel { get; } = new AttributeAndResourceListViewModel();

        /// <summary>
        /// Guard so SubscribeEvents registers this handler with the aggregator at most once, even
        /// if the page is opened repeatedly.
        /// </summary>
        private bool _HasBeenSubscribeToEventAggregator = false;

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_HYPERLINK_KEYCONFIGURATION_TITLE");

        [GlobalisationUpdateScreenProperty]
        public string FieldText => SelectDisplayModePageViewModel.GetAttributeName(Wizard.ConfigurationProfile, this.ProjectConfiguration, BralemexSchemaConstants.ELEMENT_SEARCH_KEY, BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD);

        [GlobalisationUpdateScreenProperty]
        public string IsShowFieldNamesText => SelectDisplayModePageViewModel.GetAttributeName(Wizard.ConfigurationProfile, this.ProjectConfiguration, BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED, BralemexSchemaConstants.ATTRIBUTE_SHOW_FIELDNAMES);

        /// <summary>
        /// A null Wizard gives null, but a wizard that is not an IntegrationWizard makes the
        /// explicit cast throw.
        /// </summary>
        private IProjectConfiguration ProjectConfiguration => ((IntegrationWizard)this.Wizard)?.LoadingTreeview?.ProjectConfig;

        public IXmlElement SelectedIntegrationElementPropertyClone => WizardState.SelectedIntegrationElementPropertyClone;

        public override bool IsNextPageAllowed()
        {
            // A missing target element yields a null attribute, so Next stays blocked until a
            // result-field reference is set.
            return !string.IsNullOrEmpty(TargetElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD));
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        private string HashSum
        {
            get
            {
                // Hashing an empty string when the target element is absent still yields a fixed
                // value, so comparisons in UpdatePage keep working.
                return new CryptoFacade().GetHashSum(TargetElement?.OuterXml ?? "", HashAlgorithmType.SHA256);
            }
        }

        public IXmlElement TargetElement => WizardState.SelectedIntegrationElementPropertyClone?.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEY_HYPER);

        public string OriginalHashSum { get; private set; }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            SubscribeEvents();
            // The baseline hash is taken before the attribute list is built, so later edits made
            // through that list show up as a difference.
            OriginalHashSum = HashSum;
            new XmlElementPropertyLoaderService().CreateAndReloadAttributeList(Wizard.Container, Wizard.EventAggregator, Wizard.ConfigurationProfile, ProjectConfiguration, AttributeAndResourceListViewModel, TargetElement);
        }

        public void SubscribeEvents()
        {
            if (!_HasBeenSubscribeToEventAggregator && Wizard.EventAggregator != null)
            {
                Wizard.EventAggregator.SubscribeOnPublishedThread(this);
                _HasBeenSubscribeToEventAggregator = true;
            }
        }

        public void UpdateSummary()
        {
            // The chapter is removed first so every update rebuilds it from current values.
            Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_HYPERLINK_KEYCONFIGURATION_TITLE", false);
            
            Wizard.SetSummaryValue(this,
                "INTEGRATION_WIZARD_HYPERLINK_KEYCONFIGURATION_TITLE", 
                FieldText,
                AttributeAndResourceListViewModel.Attributes?.OfType<AttributeNodeViewModel>()?.FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD))?.SelectedAllowedKey?.Name?.Split('-').FirstOrDefault()?.Trim(),
                false,
                true,
                false);

            // Shows a check mark when the show-field-names attribute reads as true, otherwise the
            // prohibited sign.
            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_HYPERLINK_KEYCONFIGURATION_TITLE", IsShowFieldNamesText, TargetElement?.GetBoolAttribute(true, BralemexSchemaConstants.ATTRIBUTE_SHOW_FIELDNAMES) == true ? "✓" : "🚫", false, true, false);
        }

        /// <summary>
        /// Async entry point for the aggregator; it runs Handle synchronously and returns an
        /// already completed task.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(Standalone.Events.Event message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        public void Handle(Standalone.Events.Event message)
        {
            switch (message.EventType)
            {
                case EventType.ELEMENT_PROPERTY_DO_SAVE_ELEMENT:
                {
                    // Reference comparison limits the reaction to events for this wizard's own
                    // project configuration.
                    if (message.ProjectConfiguration == ProjectConfiguration)
                    {
                        this.Wizard.UpdateWizard();
                    }
                    break;
                }
                case EventType.ELEMENT_PROPERTY_DO_LOAD_ELEMENT:
                {
                    if (message.ProjectConfiguration == ProjectConfiguration)
                    {
                        this.Wizard.UpdateWizard();
                    }
                    break;
                 }
             }
        }

        public override void UpdatePage()
        {
            // HasChanges is only ever set to true here, never reset, so one observed difference
            // keeps the page marked as changed.
            if (!string.Equals(OriginalHashSum, HashSum)) HasChanges = true;
            UpdateSummary();
            base.UpdatePage();
        }
    }
}
