/*
 * A wizard page that configures how the integration search key is built from result fields, either
 * concatenated into one HTTP parameter with a delimiter or kept as separate keys. All of its
 * values live in the shared IntegrationWizardState, and each property setter writes to the state
 * and then asks the wizard to update. On the first opening it reads an existing concatenated or
 * separated keyset element from the cloned integration element, or falls back to defaults, and
 * always leaves at least one field row. UpdatePage re-announces the state-backed properties,
 * rebuilds each row's list of choosable result fields so that no field picked in an earlier row is
 * offered again, and refreshes the summary chapter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class SelectIntegrationKeyConfigurationPageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE");

        public override bool IsNextPageAllowed()
        {
            // Separated mode needs no parameter name or delimiter; concatenated mode needs both.
            // In either mode there must be at least one row, and every row must have a chosen
            // field.
            return (KeyConfigurationType == KeyConfigurationTypeEnum.SEPERATED ||
                    (!string.IsNullOrEmpty(HttpParameterName) && !string.IsNullOrEmpty(Delimiter))) &&
                   ResultFields.All(r => r.ResultFieldElement != null) &&
                   ResultFields.Any();
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        public string HttpParameterName
        {
            get => WizardState.IntegrationKeyConfigurationHttpParameterName;
            set
            {
                WizardState.IntegrationKeyConfigurationHttpParameterName = value;
                Wizard.UpdateWizard();
            }
        }

        public bool IsShowFieldName
        {
            get => WizardState.IsIntegrationKeyConfigurationShowFieldName;
            set
            {
                WizardState.IsIntegrationKeyConfigurationShowFieldName = value;
                Wizard.UpdateWizard();
            }
        }

        public string Delimiter
        {
            // Falls back to ";" when the stored value is null or empty. The setter stores ";" for
            // empty input too, so clearing the box restores the default.
            get => !string.IsNullOrEmpty(WizardState.IntegrationKeyConfigurationDelimiter) ? WizardState.IntegrationKeyConfigurationDelimiter : ";";
            set
            {
                WizardState.IntegrationKeyConfigurationDelimiter = string.IsNullOrEmpty(value) ? ";" : value;
                Wizard.UpdateWizard();
            }
        }

        /// <summary>
        /// Runs the XPath from the clone's grandparent to collect result-field elements at any
        /// depth. The query is re-evaluated on every access and gives null when the clone or its
        /// grandparent is missing.
        /// </summary>
        private List<IXmlElement> AllAvailableResultFields => WizardState.SelectedIntegrationElementPropertyClone?.GrandParent?.EvaluateXPath($".//{BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD}");

        public ObservableCollection<ResultField> ResultFields => WizardState.IntegrationKeyConfigurationResultFields;

        public KeyConfigurationTypeEnum KeyConfigurationType
        {
            get => WizardState.KeyConfigurationType;
            set
            {
                WizardState.KeyConfigurationType = value;
                Wizard.UpdateWizard();
            }
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            LoadExistingKeyConfiguration();
        }

        private void LoadExistingKeyConfiguration()
        {
            IXmlElement element = null;
            // The concatenated keyset is checked first, so if both kinds of child exist, the
            // concatenated one is loaded.
            if (WizardState.SelectedIntegrationElementPropertyClone?.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED) == true)
            {
                element = LoadExistingKeysetConcatenated();
            }
            else if (WizardState.SelectedIntegrationElementPropertyClone?.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED) == true)
            {
                element = LoadExistingKeysetSeperated();
            }
            else
            {
                // Each setter in SetNewKeyConfiguration triggers its own wizard update.
                SetNewKeyConfiguration();
            }

            if (element != null)
            {
                // The show-field-names flag is read from the same keyset element the keys come
                // from.
                IsShowFieldName = element.GetBoolAttribute(true, BralemexSchemaConstants.ATTRIBUTE_SHOW_FIELDNAMES);
                LoadExistingKeys(element);
                Wizard.UpdateWizard();
            }

            // Runs in every branch, so a keyset whose keys all fail to resolve still ends up with
            // one empty row.
            AddNewFieldIfNoFieldAvailable();
        }

        /// <summary>
        /// For row i, removes entries no longer available or already chosen by an earlier row, then
        /// adds available entries it lacks that no earlier row has chosen. With fields A, B and C,
        /// where row 0 picks A and row 1 picks B, row 0 offers A, B and C; row 1 offers B and C;
        /// and row 2 offers only C.
        /// </summary>
        private void ReloadAvailableFieldsOfAllFields()
        {
            for (int i = 0; i < ResultFields.Count; i++)
            {
                ResultField resultField = ResultFields[i];

                resultField.ResultFieldList
                    .Where(r =>
                        !(AllAvailableResultFields?.Any(a => a == r) ?? false) ||
                        ResultFields.Where(x => x != null).Where(x => ResultFields.IndexOf(x) < i).Any(x => x.ResultFieldElement == r))
                    .ToList()
                    .ForEach(r => resultField.ResultFieldList.Remove(r));

                (AllAvailableResultFields ?? new List<IXmlElement>())
                    .Where(r =>
                        !resultField.ResultFieldList.Any(x => r == x) &&
                        !ResultFields.Where(x => x != null).Where(x => ResultFields.IndexOf(x) < i).Any(x => x.ResultFieldElement == r))
                    .ToList()
                    .ForEach(r => resultField.ResultFieldList.Add(r));
            }
        }

        private void SetNewKeyConfiguration()
        {
            KeyConfigurationType = KeyConfigurationTypeEnum.CONCATENATED;
            HttpParameterName = "";
            // The delimiter default matches the fallback used by the Delimiter getter and setter.
            Delimiter = ";";
            IsShowFieldName = true;
        }

        private IXmlElement LoadExistingKeysetSeperated()
        {
            IXmlElement element = WizardState.SelectedIntegrationElementPropertyClone.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED);
            KeyConfigurationType = KeyConfigurationTypeEnum.SEPERATED;
            return element;
        }

        private IXmlElement LoadExistingKeysetConcatenated()
        {
            IXmlElement element = WizardState.SelectedIntegrationElementPropertyClone.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED);
            // An empty delimiter attribute is turned into ";" by the setter.
            HttpParameterName = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PARAMETERNAME);
            Delimiter = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_DELIMITER);
            KeyConfigurationType = KeyConfigurationTypeEnum.CONCATENATED;
            return element;
        }

        private void LoadExistingKeys(IXmlElement element)
        {
            // Rebuilds the rows from the keyset's simple-key and key children in document order.
            // Each child is resolved against the available result fields, and children that do not
            // resolve are dropped.
            ResultFields.Clear();
            element.Children.Where(c => string.Equals(c.Name, BralemexSchemaConstants.ELEMENT_SEARCH_KEY_SIMPLE) || string.Equals(c.Name, BralemexSchemaConstants.ELEMENT_SEARCH_KEY)).Select(c => ResultField.GetResultFieldFromAvailableByRefId(this, WizardState.SelectedIntegrationElementPropertyClone?.GrandParent, c))
                .Where(c => c.ResultFieldElement != null)
                .ToList()
                .ForEach(c => ResultFields.Add(c));
        }

        public void AddNextField()
        {
            // A new empty row is added only when no row is still unselected, so at most one blank
            // row exists at a time.
            if (!ResultFields.Any(r => r.ResultFieldElement == null))
            {
                ResultFields.Add(new ResultField(null, "", this));
                Wizard.UpdateWizard();
            }
        }

        private void AddNewFieldIfNoFieldAvailable()
        {
            if (ResultFields.Count == 0) AddNextField();
        }

        public void DeleteField(ResultField resultField)
        {
            ResultFields.Remove(resultField);
            // Deleting the last row puts a fresh empty one back.
            AddNewFieldIfNoFieldAvailable();
            Wizard.UpdateWizard();
        }

        private void UpdateSummary()
        {
            Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", false);
            if (KeyConfigurationType == KeyConfigurationTypeEnum.CONCATENATED)
            {
                Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", "INTEGRATION_WIZARD_INTEGRATION_HTTP_PARAMETER_NAME", HttpParameterName, false);
                Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", "INTEGRATION_WIZARD_INTEGRATION_DELIMITER", Delimiter, false);
                // In concatenated mode, the parameter name, delimiter and localised mode label are
                // shown; separated mode shows only its mode label.
                Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", "INTEGRATION_WIZARD_HYPERLINK_KEYCONFIGURATION_TITLE", GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_KEYCONFIGURATION_CONCATENATED"), false);
            }
            else
            {
                Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", "INTEGRATION_WIZARD_HYPERLINK_KEYCONFIGURATION_TITLE", GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_KEYCONFIGURATION_SEPARATED"), false);
            }
            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", "INTEGRATION_WIZARD_INTEGRATION_RESULTFIELD_LIST", ResultFieldString, false);
            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_INTEGRATION_KEYCONFIGURATION_TITLE", "INTEGRATION_WIZARD_INTEGRATION_SHOW_FIELD_NAME", IsShowFieldName ? "✓" : "🚫", false);
        }

        private string ResultFieldString
        {
            get
            {
                // Lists each row's selected field name, adding the row's own parameter name in
                // separated mode. For example, rows "Id" with parameter "id" and "Name" without
                // one give "[Id (Parameter: id), Name]".
                return "[" + string.Join(", ", ResultFields.Select(r =>
                { 
                    if(KeyConfigurationType != KeyConfigurationTypeEnum.CONCATENATED && !string.IsNullOrEmpty(r.HTTPParameterName))
                    {
                        return r.ResultFieldElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD) + " (Parameter: " + r.HTTPParameterName + ")";
                    }
                    else
                    {
                        return r.ResultFieldElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD) ?? "";
                    }
                })) + "]";
            }
        }

        public override void UpdatePage()
        {
            // The values live in the shared state and may be changed elsewhere, so the view is
            // told to re-read them.
            NotifyOfPropertyChange(() => KeyConfigurationType);
            NotifyOfPropertyChange(() => HttpParameterName);
            NotifyOfPropertyChange(() => IsShowFieldName);

            // The row lists are rebuilt before the summary so both reflect the same selections.
            ReloadAvailableFieldsOfAllFields();
            UpdateSummary();
            base.UpdatePage();
        }
    }
}
