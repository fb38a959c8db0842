/*
 * Lets the user choose an integration type and then either a new integration or an existing one of
 * that type. A type change clears the property copy held in the wizard state, marks changes,
 * updates the wizard, sets the key configuration type and refills the list. Refilling resets the
 * selection to index 0, the "new" entry. Choosing index n above zero stores the (n-1)th filtered
 * element as the selected integration element. The summary shows the localized type and the chosen
 * name.
 */
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Globalisation.Helper;
using System.Collections.ObjectModel;
using Ixvetia.Shared.Command;
using System.Threading.Tasks;
using Ixvetia.XmlModel;
using Ixvetia.Shared.XmlAdapter;
using System.Collections.Generic;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Bralemex;
using System.Linq;
using Ixvetia.Standalone.Shared;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class SelectIntegrationTypePageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>
    {
        public ObservableCollection<string> Integrations { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Position in Integrations, where 0 is the "new" entry and later entries are offset by one
        /// from the filtered elements.
        /// </summary>
        public int _SelectedIntegration;

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE");

        public bool IsHyperlink => WizardState.IsHyperlink;

        public bool IsExternalApplication => WizardState.IsExternalApplication;

        public bool IsProOffice => WizardState.IsProOffice;
        
        /// <summary>
        /// Nothing on this page blocks moving on or forces a rebuild.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }


        public string SelectedType
        {
            get
            {
                return WizardState.SelectedType;
            }
            set
            {
                // The copy is cleared only on a real change, but the notifications, wizard update
                // and list refresh run even when the same type is set again.
                if (WizardState.SelectedType != value)
                {
                    WizardState.SelectedIntegrationElementPropertyClone = null;
                    this.HasChanges = true;
                }
                WizardState.SelectedType = value;
                NotifyOfPropertyChange(() => IsExternalApplication);
                NotifyOfPropertyChange(() => IsHyperlink);
                NotifyOfPropertyChange(() => IsProOffice);
                NotifyOfPropertyChange(() => SelectedType);
                this.Wizard?.UpdateWizard();
                this.SelectedTypeChanged();
            }
        }

        public int SelectedIntegration
        {
            get => _SelectedIntegration;
            set
            {
                // Changes are marked only for a different index; the state element and page are
                // updated on every set.
                if (_SelectedIntegration != value)
                {
                    this.HasChanges = true;
                }
                _SelectedIntegration = value;
                this.SetSelectedIntegrationElement(value);
                NotifyOfPropertyChange(() => SelectedIntegration);
            }
        }

        /// <summary>
        /// Recomputed on each access. External application is checked first, then hyperlink, and
        /// any other type lists pro office integrations.
        /// </summary>
        private List<IXmlElement> IntegrationElementsFilteredBySelectedType
        {
            get
            {
                if (WizardState.IsExternalApplication)
                {
                    return this.WizardState.AllIntegrationElements.Where(i => new BralemexSchemaIntegrationService().IsExternalAppIntegration(i)).ToList();
                }

                if (WizardState.IsHyperlink)
                {
                    return this.WizardState.AllIntegrationElements.Where(i => new BralemexSchemaIntegrationService().IsHyperlinkIntegration(i)).ToList();
                }

                return this.WizardState.AllIntegrationElements.Where(i => new BralemexSchemaIntegrationService().IsProOfficeIntegration(i)).ToList();
            }
        }

        /// <summary>
        /// A new command on every read; it runs only with a non-null parameter, which is cast to
        /// string and becomes the selected type.
        /// </summary>
        public DelegatedCommand RadioButtonCommand => new DelegatedCommand((parameter) => parameter != null, (parameter) => { this.SelectedType = (string)parameter; return Task.FromResult(0); });

        public void RefreshIntegrations()
        {
            this.Integrations.Clear();
            // The "new" entry at index 0 is why element n-1 matches index n.
            this.Integrations.Add(GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_LISTVIEW_NEW"));

            BralemexSchemaResourceService resourceService = new BralemexSchemaResourceService();

            foreach (IXmlElement element in IntegrationElementsFilteredBySelectedType)
            {
                // When the URL attribute exists, the entry reads as the name followed by the URL
                // in parentheses.
                string url = element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTERNAL_APP_URL)
                    ? " (" + element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTERNAL_APP_URL, false) + ")"
                    : "";
                this.Integrations.Add(resourceService.GetResourceFromElement(element, "externappname", ((IntegrationWizard)(object)(this.Wizard)).LoadingTreeview.ConfigurationProfile.ProjectLanguage) + url);
            }

            // Selecting 0 sets the selected element to null, and marks changes only if an existing
            // integration was chosen before.
            this.SelectedIntegration = 0;
        }

        private void SetSelectedIntegrationElement(int selectedIntegration)
        {
            if (selectedIntegration > 0)
            {
                // An index past the list gives null; with three elements, index 3 takes element 2
                // and index 4 gives null.
                WizardState.SelectedIntegrationElement = this.IntegrationElementsFilteredBySelectedType.Count >= selectedIntegration ? this.IntegrationElementsFilteredBySelectedType[selectedIntegration - 1] : null;
            }
            else
            {
                WizardState.SelectedIntegrationElement = null;
            }
            // Each selection refreshes bindings and the summary.
            UpdatePage();
        }

        /// <summary>
        /// The key configuration type follows the hyperlink and pro office flags before the list is
        /// rebuilt.
        /// </summary>
        private void SelectedTypeChanged()
        {
            ((object)this.Wizard as IntegrationWizard).SetKeyConfigurationType(this.IsHyperlink, this.IsProOffice);
            this.RefreshIntegrations();
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // The setter already refreshes the list, so the call below rebuilds it a second time.
            this.SelectedType = "INTEGRATION_WIZARD_INTEGRATIONTYPE_HYPERLINK";
            this.RefreshIntegrations();
        }

        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => SelectedIntegration); // This is for binding update, sometime it has not been the real changes
            NotifyOfPropertyChange(() => Integrations);

            this.UpdateSummary();

            base.UpdatePage();
        }

        private void UpdateSummary()
        {
            this.Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE", false);
            this.Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE", "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TYPE_TITLE", GlobalisationHelper.LocaliseString(this.SelectedType), false, true);
            // With no integration selected the summary shows the "new" label; otherwise it shows
            // the element's external app name in the project language.
            string resource = WizardState?.SelectedIntegrationElement == null ? GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_LISTVIEW_NEW") : new BralemexSchemaResourceService().GetResourceFromElement(WizardState?.SelectedIntegrationElement, BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNAPPNAME, this.Wizard.ConfigurationProfile.ProjectLanguage);
            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE", "INTEGRATION_WIZARD_SELECT_INTEGRATION_TYPE_TITLE", resource, false, true);
        }
    }
}
