/*
 * Lets the user pick map service entries from either the project configuration or the application
 * configuration and rewrite their server, instance, subfolder, username and password in one pass.
 * Reset stores the two loaded trees and the XSD version, decides which source is checked and
 * enabled, and calls LoadServices, which builds one row per distinct URL and username pair.
 * Ticking rows calls SelectionChanged, which gathers the XML elements behind the ticked rows into
 * SelectedUrls and fills each edit field with the value they share, or with the "~~~~" marker when
 * they differ. OkClicked runs SaveServices, which rebuilds each selected element's server URL,
 * writes credentials when they are shown, and marks the owning tree as changed before the dialog
 * closes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using Ixvetia.XmlModel;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.CLib;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.XmlAdapter;
using Caliburn.Micro;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Standalone.Component.MapServiceConnectionReplacement.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using System;

namespace Ixvetia.Standalone.Component.MapServiceConnectionReplacement
{
#pragma warning disable 1591

    /// <summary>
    /// Dialog window for replacing map service connections
    /// </summary>
    public class MapServiceConnectionReplacementViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Starts as true, but assigning the field directly does not reload anything; only the
        /// property setter calls LoadServices.
        /// </summary>
        private bool _isProjectConfigurationChecked = true;
        private string _Server;
        private string _Instance;
        private string _XsdVersionNr;
        private XmlTreeViewModel _LoadingTreeview;
        private XmlTreeViewModel _LoadingTreeviewApplicationConfiguration;
        /// <summary>
        /// Marker for a field whose value differs across the selected elements; SaveServices leaves
        /// that part of each element as it is while the field still holds this marker.
        /// </summary>
        private readonly string DoNotSetString = "~~~~";

        [Unity.Dependency]
        public IWindowManager WindowManager { get; set; }

        [Unity.Dependency]
        public INotificationService NotificationService { get; set; }

        [Unity.Dependency]
        public Ixvetia.Shared.ConfigurationProfile ConfigurationProfile { get; set; }

        [Unity.Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Unity.Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        /// <summary>
        /// Set by CancelClicked and cleared again by Reset, so it only describes the most recent
        /// showing of the dialog.
        /// </summary>
        public bool IsClosedByCancel { get; set; }

        #region Properties

        /// <summary>
        /// Selects which configuration is the source; IsApplicationConfigurationChecked is its
        /// inverse, so both notifications are raised and the service list is reloaded.
        /// </summary>
        public bool IsProjectConfigurationChecked
        {
            get => _isProjectConfigurationChecked;
            set
            {
                // Returning early on an unchanged value avoids a reload, which would clear the
                // current selection and edit fields.
                if (_isProjectConfigurationChecked == value)
                    return;
                _isProjectConfigurationChecked = value;
                NotifyOfPropertyChange(() => IsApplicationConfigurationChecked);
                NotifyOfPropertyChange(() => IsProjectConfigurationChecked);
                LoadServices();
            }
        }

        /// <summary>
        /// Inverse of IsProjectConfigurationChecked; choosing the application configuration first
        /// tries to lock its file.
        /// </summary>
        public bool IsApplicationConfigurationChecked
        {
            get => !IsProjectConfigurationChecked;
            set
            {
                if (value)
                {
                    // If the lock fails, the dialog falls back to the project configuration, or
                    // closes as cancelled when no project configuration is available.
                    if (!FileLockHelper.TryLockFile(MessageDialogService, _LoadingTreeviewApplicationConfiguration?.ProjectConfig))
                    {
                        if (!IsProjectConfigurationEnabled)
                        {
                            CancelClicked();
                            return;
                        }

                        IsProjectConfigurationChecked = true;
                        return;
                    }
                    // value is true here, so this switches the source to the application
                    // configuration.
                    IsProjectConfigurationChecked = !value;
                }
                else
                {
                    // value is false here, so this switches the source back to the project
                    // configuration.
                    IsProjectConfigurationChecked = !value;
                }
            }
        }

        public string SelectedServices { get; set; }

        public bool IsApplicationConfigurationEnabled { get; set; }

        public bool IsProjectConfigurationEnabled { get; set; }

        public string Server
        {
            get => _Server;
            set
            {
                _Server = value;
                NotifyOfPropertyChange(() => Server);
                NotifyOfPropertyChange(() => IsShowUsernamePassword);
            }
        }

        public string Instance
        {
            get => _Instance;
            set
            {
                _Instance = value;
                NotifyOfPropertyChange(() => Instance);
                NotifyOfPropertyChange(() => IsShowUsernamePassword);
            }
        }

        public string Username { get; set; }

        /// <summary>
        /// Credential fields are shown when server or instance is empty, or when every selected
        /// element is a search publisher (an empty selection also passes this check). Otherwise
        /// they are hidden only when username and password are both empty and the server plus
        /// instance URL matches a federated publisher.
        /// </summary>
        public bool IsShowUsernamePassword
        {
            get
            {
                if (string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(Instance))
                    return true;
                // Disable username and password for agsid federations
                if (SelectedUrls.All(s => s.Name == Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER))
                    return true;
                // Server and Instance are joined with a slash to form the prefix passed to
                // IsFederatedUrl; a Server holding the "~~~~" marker yields a prefix that will not
                // match a real publisher URL.
                var serviceUrl = Server.AddCharsAtEndIfMissing("/") + Instance;
                return !string.IsNullOrEmpty(Username) || !string.IsNullOrEmpty(PasswordDecrypted) || !IsFederatedUrl(serviceUrl);
            }
        }

        public string SubDirectory { get; set; }

        public string PasswordDecrypted { get; set; }

        /// <summary>
        /// The project configuration uses the admin environment and the application configuration
        /// the user environment; both DP in SelectionChanged and EP in SaveServices use this, so
        /// the choice must match the source the passwords came from.
        /// </summary>
        public Ixvetia.Shared.CLib.Environment CryptoEnvironment =>
           IsProjectConfigurationChecked ? Ixvetia.Shared.CLib.Environment.WO_ADMIN : Ixvetia.Shared.CLib.Environment.WO_USER;

        /// <summary>
        /// XSD major versions below 105 select the older scheme when SaveServices encrypts;
        /// decryption always passes false. _XsdVersionNr is set only by Reset.
        /// </summary>
        public bool UseOldCrypto => _XsdVersionNr.GetXsdVersionNumberMajor() < 105;

        /// <summary>
        /// One row per distinct URL and username pair, with every matching XML element held in the
        /// row's Elements.
        /// </summary>
        public ObservableCollection<ServiceUserEntity> ServiceAndUserEntities { get; } = new ObservableCollection<ServiceUserEntity>();

        /// <summary>
        /// The distinct XML elements behind the ticked rows; SaveServices writes directly into
        /// these elements.
        /// </summary>
        public ObservableCollection<IXmlElement> SelectedUrls { get; } = new ObservableCollection<IXmlElement>();

        /// <summary>
        /// Always read from the application configuration, whichever source is checked, because
        /// IsFederatedUrl uses it as well.
        /// </summary>
        private List<PublisherUser> Publishers { get; set; }

        /// <summary>
        /// Select all items
        /// </summary>
        public bool IsCheckedAll
        {
            get
            {
                return ServiceAndUserEntities.All(i => i.IsSelected);
            }
            set
            {
                // The incoming value is ignored and the state is toggled: if every row is ticked,
                // all are unticked; otherwise all are ticked. With no rows, nothing changes.
                var checkedAll = IsCheckedAll;
                ServiceAndUserEntities.ToList().ForEach(i =>
                {
                    i.IsSelected = !checkedAll;
                    i.NotifyOfPropertyChange(() => i.IsSelected);
                });

                // Recomputes SelectedUrls and the edit fields from the new ticks.
                SelectionChanged();
            }
        }

        /// <summary>
        /// Initialise the dialog with the loaded configurations
        /// </summary>
        internal void Reset(XmlTreeViewModel loadingTreeview, XmlTreeViewModel loadingTreeviewApplicationConfiguration, string xsdVersionNr)
        {
            // The trees and version are stored before the checked flags are set, because the
            // IsProjectConfigurationChecked setter can call LoadServices, which reads them.
            IsClosedByCancel = false;
            _XsdVersionNr = xsdVersionNr;
            _LoadingTreeview = loadingTreeview;
            _LoadingTreeviewApplicationConfiguration = loadingTreeviewApplicationConfiguration;
            // The project source is offered only when the project tree holds a configuration;
            // otherwise the application configuration becomes the source.
            if (loadingTreeview?.ProjectConfig != null)
            {
                IsProjectConfigurationChecked = true;
                IsProjectConfigurationEnabled = true;
            }
            else
            {
                IsProjectConfigurationChecked = false;
                IsProjectConfigurationEnabled = false;
            }

            IsApplicationConfigurationEnabled = loadingTreeviewApplicationConfiguration?.ProjectConfig != null;

            NotifyOfPropertyChange(() => IsProjectConfigurationEnabled);
            NotifyOfPropertyChange(() => IsApplicationConfigurationEnabled);

            // Called explicitly because the setter above reloads only when the flag actually
            // changes.
            LoadServices();
        }

        /// <summary>
        /// Load services and insert entries
        /// </summary>
        private void LoadServices()
        {
            // Publishers are refreshed on every load so the federation check in
            // IsShowUsernamePassword reflects the current application configuration.
            Publishers = new BralemexSchemaApplicationConfigurationService().GetPublishers(_LoadingTreeviewApplicationConfiguration?.ProjectConfig, true);

            if (IsApplicationConfigurationChecked)
            {
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    try
                    {
                        WindowHelper.SetBusyState();
                        // Publishers are mapped to ArcGisServiceInformation so both sources reach
                        // LoadServicesByList in the same shape.
                        var serviceList = Publishers.Select(p => new ArcGisServiceInformation()
                        {
                            ServiceUrlRest = p.ServerUrl,
                            ServicePasswordDecrypted = p.PasswordDecrypted,
                            ServiceUsername = p.Username,
                            ServiceElement = p.Element
                        }).ToList();

                        // Entries are grouped by URL and username, so the same URL with different
                        // usernames appears as separate rows.
                        var services = serviceList.DistinctBy(u => (u.ServiceUrlRest, u.ServiceUsername)).OrderBy(u => u.ServiceUrlRest).ToList();
                        // The full list is passed alongside the distinct list so that each row can
                        // collect every element sharing its URL and username.
                        LoadServicesByList(serviceList, services);
                    }
                    catch (Exception ex)
                    {
                        // Load failures are reported as an error notification rather than thrown.
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, "LoadServices(): " + ex.Message);
                    }
                });
                // Returning here keeps the project branch from running once the application
                // configuration has been loaded.
                return;
            }
            // Project
            if (IsProjectConfigurationChecked)
            {
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    try
                    {
                        WindowHelper.SetBusyState();
                        // Project services come from the project's XSD and XML models; only
                        // ArcGisServiceInformation values are kept.
                        var serviceList = new BralemexSchemaGisServicesService().GetServices(ConfigurationProfile.ProjectLanguage, _LoadingTreeview?.ProjectConfig?.XsdModel, _LoadingTreeview.ProjectConfig?.XmlModel?.XMLDocument).Values.OfType<ArcGisServiceInformation>().ToList();
                        var services = serviceList.DistinctBy(u => (u.ServiceUrlRest, u.ServiceUsername)).OrderBy(u => u.ServiceUrlRest).ToList();
                        LoadServicesByList(serviceList, services);
                    }
                    catch (Exception ex)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, "LoadServices(): " + ex.Message);
                    }
                });
            }
        }

        /// <summary>
        /// Load services and insert entries
        /// </summary>
        private void LoadServicesByList(List<ArcGisServiceInformation> allServices, List<ArcGisServiceInformation> services)
        {
            // After the warning the lists are still cleared, so rows from the previous source do
            // not remain visible.
            if (allServices.Count == 0)
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString("MAPSERVICE_REPLACEMENT_NO_SERVICES"));
            // Clear
            ServiceAndUserEntities.Clear();
            SelectedUrls.Clear();
            SelectedServices = "";
            // Example: entries (A, u1, el1), (A, u1, el2) and (A, u2, el3) give row "A, u1"
            // holding el1 and el2, and row "A, u2" holding el3. A row with an empty username shows
            // just the URL.
            services.ForEach(p => ServiceAndUserEntities.Add(new ServiceUserEntity()
            {
                Elements = allServices.Where(u => u.ServiceUrlRest == p.ServiceUrlRest && u.ServiceUsername == p.ServiceUsername)
                    .Select(u => u.ServiceElement).Distinct().ToList(),
                IsSelected = false,
                ServerAndUser = string.IsNullOrEmpty(p.ServiceUsername) ? p.ServiceUrlRest : p.ServiceUrlRest + ", " + p.ServiceUsername
            }));

            NotifyOfPropertyChange(() => SelectedUrls);
            // Ends the busy state that LoadServices started.
            WindowHelper.SetBusyState(false);
        }

        /// <summary>
        /// If selection of checkbox change
        /// </summary>
        public void SelectionChanged()
        {
            // Make doubling selection 
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                // Rebuilt from scratch on every change, so unticking a row removes its elements.
                SelectedUrls.Clear();
                SelectedServices = "";
                // Elements are ordered by their server attribute, and Distinct drops an element
                // reached through more than one ticked row.
                ServiceAndUserEntities.Where(s => s.IsSelected).SelectMany(s => s.Elements).OrderBy(s => s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)).ToList().Distinct().ToList().ForEach(s =>
                {
                    SelectedUrls.Add(s);
                 });

                // With nothing selected, the edit fields keep their previous values; only
                // SelectedServices is reset.
                if (SelectedUrls.Count > 0)
                {
                    // use host name to check if all selected urls are the same
                    var url = SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)?.RemoveLastCharsFromIfExist("/");

                    // The server, instance and subfolder parts are each compared across all
                    // selected elements. If two URLs share a server part but differ in instance,
                    // Server gets that shared part and Instance gets the "~~~~" marker.
                    if (SelectedUrls.All(s => ArcGisServerUrlHelper.ExtractArcGisServerNameUrl(s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)?.RemoveLastCharsFromIfExist("/")) == ArcGisServerUrlHelper.ExtractArcGisServerNameUrl(url)))
                        Server = ArcGisServerUrlHelper.ExtractArcGisServerNameUrl(url);
                    else
                        Server = DoNotSetString;
                    if (SelectedUrls.All(s => ArcGisServerUrlHelper.ExtractArcGisInstance(s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)?.RemoveLastCharsFromIfExist("/")) == ArcGisServerUrlHelper.ExtractArcGisInstance(url)))
                        Instance = ArcGisServerUrlHelper.ExtractArcGisInstance(url);
                    else
                        Instance = DoNotSetString;
                    if (SelectedUrls.All(s => ArcGisServerUrlHelper.ExtractArcGisSubFolder(s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)?.RemoveLastCharsFromIfExist("/"), null, true, false) == ArcGisServerUrlHelper.ExtractArcGisSubFolder(url, null, true, false)))
                        SubDirectory = ArcGisServerUrlHelper.ExtractArcGisSubFolder(url, null, true, false);
                    else
                        SubDirectory = DoNotSetString;
                    // Usernames are compared as stored, so an empty username and a missing one
                    // count as equal only if GetAttribute returns the same value for both.
                    if (SelectedUrls.All(s => s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_USERNAME) == SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_USERNAME)))
                        Username = SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_USERNAME);
                    else
                        Username = DoNotSetString;
                    // Decrypt pwd
                    if (SelectedUrls.All(s => string.IsNullOrEmpty(s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD)) && string.IsNullOrEmpty(SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD))))
                        PasswordDecrypted = "";
                    else if (SelectedUrls.All(s => !string.IsNullOrEmpty(s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD)) && !string.IsNullOrEmpty(SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD)) &&
                                                                                                                     new CFacade().DP(s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD), CryptoEnvironment, false) == new CFacade().DP(SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD), CryptoEnvironment, false)))
                        PasswordDecrypted = new CFacade().DP(SelectedUrls.FirstOrDefault().GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD), CryptoEnvironment, false);
                    else
                        PasswordDecrypted = DoNotSetString;
                }

                // Service
                List<string> services = new List<string>();
                // Collects the distinct service names for display; elements from services "Roads",
                // "Roads" and "Rivers" give "Roads, Rivers", in the server-attribute order set
                // above.
                SelectedUrls.Select(u => ArcGisServerUrlHelper.ExtractArcGisServiceName(u.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)?.RemoveLastCharsFromIfExist("/"))).Distinct().ToList().ForEach(s =>
                {
                    services.Add(s);
                });
                SelectedServices = string.Join(", ", services.Distinct());
                
                // Username, SubDirectory, SelectedServices and PasswordDecrypted are plain
                // properties, so these explicit notifications are what refresh their bindings.
                NotifyOfPropertyChange(() => SelectedServices);
                NotifyOfPropertyChange(() => SelectedUrls);
                NotifyOfPropertyChange(() => Server);
                NotifyOfPropertyChange(() => Instance);
                NotifyOfPropertyChange(() => Username);
                NotifyOfPropertyChange(() => SubDirectory);
                NotifyOfPropertyChange(() => IsPasswordEmpty);
                NotifyOfPropertyChange(() => IsShowUsernamePassword);
            });
        }
        /// <summary>
        /// Will be called by change event of password
        /// </summary>
        /// <param name="e"></param>
        public void SetPassword(PasswordChangedEventArgs e)
        {
            // Kept as plain text here; it is encrypted only when SaveServices writes it into the
            // elements.
            PasswordDecrypted = e.NewUnencryptedPassword;
            NotifyOfPropertyChange(() => IsPasswordEmpty);
        }

        public bool IsPasswordEmpty => string.IsNullOrEmpty(PasswordDecrypted);

        /// <summary>
        /// Save all
        /// </summary>
        public void SaveServices()
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                // Each element starts from its own URL parts, and an edited field replaces a part
                // only when that field does not hold the marker.
                SelectedUrls.ToList().ForEach(s =>
                {
                    string newUrl = "";
                    // Old
                    var url = s.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER)?.RemoveLastCharsFromIfExist("/");
                    var serverNew = ArcGisServerUrlHelper.ExtractArcGisServerNameUrl(url);
                    var instanceNew = ArcGisServerUrlHelper.ExtractArcGisInstance(url);
                    var subDirNew = ArcGisServerUrlHelper.ExtractArcGisSubFolder(url, null, true, false);
                    var serviceNameNew = ArcGisServerUrlHelper.ExtractArcGisServiceName(url);
                    var serviceType = ArcGisServerUrlHelper.ExtractArcGisServiceType(url);
                    // Replacing null with an empty string makes the empty check below and the
                    // string concatenation behave the same way.
                    if (string.IsNullOrEmpty(serviceType))
                        serviceType = "";
                    // Overwrite only if modified
                    if (!string.Equals(Server, DoNotSetString))
                        serverNew = Server;
                    if (!string.Equals(Instance, DoNotSetString))
                        instanceNew = Instance;
                    if (!string.Equals(SubDirectory, DoNotSetString))
                        subDirNew = SubDirectory;
                    // Add slash
                    if (!string.IsNullOrEmpty(subDirNew))
                        subDirNew = subDirNew.AddCharsAtEndIfMissing("/");
                    // Create url
                    // Federated server have no name and no type
                    if (s.Name == Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER || string.IsNullOrEmpty(serviceType))
                        newUrl = serverNew + "/" + instanceNew;
                    else
                        newUrl = serverNew + "/" + instanceNew +
                                 "/" + Ixvetia.HttpClient.ArcGisServer.ArcGisServerConstants.REST_SERVICES + "/" + subDirNew +
                                 serviceNameNew +
                                 "/" + serviceType;
                    // The rebuilt URL is written before normalisation so that
                    // NormaliseUrlIfNecessary works on the new value.
                    s.SetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_SERVER, newUrl);
                    // Normalise url
                    new BralemexSchemaGisServicesService().NormaliseUrlIfNecessary(s);

                    // When the credential fields are hidden, as for federated URLs, the stored
                    // username and password are left untouched.
                    if (IsShowUsernamePassword)
                    {
                        if (!string.Equals(Username, DoNotSetString))
                            s.SetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_USERNAME, Username);

                        // Encrypted with the environment of the current source and the
                        // XSD-dependent scheme chosen by UseOldCrypto.
                        if (!string.Equals(PasswordDecrypted, DoNotSetString))
                            s.SetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_PWD, new CFacade().EP(PasswordDecrypted, CryptoEnvironment, UseOldCrypto));
                    }

                    // Apply changes
                    if (IsProjectConfigurationChecked)
                    {
                        DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.ModelChanged, _LoadingTreeview.ProjectConfig, null));
                        _LoadingTreeview.HasChanges = true;
                    }
                    // Guarded against a missing application tree, which Reset accepts.
                    if (IsApplicationConfigurationChecked && _LoadingTreeviewApplicationConfiguration != null)
                    {
                        DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.ModelChanged, _LoadingTreeviewApplicationConfiguration.ProjectConfig, null));
                        _LoadingTreeviewApplicationConfiguration.HasChanges = true;
                    }
                });
            });
        }

        private bool IsFederatedUrl(string serviceUrl)
        {
            // Case-insensitive prefix match: a publisher counts when its ServerUrl begins with
            // serviceUrl and it is flagged as a federated server.
            return Publishers.Any(p => p.ServerUrl?.ToLower()?.StartsWith(serviceUrl?.ToLower()) == true && p.IsFederatedServer);
        }
        #endregion

        #region Command

        public void OkClicked()
        {
            // Changes are saved into the elements before the close is requested.
            SaveServices();
            TryCloseAsync(true);
        }

        public void CancelClicked()
        {
            // The cancel flag is set after the close request; Reset clears it the next time the
            // dialog is initialised.
            TryCloseAsync(true);
            IsClosedByCancel = true;
        }
        #endregion
    }
#pragma warning restore 1591
}
