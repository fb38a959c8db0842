/*
 * Wizard page that chooses between Esri and non-Esri printing. It stores the choice in the wizard
 * state, has the PrintTemplateWizard add the matching page set, and writes a localised summary of
 * the chosen type.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    public class TypePageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>,PrintTemplateWizardState>
    {
        public bool _IsUseNoneEsriPrintSelected;

        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_TYPE");

        /// <summary>
        /// The setter marks HasChanges on every assignment, even of the same value, but rebuilds
        /// pages only on an actual change. Setting true twice adds the non-Esri pages once.
        /// </summary>
        public bool IsUseNoneEsriPrintSelected 
        { 
            get => _IsUseNoneEsriPrintSelected;
            set
            {
                bool isUseNoneEsriPrintSelectedChanged = _IsUseNoneEsriPrintSelected != value;

                _IsUseNoneEsriPrintSelected = value;
                Wizard.State.IsUseNoneEsriPrint = _IsUseNoneEsriPrintSelected;
                HasChanges = true;

                if (isUseNoneEsriPrintSelectedChanged) UpdateNeededPages();

                UpdateProperties();
            }
        }

        /// <summary>
        /// Picks the page set from the backing field. The wizard must be a PrintTemplateWizard,
        /// because a failed `as` cast would make the call throw.
        /// </summary>
        private void UpdateNeededPages()
        {
            if (_IsUseNoneEsriPrintSelected)
            {
                (Wizard as PrintTemplateWizard).AddNoneEsriPrintPages();
            }
            else
            {
                (Wizard as PrintTemplateWizard).AddEsriPrintPages();
            }
        }

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        /// <summary>
        /// On first opening, the field is still false unless the property was already set, so the
        /// Esri pages are added and the summary is written.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            UpdateNeededPages();
            UpdateProperties();
        }

        /// <summary>
        /// Refreshes the bound checkbox and replaces this page's summary entry with the localised
        /// label of the selected print type.
        /// </summary>
        private void UpdateProperties()
        {
            NotifyOfPropertyChange(() => IsUseNoneEsriPrintSelected);
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_TYPE", "WIZARD_CONFIGURE_PRINTTEMPLATES_TYPE", IsUseNoneEsriPrintSelected ? GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_TYPE_PRINT") : GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_TYPE_ESRI_PRINT"), true, true, true);
        }
    }
}
