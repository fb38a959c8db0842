/*
 * Wizard page where the user picks a print service and two geoprocessing tasks on it, with the
 * choices kept in the shared PrintTemplateWizardState. An embedded ArcGisMapServicesViewModel
 * raises events when a service is chosen or when "use existing service" is toggled. The handlers
 * copy the service data into the state, refill AvailableTasks, preselect tasks by name and write
 * the wizard summary. When the page first opens, it reads the print service configured in the
 * project XML through BralemexSchemaPrintService and then resets the embedded view model. The two
 * task setters keep the selections distinct and call Wizard.UpdateWizard after every change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    public class PrintServicePageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>, PrintTemplateWizardState>
    {
        /// <summary>
        /// Backing field for the export-task flag, set in the service-changed handler after the
        /// export task has been preselected.
        /// </summary>
        public bool _IsSelectedPrintServiceMapExportTaskSet;
        public bool _IsSelectedPrintServiceGetLayoutTemplateInfoTaskSet;

        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTSERVICE");

        public bool IsSelectedPrintServiceMapExportTaskSet
        {
            get => _IsSelectedPrintServiceMapExportTaskSet;
            set
            {
                _IsSelectedPrintServiceMapExportTaskSet = value;
                NotifyOfPropertyChange(() => IsSelectedPrintServiceMapExportTaskSet);
            }
        }
        /// <summary>
        /// Keeps the two task selections apart: choosing "A" while the layout task is also "A"
        /// clears the layout task to null. Both properties are notified because either one may have
        /// changed.
        /// </summary>
        public string SelectedPrintServiceMapExportTask
        {
            get => WizardState.SelectedPrintServiceMapExportTask;
            set
            {
                WizardState.SelectedPrintServiceMapExportTask = value;
                if (string.Equals(SelectedPrintServiceGetLayoutTemplateInfoTask, value))
                {
                    WizardState.SelectedPrintServiceGetLayoutTemplateInfoTask = null;
                }
                NotifyOfPropertyChange(() => SelectedPrintServiceMapExportTask);
                NotifyOfPropertyChange(() => SelectedPrintServiceGetLayoutTemplateInfoTask);
                Wizard.UpdateWizard();
            }
        }

        public bool IsSelectedPrintServiceGetLayoutTemplateInfoTaskSet
        {
            get => _IsSelectedPrintServiceGetLayoutTemplateInfoTaskSet;
            set
            {
                _IsSelectedPrintServiceGetLayoutTemplateInfoTaskSet = value;
                NotifyOfPropertyChange(() => IsSelectedPrintServiceGetLayoutTemplateInfoTaskSet);
            }
        }
        /// <summary>
        /// Mirrors the export-task setter. Unlike that getter, this getter uses a null-conditional,
        /// so it returns null while WizardState is not yet available.
        /// </summary>
        public string SelectedPrintServiceGetLayoutTemplateInfoTask
        {
            get => WizardState?.SelectedPrintServiceGetLayoutTemplateInfoTask;
            set
            {
                WizardState.SelectedPrintServiceGetLayoutTemplateInfoTask = value;
                if (string.Equals(SelectedPrintServiceMapExportTask, value))
                {
                    WizardState.SelectedPrintServiceMapExportTask = null;
                }
                NotifyOfPropertyChange(() => SelectedPrintServiceGetLayoutTemplateInfoTask);
                NotifyOfPropertyChange(() => SelectedPrintServiceMapExportTask);
                Wizard.UpdateWizard();
            }
        }

        /// <summary>
        /// Next is allowed either when the existing configured service is used, or when the URL and
        /// both tasks are non-empty. An empty string counts as missing.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return ArcGisMapServicesViewModel.IsUseExistingService || (!string.IsNullOrEmpty(WizardState.SelectedPrintServiceUrl) && !string.IsNullOrEmpty(SelectedPrintServiceMapExportTask) && !string.IsNullOrEmpty(SelectedPrintServiceGetLayoutTemplateInfoTask));
        }
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        public ArcGisMapServicesViewModel ArcGisMapServicesViewModel { get; private set; } = new ArcGisMapServicesViewModel();

        public ObservableCollection<string> AvailableTasks { get; } = new ObservableCollection<string>();

        /// <summary>
        /// The embedded view model comes from the property initializer, so both handlers are
        /// attached before any Reset call.
        /// </summary>
        public PrintServicePageViewModel()
        {
            ArcGisMapServicesViewModel.SelectedServiceChanged += ArcGisMapServicesViewModel_SelectedServiceChanged;
            ArcGisMapServicesViewModel.IsUseExistingServiceChanged += ArcGisMapServicesViewModel_IsUseExistingServiceChanged;
        }

        private void ArcGisMapServicesViewModel_IsUseExistingServiceChanged(bool isUseExistingService)
        {
            // HasChanges only accumulates through |=, so once set here it stays true even if the
            // flag is later toggled back.
            HasChanges |= Wizard.State.IsUseExistingService != isUseExistingService;
            Wizard.State.IsUseExistingService = isUseExistingService;

            // Switching on reloads the URL and tasks from the project configuration and writes a
            // localised summary. Switching off leaves the state and summary untouched here.
            if (isUseExistingService)
            {
                SetExistingUrl();

                Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTSERVICE",
                    "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTSERVICE",
                    GlobalisationHelper.LocaliseString("WIZARD_MAPSERVICE_ARCGIS_SERVICE_EXISTING_SUMMARY"), true,
                    true, true);
            }

            WizardState.NotifyOfPropertyChange(() => WizardState.IsUseExistingService);
            Wizard.UpdateWizard();
        }

        private void ArcGisMapServicesViewModel_SelectedServiceChanged(string url, string name, bool isFederatedServer, string user, string password, string passwordDecrypted, bool isSetLayerMapping, Ixvetia.Standalone.Shared.Wizard.MapService.Model.ServiceItem services, global::Ixvetia.ArcGisApi.Model.Map map, bool isDynamicServiceByTileInfo, bool isWebMercator)
        {
            // A change is detected by comparing URL plus user with the stored pair. For example,
            // stored "srv" and "x" against new "srv" and "y" marks a change.
            HasChanges |= !string.Equals(url + user, WizardState.SelectedPrintServiceUrl + WizardState.SelectedPrintServiceUsername);
            WizardState.SelectedPrintServiceUrl = url;
            WizardState.SelectedPrintServiceUsername = user;
            // Both the IsFederatedServer and IsFederated state values are taken from the same
            // isFederatedServer argument.
            WizardState.SelectedPrintServiceIsFederatedServer = isFederatedServer;
            WizardState.SelectedPrintServicePassword = password;
            WizardState.SelectedPrintServicePasswordDecrypted = passwordDecrypted;
            WizardState.SelectedPrintServiceName = name;
            WizardState.SelectedPrintServiceIsFederated = isFederatedServer;
            WizardState.SelectedPrintServiceMap = map;
            // AvailableTasks is rebuilt through DispatcherHelper so the collection is changed on
            // the UI thread. A null map or null GPTasks leaves it empty.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                AvailableTasks.Clear();
                map?.GPTasks?.ToList()?.ForEach(t => AvailableTasks.Add(t));
            });
            // Tasks are preselected by a lower-cased name match. When nothing matches, the setter
            // receives null, which overwrites any task loaded earlier by SetExistingUrl. The two
            // names differ, so the setters' clearing rule never removes one of them in favour of
            // the other.
            SelectedPrintServiceMapExportTask = map?.GPTasks?.FirstOrDefault(t => string.Equals(t?.ToLower(), "jalsatix print task"));
            SelectedPrintServiceGetLayoutTemplateInfoTask = map?.GPTasks?.FirstOrDefault(t => string.Equals(t?.ToLower(), "get layout templates info task"));

            // These flags are true only when a task with one of the known names was found.
            IsSelectedPrintServiceMapExportTaskSet = !string.IsNullOrEmpty(SelectedPrintServiceMapExportTask);
            IsSelectedPrintServiceGetLayoutTemplateInfoTaskSet = !string.IsNullOrEmpty(SelectedPrintServiceGetLayoutTemplateInfoTask);

            WizardState.NotifyOfPropertyChange(() => WizardState.SelectedPrintServiceMap);

            // The summary is written only for a non-empty URL. It shows "user@url" when a username
            // exists; for example, user "x" and URL "srv" give "x@srv".
            if (!string.IsNullOrEmpty(url))
            {
                Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTSERVICE",
                "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTSERVICE",
                string.IsNullOrEmpty(WizardState.SelectedPrintServiceUsername)
                ? WizardState.SelectedPrintServiceUrl
                : WizardState.SelectedPrintServiceUsername + "@" + WizardState.SelectedPrintServiceUrl, true,
                true, true);
            }
            Wizard.UpdateWizard();
        }
        /// <summary>
        /// Order matters: the URL is cleared, then SetExistingService reloads it from the project
        /// configuration. Only then does Reset run, so its last argument can show the configured
        /// URL in parentheses, or null when none was found.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // The `as` cast yields null when the tree view's project config is not an
            // IProjectConfiguration.
            var configTreeViewPage = (Wizard as PrintTemplateWizard)?.ProjectService?.SpecialConfigurationManager
                ?.GetApplicationConfigTreeView()?.ProjectConfig as IProjectConfiguration;

            WizardState.SelectedPrintServiceUrl = null;

            SetExistingService();

            ArcGisMapServicesViewModel.Reset(Wizard.ConfigurationProfile, Wizard.MessageDialogService, Wizard.NotificationService, configTreeViewPage,
                IsConfigurationViewHasChanges, delegate { (Wizard as PrintTemplateWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()?.ProjectSave(); },
                Shared.Wizard.MapService.Model.ArcGisMapServiceType.GpPrint, (Wizard as PrintTemplateWizard).WebOfficeService, false, (Wizard as PrintTemplateWizard)?.ProjectService
                ?.EsriProjectConnectionManager?.WcfConnectionManager, (Wizard as PrintTemplateWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID, false, 
                WizardState.SelectedPrintServiceUrl == null ? null : "(" + WizardState.SelectedPrintServiceUrl + ")");
        }

        /// <summary>
        /// With no configured URL, the existing-service flag is cleared directly without running
        /// the handler. Otherwise the handler runs as if the user had chosen the existing service,
        /// and that handler calls SetExistingUrl a second time.
        /// </summary>
        private void SetExistingService()
        {
            SetExistingUrl();

            if (string.IsNullOrEmpty(WizardState.SelectedPrintServiceUrl))
            {
                Wizard.State.IsUseExistingService = false;
            }
            else
            {
                ArcGisMapServicesViewModel_IsUseExistingServiceChanged(true);
            }
        }

        /// <summary>
        /// Copies the Esri print service URL and both task names from the project XML into the
        /// state. The task names go through the property setters, so the distinctness rule and
        /// UpdateWizard apply. The schema element is looked up only for a non-null provider.
        /// Returns the provider element, which may be null.
        /// </summary>
        public IXmlElement SetExistingUrl()
        {
            var printProvider = new BralemexSchemaPrintService().GetEsriPrintService((Wizard as PrintTemplateWizard)?.ProjectConfiguration?.XmlModel);
            WizardState.SelectedPrintServiceUrl = new BralemexSchemaPrintService().GetEsriPrintServiceUrl(printProvider);
            SelectedPrintServiceMapExportTask = new BralemexSchemaPrintService().GetEsriPrintServiceExportWebMapTask(printProvider, printProvider == null ? null : (Wizard as PrintTemplateWizard)?.ProjectConfiguration?.XsdModel.GetSchemaElementFromNode(printProvider));
            SelectedPrintServiceGetLayoutTemplateInfoTask = new BralemexSchemaPrintService().GetEsriPrintServiceGetLayoutTemplatesInfoTask(printProvider, printProvider == null ? null : (Wizard as PrintTemplateWizard)?.ProjectConfiguration?.XsdModel.GetSchemaElementFromNode(printProvider));

            return printProvider;
        }

        /// <summary>
        /// Passed to Reset as a callback. It is true only when the wizard is a PrintTemplateWizard
        /// whose config tree view reports HasChanges; a null anywhere in the chain gives false.
        /// </summary>
        private bool IsConfigurationViewHasChanges()
        {
            if (!(Wizard is PrintTemplateWizard wizard))
                return false;

            return wizard.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()?.HasChanges == true;
        }
    }
}
