/*
 * Backs a dialog page that overwrites an existing web map on the active portal with a chosen map
 * view of the current project. Reset stores the project configuration and then calls
 * ReloadFoldersAndConnections. That method fetches the user's folders through DataService and,
 * once they arrive without error, hands them to ReloadConnections, which fills the folder, map
 * view and web map lists. The user picks a map with SelectPortalItem, and OkClicked then sends the
 * edited copy to the server on a background task. A returned item id becomes PublishedWebMapUrl,
 * which, like cancelling, makes IsEnded true.
 */
using log4net;
using ILog = log4net.ILog;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.PortalWebMaps.Model;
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
    public class OverwriteWebMapViewModel : BasePage, IHandle<Event<IBaseRibbonAction>>
    {
        /// <summary>
        /// Shared by every instance, so log lines from all open pages carry this class's name.
        /// </summary>
        private static ILog _Logger = new DefaultLoggerAdapter<OverwriteWebMapViewModel>();
        private WebMapViewModel _SelectedWebMap;
        private bool _IsLoading;
        /// <summary>
        /// Backing field for PublishedWebMapUrl; assign through the property so bindings are
        /// notified.
        /// </summary>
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

        public WebMapViewModel SelectedWebMap
        {
            get
            {
                return _SelectedWebMap;
            }
            set
            {
                _SelectedWebMap = value;
                NotifyOfPropertyChange(() => SelectedWebMap);
            }
        }
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
            set
            {
                _IsLoading = value;
                NotifyOfPropertyChange(() => IsLoading);
            }
        }
        public String WebOfficeId { get; private set; }
        public IProjectConfiguration ProjectConfiguration { get; private set; }
        public String PublishedWebMapUrl
        {
            get
            {
                return _PublishedWebMapUrl;
            }
            set
            {
                _PublishedWebMapUrl = value;
                NotifyOfPropertyChange(() => PublishedWebMapUrl);
            }
        }
        /// <summary>
        /// True once the page was cancelled or a publish returned a URL; this property raises no
        /// change notification of its own.
        /// </summary>
        public bool IsEnded => IsCancled || !String.IsNullOrEmpty(PublishedWebMapUrl);
        public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel { get; } = new WebOfficeErrorBoxViewModel();
        public ObservableCollection<WebMapViewModel> WebMaps { get; } = new ObservableCollection<WebMapViewModel>();
        public ObservableCollection<MapView> MapViews { get; } = new ObservableCollection<MapView>();
        public ObservableCollection<AgolFolder> Folders { get; } = new ObservableCollection<AgolFolder>();

        /// <summary>
        /// ProjectConfiguration is assigned first because the reload at the end reads its XmlModel.
        /// The selection and the published URL are cleared so that a page reused for another
        /// project starts with no pick and IsEnded false.
        /// </summary>
        internal void Reset(ProjectService projectService, IProjectConfiguration projectConfiguration)
        {
            this.ProjectConfiguration = projectConfiguration;
            base.Reset(projectService.EventAggregator);
            IsLoading = false;
            WebOfficeId = projectConfiguration.WOProjectID;
            SelectedWebMap = null;
            PublishedWebMapUrl = null;
            ReloadFoldersAndConnections();
        }
        public void CancelClicked()
        {
            IsCancled = true;
            DispatcherHelper.SetWindowBusyState(false);
            TryCloseAsync(true);
        }
        /// <summary>
        /// RetrieveFolders receives the current IsLoading value, a fresh collection and three
        /// callbacks: one for the loading flag, one that shows an error in the error box, and one
        /// for the folders. The shared Folders list is only replaced later, inside
        /// ReloadConnections.
        /// </summary>
        public void ReloadFoldersAndConnections()
        {
            SelectedWebMap = null;
            ObservableCollection<AgolFolder> folders = new ObservableCollection<AgolFolder>();
            DataService dataService = new DataService();
            dataService.RetrieveFolders(
                        ConfigurationProfile,
                        PortalsManagerService,
                        WcfConnectionManager,
                        WcfServerHttpService.InstanceID,
                        IsLoading,
                        folders,
                        (state) => IsLoading = state, 
                        (error) => WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, error, false), 
                        (retrievedFolders) => {
                            // If the folder request left an error in the box, the web map lists
                            // are not rebuilt, so the error stays visible.
                            if (WebOfficeErrorBoxViewModel.IsHasError) return;
                            ReloadConnections(retrievedFolders?.ToList());
                        });
        }
        /// <summary>
        /// Rebuilds every list from scratch: the given folders, the map views of the project's XML
        /// model in the profile's language, and the web maps of the active portal user. The window
        /// busy state and IsLoading are cleared after the try/catch, so a failed request still
        /// releases the UI.
        /// </summary>
        public void ReloadConnections(List<AgolFolder> folders)
        {
            DispatcherHelper.SetWindowBusyState(true);
            IsLoading = true;
            WebMaps.Clear();
            WebOfficeErrorBoxViewModel.Reset();
            Folders.Clear();
            folders.ForEach(f => Folders.Add(f));
            MapViews.Clear();
            // A null XmlModel passes a null document to GetXmlRepModels.
            new BralemexMapViewService().GetXmlRepModels(this.ProjectConfiguration.XmlModel?.XMLDocument, ConfigurationProfile.ProjectLanguage, true).ForEach(m => MapViews.Add(m));
            try
            {
                WebMapCollection portalItems = WcfConnectionManager.WcfConnectionManagerCommands.GetWebMapsOfUser(
                    ConfigurationProfile,
                    WcfServerHttpService.InstanceID,
                    PortalsManagerService.ActivePortal.PortalUrl,
                    PortalsManagerService.ActivePortal.Username,
                    PortalsManagerService.ActivePortal.PasswordDecrypted);
                // A failed request fills the error box with the message, the portal URL and the
                // error, and leaves WebMaps empty.
                if (portalItems.HasError)
                {
                    WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, 
                        portalItems.ErrorMessage, 
                        PortalsManagerService.ActivePortal.PortalUrl, 
                        portalItems.Error);
                }
                else
                {
                    lock (WebMaps)
                    {
                        WebMaps.Clear();
                        // Maps are sorted by folder and title joined into one string. For example,
                        // folder "Parks" with title "Alpha" sorts as "ParksAlpha", before a map
                        // with a null folder titled "Roads", which sorts as "Roads". Each view
                        // model gets its own snapshot list of the folders.
                        portalItems.WebMaps
                            .Where(m => !m.HasError)
                            .OrderBy(m => m.Folder + m.Title)
                            .ToList()
                            .ForEach(m => WebMaps.Add(new WebMapViewModel(Folders.ToList(), m)));
                        // Maps that report an error are left out of the list and are only logged.
                        portalItems.WebMaps
                            .Where(m => m.HasError)
                            .ToList()
                            .ForEach(e => _Logger.Error(String.Format("ReloadConnections(): Found webmap with error: {0} {1}", e.Error, e.ErrorMessage)));
                        NotifyOfPropertyChange(() => this.WebMaps);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Error("ReloadConnections(): " + ex.Message, ex);
                WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, ex.Message);
            }
            DispatcherHelper.SetWindowBusyState(false);
            IsLoading = false;
        }
        /// <summary>
        /// Only the clicked entry stays marked. SelectedWebMap is a new WebMapViewModel built from
        /// the same WebMap, not the list entry itself, and OkClicked reads the edited values from
        /// it.
        /// </summary>
        public void SelectPortalItem(WebMapViewModel webMap)
        {
            WebMaps.ToList().ForEach(m => m.IsSelected = false);
            webMap.IsSelected = true;
            SelectedWebMap = new WebMapViewModel(Folders.ToList(), webMap.WebMap);
            NotifyOfPropertyChange(() => SelectedWebMap);
        }
        public void OpenPortalItemUrl(WebMapViewModel map)
        {
            var url = PortalsManagerService?.ActivePortal?.PortalUrl;
            if (!String.IsNullOrEmpty(url))
            {
                url = UrlHelper.AddSlashToUrlIfNotExist(url);
                UrlHelper.OpenURL(CreateWebMapUrl(url, map?.Id));
            }
        }
        /// <summary>
        /// The item page is appended after the URL passes through AddSlashToUrlIfNotExist. For
        /// example, portal "P/" and id "abc" give "P/home/item.html?id=abc". SaveWebMapViewModel
        /// uses this method too.
        /// </summary>
        public static string CreateWebMapUrl(string portalUrl, string itemId)
        {
            portalUrl = UrlHelper.AddSlashToUrlIfNotExist(portalUrl);
            return portalUrl + "home/item.html?id=" + itemId;
        }

        /// <summary>
        /// Does nothing when no map is selected. The update runs on a thread-pool task, and
        /// IsLoading and the busy state are cleared after the try/catch whether it succeeds or
        /// fails.
        /// </summary>
        public void OkClicked()
        {
            if (SelectedWebMap == null) return;
            IsLoading = true;
            Task.Run(() =>
            {
                DispatcherHelper.SetWindowBusyState(true);
                try
                {
                    // The selected map's id picks the item to overwrite. Its edited title,
                    // description, tags and summary, the project's WebOfficeId and the chosen map
                    // view are sent with it.
                    WebMapEditResult item = WcfConnectionManager.WcfConnectionManagerCommands.UpdateWebMap(
                        ConfigurationProfile,
                        WcfServerHttpService.InstanceID,
                        SelectedWebMap.Id,
                        PortalsManagerService.ActivePortal.PortalUrl,
                        PortalsManagerService.ActivePortal.Username,
                        PortalsManagerService.ActivePortal.PasswordDecrypted,
                        SelectedWebMap.Title,
                        SelectedWebMap.Description,
                        SelectedWebMap.Tags,
                        SelectedWebMap.Summary,
                        WebOfficeId,
                        SelectedWebMap.SelectedMapView);
                    if (item?.HasError == true)
                    {
                        _Logger.Error($"SelectPortalItem(): {item.Error}");
                        WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, item.ErrorMessage, null, item.Error);
                    }
                    else
                    {
                        // Also reached when item is null, and the URL then ends with an empty id.
                        PublishedWebMapUrl = CreateWebMapUrl(PortalsManagerService?.ActivePortal?.PortalUrl, item?.Id);
                    }
                }
                catch (Exception ex)
                {
                    _Logger.Error("SelectPortalItem(): " + ex.Message, ex);
                    WebOfficeErrorBoxViewModel.Reset(ConfigurationProfile, ex.Message);
                }
                IsLoading = false;
                DispatcherHelper.SetWindowBusyState(false);
            });
        }
        /// <summary>
        /// Opens the published item, then closes the page through CancelClicked, which also sets
        /// IsCancled.
        /// </summary>
        public void OpenPublishedItem()
        {
            UrlHelper.OpenURL(PublishedWebMapUrl);
            CancelClicked();
        }

        public System.Threading.Tasks.Task HandleAsync(Event<IBaseRibbonAction> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        /// <summary>
        /// Only ribbon click events are handled. Clicking the overwrite action again keeps the page
        /// open, and clicking any other ribbon action cancels and closes it.
        /// </summary>
        public void Handle(Event<IBaseRibbonAction> message)
        {
            if (message.EventType != EventType.BaseRibbonActionClicked) return;
            if (message.Data is RibbonActionOverwriteWebMap) return;
            else CancelClicked();
        }
    }
}
