/*
 * Lets the user pick a portal web map and turns it into the wizard's project model. Picking a map
 * fires WebMapsViewModel's SelectedWebMapChanged event, which starts a background server call that
 * builds a project from that map. The result is parsed into Wizard.State.LoadedWebMapProjectModel.
 * It also pre-fills the ID and name on the project meta page and writes a summary entry. A shared
 * timestamp field makes sure that only the most recently started load can apply its result. The
 * handler is attached in OpenedFirstTimeOrPageNotValidAfterWizardClosed, so no selection is
 * handled before that call.
 */
using System;
using ILog = log4net.ILog;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using log4net;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;
using Ixvetia.Standalone.Component.PortalWebMaps;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.Portal;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class SelectWebMapPageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
    {
        #region Properties

        /// <summary>
        /// Web map browser whose SelectedWebMapChanged event drives every load on this page; it is
        /// configured with the wizard's services when the page first opens.
        /// </summary>
        public WebMapsViewModel WebMapsViewModel { get; private set; } = new WebMapsViewModel();

        /// <summary>
        /// Shows the load outcome: it is reset with a message on failure and reset to empty when
        /// the selection is cleared.
        /// </summary>
        public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel { get; } = new WebOfficeErrorBoxViewModel();

        #region Overrides of Screen

        public override string PageName => GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_SELECT_WEBMAP");

        #endregion

        /// <summary>
        /// True while a background load runs; views learn of changes only through UpdatePage,
        /// because the setter raises no notification.
        /// </summary>
        public bool IsLoading { get; set; }

        #endregion

        #region Methods

        #region EventHandler

        /// <summary>
        /// A cleared selection (no web map or no portal URL) only empties the error box and
        /// returns, so a model loaded earlier stays in the state and Next stays enabled.
        /// </summary>
        private void WebMapsViewModel_SelectedServiceChanged(string portalUrl, string name, string username, string password, string passwordDecrypted, WebMap webMap)
        {
          

            if (webMap == null || portalUrl == null)
            {
                WebOfficeErrorBoxViewModel.Reset();
                return;
            }

            HasChanges = true;
            IsLoading = true;
            // Clearing the model before the load starts makes IsNextPageAllowed false while the
            // server works, so the user cannot move on with the previous map's project.
            Wizard.State.LoadedWebMapProjectModel = null;
            UpdatePage();
            DispatcherHelper.SetWindowBusyState(true);
            // The server call runs off the UI thread; the busy state and IsLoading are reset after
            // both success and failure.
            Task.Run(() =>
            {
                var timestamp = TimeHelper.ToUnixTimestampMs(DateTime.Now);
                // Each load stores its own start time here; ProjectHasBeenLoaded compares against
                // it to drop results from loads that have been overtaken.
                _LastLoadingTimeStampMs = timestamp;
                try
                {
                    var project = WebMapsViewModel.WcfConnectionManager.WcfConnectionManagerCommands.CreateProjectFromWebMap(Wizard.ConfigurationProfile, ((Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID).Value, portalUrl, username, passwordDecrypted, webMap.Id);
                    ProjectHasBeenLoaded(timestamp, portalUrl, webMap, project);
                }
                catch (Exception e)
                {
                    _Logger.Error($@"{nameof(SelectWebMapPageViewModel)}(): " + e.Message, e);
                    WebOfficeErrorBoxViewModel.Reset(Wizard.ConfigurationProfile, e.Message);
                }
                IsLoading = false;
                // Re-evaluates the wizard so the Next button reflects whether a model was loaded.
                Wizard.UpdateWizard();
                DispatcherHelper.SetWindowBusyState(false);
            });
        }

        private long _LastLoadingTimeStampMs;
        private static ILog _Logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter(typeof(SelectWebMapPageViewModel));

        /// <summary>
        /// Applies a finished load: it stops if the load is stale, reports server errors or empty
        /// XML, and otherwise parses the XML with the project configuration's schema and copies the
        /// project ID and name into the meta page.
        /// </summary>
        private void ProjectHasBeenLoaded(long lastLoadingTimeStampMs, string portalUrl, WebMap webmap, WebMapWoProject project)
        {
            // Example: a load starting at 1000 ms is followed by one starting at 1500 ms, so the
            // field holds 1500; when the first load finishes and passes 1000, it returns here
            // without touching state.
            if (lastLoadingTimeStampMs != _LastLoadingTimeStampMs) { return; }
            Wizard.State.ProjectID = "";
            Wizard.State.ProjectName = "";
            if (project.HasError)
            {
                Wizard.State.LoadedWebMapProjectModel = null;
                WebOfficeErrorBoxViewModel.Reset(Wizard.ConfigurationProfile, project.ErrorMessage, null, project.Error);
                return;
            }

            if (String.IsNullOrEmpty(project.ProjectXml))
            {
                Wizard.State.LoadedWebMapProjectModel = null;
                WebOfficeErrorBoxViewModel.Reset(Wizard.ConfigurationProfile, "Project xml empty! This should never happen");
                return;
            }

            Wizard.State.LoadedWebMapProjectModel =
                new BralemexSchemaProjectService().LoadDocumentModel(((CreateProjectWizard) Wizard).ProjectService.ProjectConfigurationDatabase?.BralemexSchema, project.ProjectXml);

            var projectMetaPageViewModel = Wizard.Pages.OfType<ProjectMetaPageViewModel>()?.FirstOrDefault();

            if (projectMetaPageViewModel != null)
            {
                // Item2 of the loaded model tuple is the document the ID and name are read from;
                // the meta page is only filled if the wizard contains one.
                projectMetaPageViewModel.ProjectID = new BralemexSchemaProjectService().GetXmlProjectId(Wizard.State.LoadedWebMapProjectModel.Item2);
                projectMetaPageViewModel.ProjectName = new BralemexSchemaProjectService().GetXmlProjectName(Wizard.State.LoadedWebMapProjectModel.Item2, Wizard.ConfigurationProfile.ProjectLanguage);
            }

            // Summary text is the map title, a dash, and the URL built from the portal URL and map
            // ID.
            Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_SELECT_WEBMAP_WEBMAP", "CREATE_PROJECT_WIZARD_SELECT_WEBMAP_URL", webmap.Title + @" - " + OverwriteWebMapViewModel.CreateWebMapUrl(portalUrl, webmap.Id));
        }

        #endregion

        #region Overrides of Screen

        /// <summary>
        /// Next is enabled only after a load finished without error and produced parsed project
        /// XML.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return Wizard.State.LoadedWebMapProjectModel != null;
        }

        #endregion

        #region Implementation of IWidget

        /// <summary>
        /// Always true, so the page keeps its selection and loaded model across closing and
        /// reopening the wizard.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Passes in the wizard's dialog, notification, portal, web office and connection
            // services; the instance ID is passed as-is and may be null.
            WebMapsViewModel.Reset(Wizard.ConfigurationProfile, Wizard.MessageDialogService, Wizard.NotificationService, (Wizard as CreateProjectWizard).PortalsManagerService, (Wizard as CreateProjectWizard).WebOfficeService, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfConnectionManager, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID);
            WebMapsViewModel.SelectedWebMapChanged += WebMapsViewModel_SelectedServiceChanged;
        }

        public override void UpdatePage()
        {
            // Raises notifications for properties whose setters do not notify on their own.
            NotifyOfPropertyChange(() => IsLoading);
            NotifyOfPropertyChange(() => Wizard.State.LoadedWebMapProjectModel);
            base.UpdatePage();
        }
        #endregion

        #endregion
    }
}
