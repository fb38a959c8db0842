/*
 * Drives the wizard page that lists print templates and lets the user mark them for use. When the
 * page is first opened, or is no longer valid after the wizard closed, it clears the template
 * collection held in the shared wizard state, fills it from LoadService using the project
 * configuration, then asks the server for its templates and merges them by name. After each reload
 * it stores the current hash sum as the original, rebuilds the summary chapter from the applied
 * templates, refreshes the print scale pages and recomputes the default print scale keys. Other
 * pages see the same collection through WizardState.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.CLib;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Globalisation.Helper;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using PrintTemplate = Ixvetia.Standalone.Component.PrintTemplateWizard.Model.PrintTemplate;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    public class PrintTemplatePageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>, PrintTemplateWizardState>
    {
        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES");
        public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel { get; } = new WebOfficeErrorBoxViewModel();

        public bool IsUseNoneEsriPrint => WizardState.IsUseNoneEsriPrint;

        /// <summary>
        /// The getter is true only when every template applies, and also for an empty collection.
        /// The setter skips templates that have an ExistingElement, so after setting true the
        /// getter can still read false.
        /// </summary>
        public bool IsAllApply
        {
            get => PrintTemplates.All(e => e.IsApply);
            set => PrintTemplates.Where(x => x.ExistingElement == null).Where(x => x.IsApply != value).ToList().ForEach(p => p.IsApply = value);
        }

        public bool IsAllHighResolution
        {
            get => PrintTemplates.All(e => e.IsHighResolution);
            // Unlike IsAllApply, this setter changes every template, including those with an
            // ExistingElement.
            set => PrintTemplates.Where(x => x.IsHighResolution != value).ToList().ForEach(p => p.IsHighResolution = value);
        }

        public bool IsAllIndexPlot
        {
            get => PrintTemplates.All(e => e.IsIndexPlot);
            set => PrintTemplates.Where(x => x.IsIndexPlot != value).ToList().ForEach(p => p.IsIndexPlot = value);
        }

        public bool IsAllSerialPrint
        {
            get => PrintTemplates.All(e => e.IsSerialPrint);
            set => PrintTemplates.Where(x => x.IsSerialPrint != value).ToList().ForEach(p => p.IsSerialPrint = value);
        }

        public ObservableCollection<PrintTemplate> PrintTemplates => WizardState.PrintTemplates;

        public ObservableCollection<string> DefaultPrintScales { get; } = new ObservableCollection<string>();

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            // The page stays valid while the hash is unchanged; if WizardState is null, both sides
            // are null and this returns true.
            return String.Equals(WizardState?.HashSum, WizardState?.OriginalHashSum);
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // With an existing service and Esri printing, the print service page sets its existing
            // URL before the reload reads the selected print service settings.
            if (WizardState.IsUseExistingService && !WizardState.IsUseNoneEsriPrint)
            {
                Wizard.Pages.OfType<PrintServicePageViewModel>().FirstOrDefault()
                    .SetExistingUrl();
            }

            ReloadTemplates();
        }

        private void ReloadTemplates()
        {
            // Cleared first so the locally loaded templates form the base that the service merge
            // then adds to or trims.
            WizardState.PrintTemplates.Clear();
            new LoadService().LoadPrintTemplates(this, (Wizard as PrintTemplateWizard)?.ProjectConfiguration, WizardState).ForEach(e => WizardState.PrintTemplates.Add(e));

            ReloadTemplatesFromServiceAndAdd();
        }

        public void ReloadTemplatesFromServiceAndAdd()
        {
            DispatcherHelper.SetWindowBusyState(true);

            // Exceptions are shown as an error notification and go no further, so the busy state
            // is reset and the hash and summary updates below still run.
            try
            {
                ReloadTemplatesFromService();
            }
            catch (Exception e)
            {
                Wizard.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.NotificationType.Error, $"{GetType()}(): {e.Message}", false, false, e);
            }

            DispatcherHelper.SetWindowBusyState(false);

            // Recording the hash after the reload keeps IsPageStillValidAfterWizardClosed true
            // until the templates change.
            WizardState.OriginalHashSum = WizardState.HashSum;
            UpdateViewModelAndSummary();
        }

        private void ReloadTemplatesFromService()
        {
            WebOfficeErrorBoxViewModel.Reset();

            var getLayoutTemplateInfoTask = WizardState.SelectedPrintServiceGetLayoutTemplateInfoTask;
            var url = "";
            var username = "";
            var password = "";
            var isEncrypted = false;

            // Esri path: service URL S and task T give the address S/T, and isEncrypted is false.
            // The other path reads the server, username and pwd attributes from the output or main
            // service in the project XML and sets isEncrypted to true.
            if (!WizardState.IsUseNoneEsriPrint)
            {
                url = $"{WizardState.SelectedPrintServiceUrl}/{getLayoutTemplateInfoTask}";
                username = WizardState.SelectedPrintServiceUsername;
                password = WizardState.SelectedPrintServicePasswordDecrypted;
                isEncrypted = false;
            }
            else
            {
                var serverService = new BralemexSchemaGisServicesService().GetSynOutputServiceOrMainService((Wizard as PrintTemplateWizard)?.ProjectConfiguration?.XmlModel?.XMLDocument);
                if (serverService == null)
                {
                    // No service element in the project XML means no server query, and the locally
                    // loaded templates stay as they are.
                    return;
                }

                url = serverService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER);
                username = serverService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);
                password = new CFacade().DP(serverService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD), Ixvetia.Shared.CLib.Environment.WO_ADMIN);
                isEncrypted = true;
            }

            var templates = (Wizard as PrintTemplateWizard).ProjectViewModel?.WcfConnectionManager.WcfConnectionManagerCommands.GetTemplates(Wizard.ConfigurationProfile, (Wizard as PrintTemplateWizard).ProjectService.EsriProjectConnectionManager.WcfServerHttpService.InstanceID, url, username, password, isEncrypted);

            // On a server error the error box gets the message and the selected print service URL,
            // and the local templates are left unmerged.
            if (!String.IsNullOrEmpty(templates.ErrorMessage))
            {
                WebOfficeErrorBoxViewModel.Reset(Wizard.ConfigurationProfile, templates.ErrorMessage, WizardState.SelectedPrintServiceUrl, templates.Error, true);
                return;
            }

            SetTemplatesFromService(templates);
        }

        private void SetTemplatesFromService(PrintTemplateCollection templates)
        {
            // Each plot category contributes its Item3 value, and that list is handed to every
            // template added below.
            var availableCategories = new BralemexSchemaPrintService().GetPlotCategories((Wizard as PrintTemplateWizard).ProjectConfiguration?.XmlModel, Wizard.ConfigurationProfile.ProjectLanguage).Select(c => c.Item3).ToList();
            // Removes templates without an ExistingElement whose lower-cased name the server does
            // not return, then adds each server template not yet present. Example: local {A
            // (existing), B}, server {b, C} leaves A, keeps B because it matches b, and adds C.
            WizardState.PrintTemplates.Where(t => t.ExistingElement == null).Where(t => !templates.PrintTemplates.Any(p => String.Equals(t.Name?.ToLower(), p.Name?.ToLower()))).ToList().ForEach(t => WizardState.PrintTemplates.Remove(t));
            templates.PrintTemplates.Where(p => !WizardState.PrintTemplates.Any(t => String.Equals(t.Name?.ToLower(), p.Name?.ToLower()))).ToList().ForEach(newTemplate => WizardState.PrintTemplates.Add(new PrintTemplate(this, Wizard.ConfigurationProfile.ProjectLanguage, availableCategories, null, name: newTemplate.Name)));
        }

        public override void UpdatePage()
        {
            // IsUseNoneEsriPrint is read from the state, so bindings only update through this
            // explicit notification.
            NotifyOfPropertyChange(() => IsUseNoneEsriPrint);
            base.UpdatePage();
        }

        internal void UpdateViewModelAndSummary()
        {
            HasChanges = true;
            // The chapter is removed and rebuilt, with one entry per applied template keyed
            // "PrintPageId (Name)"; an empty name gives "Id ()".
            Wizard.RemoveSummaryChaper(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES");
            Wizard.Pages.OfType<PrintScalesPageViewModel>().ToList().ForEach(p => p.UpdatePage());
            WizardState.PrintTemplates.Where(t => t.IsApply).ToList().ForEach(e =>
            {
                Wizard.SetSummaryValue(
                    this,
                    "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES",
                    $"{e.PrintPageId} ({(string.IsNullOrEmpty(e.Name) ? "" : e.Name)})",
                    e.SummaryString
                );
            });
            UpdateDefaultPrintScales();

            NotifyOfPropertyChange(() => DefaultPrintScales);
            NotifyOfPropertyChange(() => PrintTemplates);
            // The IsAll properties are computed from the templates, so each needs its own
            // notification after template changes.
            NotifyOfPropertyChange(() => IsAllApply);
            NotifyOfPropertyChange(() => IsAllHighResolution);
            NotifyOfPropertyChange(() => IsAllSerialPrint);
            NotifyOfPropertyChange(() => IsAllIndexPlot);
        }

        private void UpdateDefaultPrintScales()
        {
            DefaultPrintScales.Clear();

            // GeneratedPrintScale holds pipe-separated values. Empty parts are dropped and
            // duplicates across templates are merged. The Replace calls work on substrings: "CE"
            // becomes the suffix CURRENT_EXTENT, and a value such as "1000" keeps its own suffix.
            // A key is added only if a localisation exists for it.
            WizardState.PrintTemplates.SelectMany(p => p.GeneratedPrintScale.Split('|')).Where(p => !string.IsNullOrEmpty(p)).Distinct().ToList().ForEach(p =>
            {
                var stringkey = $"WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_{p.Replace("CE", "CURRENT_EXTENT").Replace("FS", "FREE_SCALE").Replace("CS", "CURRENT_SCALE")}";

                if (stringkey.IsStringLocalisable())
                    DefaultPrintScales.Add(stringkey);
            });
        }
    }
}
