/*
 * Runs the wizard page where the user picks the output formats for print templates and the default
 * format. When the page opens for the first time, or is no longer valid after the wizard closed,
 * it loads candidate formats from a schema simple type chosen by the print-type flag in the shared
 * wizard state. It pre-checks each format from the project's XML model and mirrors the formats
 * into an observable collection for binding. When a format is toggled, it calls back into the
 * page, which rebuilds the checked names, keeps the default among them and refreshes the wizard
 * summary.
 */
namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
    using Ixvetia.Standalone.Shared.Wizard;
    using Ixvetia.XmlModel.Model;
    using Ixvetia.XmlModel.Model.SimpleType;
    using Ixvetia.XmlModel.Bralemex.Service;

    /// <summary>Define the output format page.</summary>
    public class OutputFormatPageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>, PrintTemplateWizardState>
    {
        #region Public properties

        /// <inheritdoc cref="WizardPageViewModel{TWizard,TState}.PageName"/>
        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_OUTPUT_FORMATS");

        /// <summary>Gets or sets the output format state.</summary>
        /// <value>The output format state.</value>
        public string DefaultOutputFormatState
        {
            get => WizardState.DefaultOutputFormatState;

            set
            {
                // The value is stored in the shared wizard state, not on the page, so it survives
                // switching pages.
                WizardState.DefaultOutputFormatState = value;
                HasChanges = true;

                // UpdateSummary also calls UpdatePage, which raises the property change for this
                // value and updates every format state.
                UpdateSummary();
            }
        }
        
        #endregion

        #region Public methods

        /// <inheritdoc cref="WizardPageViewModel{TWizard,TState}.IsNextPageAllowed"/>
        public override bool IsNextPageAllowed()
        {
            return true;
        }

        /// <inheritdoc cref="WizardPageViewModel{TWizard,TState}.IsPageStillValidAfterWizardClosed"/>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        /// <inheritdoc cref="WizardPageViewModel{TWizard,TState}.OpenedFirstTimeOrPageNotValidAfterWizardClosed"/>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Only the page's bound collection is cleared; the state list is kept, so reopening
            // does not add each entry twice.
            OutputFormatStates.Clear();

            // Add output format 
            if (WizardState.OutputFormatStates.Count == 0)
            {
                SchemaSimpleType simpleType = null;

                // The flag picks which schema enumeration supplies the candidate formats.
                if (WizardState.IsUseNoneEsriPrint)
                {
                    simpleType = (Wizard as PrintTemplateWizard).ProjectConfiguration.XsdModel.GetSimpleType("print_output_filetype_list");
                }
                else
                {
                    simpleType = (Wizard as PrintTemplateWizard).ProjectConfiguration.XsdModel.GetSimpleType("esriprint_output_filetype_list");
                }
                
                (simpleType.Restriction as SchemaRestrictionString).StringEnums.Where(e => !e.ToLower().Contains("pdf (web optimized)")).ToList().ForEach(e => AddOutputFormat(e));
            }
            
            // Each state gets a fresh callback here, so states kept from an earlier opening point
            // at this page again.
            WizardState.OutputFormatStates.ToList().ForEach(s =>
            {
                // Toggling a format marks the page changed, recomputes the checked names and the
                // default, then refreshes the summary.
                s.HasChanges = () => { HasChanges = true; UpdateStates(); UpdateSummary(); };
                OutputFormatStates.Add(s);
            });

            // The second argument is the negated flag, which is also passed when loading and
            // checking formats.
            DefaultOutputFormatState = new BralemexSchemaPrintService().GetDefaultOutputFormat(((PrintTemplateWizard)Wizard)?.ProjectConfiguration?.XmlModel, !WizardState.IsUseNoneEsriPrint);

            UpdateSummary();
            // This runs after the default is loaded, so a loaded default that is not checked is
            // replaced.
            UpdateStates();
        }
        
        #endregion

        #region Private methods

        private void AddOutputFormat(string format)
        {
            // A format starts checked only if the service reports it as already set in the XML
            // model.
            WizardState.OutputFormatStates.Add(new OutputFormatState(format, new BralemexSchemaPrintService().IsPrintOutputFormatSet(((PrintTemplateWizard)Wizard)?.ProjectConfiguration?.XmlModel, format, !WizardState.IsUseNoneEsriPrint)));
        }

        /// <summary>Updates the summary.</summary>
        public void UpdateSummary()
        {
            // With PDF and PNG checked this gives "PDF, PNG"; with none checked it gives "-".
            var outputFormats = OutputFormatStates.Count(o => o.IsChecked) == 0 ? "-" : string.Join(", ", OutputFormatStates.Where(s => s.IsChecked).Select(w => w.Name).ToList());
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_OUTPUT_FORMATS", "WIZARD_CONFIGURE_PRINTTEMPLATES_OUTPUT_FORMATS", outputFormats);

            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_OUTPUT_FORMATS", "WIZARD_CONFIGURE_PRINTTEMPLATES_OUTPUT_FORMATS_DEFAULT", string.IsNullOrEmpty(this.DefaultOutputFormatState) ? "-" : this.DefaultOutputFormatState);

            UpdatePage();
        }
        
        private void UpdateStates()
        {
            // The old default is saved first because the assignments below go through the setter
            // and overwrite it.
            var oldDefaultOutputFormatState = this.DefaultOutputFormatState;
            CheckedOutputFormatStates.Clear();
            OutputFormatStates.Where(e => e.IsChecked).ToList().ForEach(e => CheckedOutputFormatStates.Add(e.Name));

            var contains = false;

            foreach (var checkedState in CheckedOutputFormatStates)
            {
                // The match is exact and case-sensitive.
                if (checkedState == oldDefaultOutputFormatState)
                {
                    contains = true;
                    break;
                }
            }

            if (contains)
            {
                // Even an unchanged value is reassigned, so each branch runs the setter, which
                // sets HasChanges and updates the summary.
                this.DefaultOutputFormatState = oldDefaultOutputFormatState;
            }
            else if (CheckedOutputFormatStates.Count > 0)
            {
                // For example, if PNG and JPG are checked and the old default was PDF, the default
                // becomes PNG.
                this.DefaultOutputFormatState = CheckedOutputFormatStates[0];
            }
            else
            {
                // With nothing checked the default is empty, and the summary shows "-".
                this.DefaultOutputFormatState = "";
            }

            NotifyOfPropertyChange(() => this.DefaultOutputFormatState);
        }

        /// <summary>Updates the page.</summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => this.DefaultOutputFormatState);

            OutputFormatStates.ToList().ForEach(o => o.Update());

            base.UpdatePage();
        }

        #endregion

        #region Public properties

        /// <summary>Gets or sets the output format states.</summary>
        /// <value>The output format states.</value>
        public ObservableCollection<OutputFormatState> OutputFormatStates { get; set; } = new ObservableCollection<OutputFormatState>();

        /// <summary>Gets or sets the state of the checked field.</summary>
        /// <value>The state of the checked field.</value>
        public ObservableCollection<string> CheckedOutputFormatStates { get; set; } = new ObservableCollection<string>();
        #endregion
    }
}
