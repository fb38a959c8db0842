/*
 * Backs a dialog page that creates a new web map on the active portal from a map view of the
 * current project, with a title, description, tags, summary and an optional folder. Reset clears
 * the form, loads the project's map views and then asks DataService to fill Folders directly.
 * Every property setter calls RefreshProperties, which re-raises change notifications for all form
 * fields and for IsParametersValdid, so the OK state follows any edit. OkClicked sends the create
 * request on a background task and turns the returned item id into PublishedWebMapUrl, which makes
 * IsEnded true.
 */
using log4net;
using ILog = log4net.ILog;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.XPath;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.PortalWebMaps.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Window;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.PortalWebMaps
{
    public class SaveWebMapViewModel : BasePage, IHandle<Event<IBaseRibbonAction>>
    {
        private static ILog _Logger = new DefaultLoggerAdapter<OverwriteWebMapViewModel>();
        private bool _IsLoading;
        /// <summary>
        /// Form fields start as empty strings, so IsParametersValdid is false until Title, Tags and
        /// Summary are filled in.
        /// </summary>
        public string _Title = "";
        public string _Description = "";
        public string _Tags = "";
        public string _Summary = "";
        public MapView _SelectedMapView;
        public AgolFolder _SelectedFolder;
        public string _PublishedWebMapUrl;

        [Dependency]
        public PortalsManagerService PortalsManagerService { get; set; }
        [Dependency]
        public IWcfConnectionManager WcfConnectionManager { get; set; }
        [Dependency]
        public WcfServerHttpService WcfServerHttpService { get; set; }
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }
        [Dependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>
        /// The setter calls RefreshProperties, so the loading flag also refreshes
        /// IsParametersValdid and the error box.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
            set
            {
                _IsLoading = value;
                RefreshProperties();
            }
        }
        public String WebOfficeId { get; private set; }
        public IProjectConfiguration ProjectConfiguration { get; private set; }
        public ObservableCollection<AgolFolder> Folders { get; } = new ObservableCollection<AgolFolder>();
        public ObservableCollection<MapView> MapViews { get; } = new ObservableCollection<MapView>();

        public String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
                RefreshProperties();
            }
        }
        public String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                RefreshProperties();
            }
        }
        public String Tags
        {
            get
            {
                return _Tags;
            }
            set
            {
                _Tags = value;
                RefreshProperties();
            }
        }
        public String Summary
        {
            get
            {
                return _Summary;
            }
            set
            {
                _Summary = value;
                RefreshProperties();
            }
        }
        public MapView SelectedMapView
        {
            get
            {
                return _SelectedMapView;
            }
            set
            {
                _SelectedMapView = value;
                RefreshProperties();
            }
        }
        public AgolFolder SelectedFolder
        {
            get
            {
                return _SelectedFolder;
            }
            set
            {
                _SelectedFolder = value;
                RefreshProperties();
            }
        }
        public string PublishedWebMapUrl
        {
            get
            {
                return _PublishedWebMapUrl;
            }
            set
            {
                _PublishedWebMapUrl = value;
                RefreshProperties();
            }
        }
        /// <summary>
        /// Description and SelectedFolder are optional. Title, Tags and Summary must be non-empty,
        /// and a map view must be chosen. The value is also false while loading or while the error
        /// box holds an error.
        /// </summary>
        public bool IsParametersValdid
        {
            get
            {
                return !IsLoading
                    && !String.IsNullOrEmpty(Title)
                    && !String.IsNullOrEmpty(Tags)
                    && !String.IsNullOrEmpty(Summary)
                    && SelectedMapView != null
                    && !WebOfficeErrorBoxViewModel.IsHasError;
            }
        }
        public bool IsEnded => IsCancled || !String.IsNullOrEmpty(PublishedWebMapUrl);

        /// <summary>
        /// ProjectConfiguration must be assigned before ResetValues, which reads its XmlModel to
        /// fill MapViews.
        /// </summary>
        internal void Reset(ProjectService projectService, IProjectConfiguration projectConfiguration)
        {
            base.Reset(projectService.EventAggregator);
            IsLoading = false;
            WebOfficeId = projectConfiguration.WOProjectID;
            ProjectConfiguration = projectConfiguration;
            ResetValues();
            ReloadFolders();
        }
        public void CancelClicked()
        {
            IsCancled = true;
            DispatcherHelper.SetWindowBusyState(false);
            TryCloseAsync(true);
        }
        /// <summary>
        /// The IsLoading guard ignores a second click while a request is running. The previous
        /// error is cleared first so a retry does not start with a stale message.
        /// </summary>
        public void OkClicked()
        {
            if (IsLoading)
            {
                return;
            }

            WebOfficeErrorBoxViewModel.Reset();
            IsLoading = true;
            Task.Run(() =>
            {
                DispatcherHelper.SetWindowBusyState(true);
                try
                {
                    // A null folder id is passed when no folder is chosen. The map view is
                    // identified by its ExtCallId, not the MapView object.
                    WebMapEditResult item = WcfConnectionManager.WcfConnectionManagerCommands.CreateWebMap(
                        ConfigurationProfile,
                        WcfServerHttpService.InstanceID,
                        PortalsManagerService.ActivePortal?.PortalUrl,
                        PortalsManagerService.ActivePortal?.Username,
                        PortalsManagerService.ActivePortal?.PasswordDecrypted,
                        Title,
                        Description,
                        SelectedFolder?.Id,
                        Tags,
                        Summary,
                        WebOfficeId,
                        SelectedMapView?.ExtCallId);
                    if (item?.HasError == true)
                    {
                        _Logger.Error($"SaveWebMap(): {item.Error}");
                        WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, item.ErrorMessage, null, item.Error);
                    }
                    else
                    {
                        // The URL is built with the shared
                        // OverwriteWebMapViewModel.CreateWebMapUrl, so both pages link to the same
                        // item page format.
                        PublishedWebMapUrl = OverwriteWebMapViewModel.CreateWebMapUrl(PortalsManagerService?.ActivePortal?.PortalUrl, item?.Id);
                    }
                }
                catch (Exception ex)
                {
                    _Logger.Error("SaveWebMap(): " + ex.Message, ex);
                    WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, ex.Message);
                }
                // Reached after success or a caught exception, so the window is never left busy by
                // a failed create.
                DispatcherHelper.SetWindowBusyState(false);
                IsLoading = false;
            });
        }
        /// <summary>
        /// Unlike the overwrite page, this passes the bound Folders collection itself and has no
        /// completion callback. Errors go to the error box without a portal URL.
        /// </summary>
        public void ReloadFolders()
        {
            DataService dataService = new DataService();
            dataService.RetrieveFolders(
                       ConfigurationProfile,
                       PortalsManagerService,
                       WcfConnectionManager,
                       WcfServerHttpService.InstanceID,
                       IsLoading,
                       Folders,
                       (state) => IsLoading = state,
                       (error) => WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, error, false));
        }
        /// <summary>
        /// Every assignment goes through a setter that calls RefreshProperties, so one reset raises
        /// several rounds of full notifications. PublishedWebMapUrl is cleared first so IsEnded is
        /// false again.
        /// </summary>
        private void ResetValues()
        {
            PublishedWebMapUrl = null;
            WebOfficeErrorBoxViewModel.Reset();
            Summary = "";
            Title = "";
            Tags = "";
            SelectedFolder = null;
            SelectedMapView = null;
            Description = "";
            MapViews.Clear();
            new BralemexMapViewService()
                .GetXmlRepModels(
                    this.ProjectConfiguration.XmlModel?.XMLDocument,
                    ConfigurationProfile.ProjectLanguage,
                    true)
                .ForEach(r => MapViews.Add(r));
        }
        /// <summary>
        /// The error box is updated first so its IsHasError matches what IsParametersValdid reads
        /// next.
        /// </summary>
        private void RefreshProperties()
        {
            WebOfficeErrorBoxViewModel.UpdateProperties();
            NotifyOfPropertyChange(() => IsLoading);
            NotifyOfPropertyChange(() => IsParametersValdid);
            NotifyOfPropertyChange(() => PublishedWebMapUrl);
            NotifyOfPropertyChange(() => SelectedFolder);
            NotifyOfPropertyChange(() => SelectedMapView);
            NotifyOfPropertyChange(() => Summary);
            NotifyOfPropertyChange(() => Description);
            NotifyOfPropertyChange(() => Tags);
            NotifyOfPropertyChange(() => Title);
        }
        /// <summary>
        /// Opens the new item in the browser, then closes the page by way of CancelClicked.
        /// </summary>
        public void OpenPublishedItem()
        {
            UrlHelper.OpenURL(PublishedWebMapUrl);
            CancelClicked();
        }
        public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel { get; } = new WebOfficeErrorBoxViewModel();

        public System.Threading.Tasks.Task HandleAsync(Event<IBaseRibbonAction> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        /// <summary>
        /// Ignores events that are not clicks and the save action's own click. Any other ribbon
        /// action closes the page.
        /// </summary>
        public void Handle(Event<IBaseRibbonAction> message)
        {
            if (message.EventType != EventType.BaseRibbonActionClicked) return;
            if (message.Data is RibbonActionSaveWebMap) return;
            else CancelClicked();
        }
    }
}
