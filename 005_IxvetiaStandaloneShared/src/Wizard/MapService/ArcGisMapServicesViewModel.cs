/*
 * Wizard step view model that lets the user pick a service of a required ArcGIS type from the
 * server behind a chosen publisher account. Choosing an account in the accounts view model sets
 * SelectedPublisherUser. After a WebOffice online test, that choice starts an HTTP query through
 * the WCF connection manager, and the returned service tree is filtered by Type and auto-selected
 * when exactly one candidate remains. Selecting a service loads its map in the background, then
 * assigns ServiceName, whose setter raises SelectedServiceChanged with URL, credentials, map and
 * flags for the owning wizard. Reset must run before any loading, because it stores the profile,
 * notification service and project configuration that later steps dereference.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.Standalone.Shared.Wizard.MapService.Service;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Model;
using Button = System.Windows.Controls.Button;
using Clipboard = System.Windows.Clipboard;
using Label = System.Windows.Controls.Label;
using Task = System.Threading.Tasks.Task;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

#endregion

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
  /// <summary>
  /// Validity is derived mostly from the suffix of ServiceName checked against Type, plus loading,
  /// WebOffice and error-box state.
  /// </summary>
  public class ArcGisMapServicesViewModel : GlobalisedScreen
  {
    #region Delegates

    /// <summary>
    /// The url and name arguments are null while IsServiceValid is false. User and both password
    /// arguments are null for federated servers, and the password arguments are also null when the
    /// decrypted password is empty. isDynamicServiceByTileInfo comes from the loaded map's
    /// HasHttpTileInfo and is false with no map.
    /// </summary>
    public delegate void SelectedServiceChangedEvent(string url, string name, bool isFederatedServer, string user, string password, string passwordDecrypted, bool isSetLayerMapping, ServiceItem services, Map m, bool isDynamicServiceByTileInfo, bool isWebMercator);

    #endregion

    #region Events

    /// <summary>
    /// Raised on every assignment to ServiceName, including the self-assignments used to republish
    /// state after a flag changes, not only on real name changes.
    /// </summary>
    public event SelectedServiceChangedEvent SelectedServiceChanged;

    /// <summary>
    /// Raised by every IsUseExistingService assignment, even when the value is unchanged, before
    /// the property notification.
    /// </summary>
    public event Action<bool> IsUseExistingServiceChanged;

    #endregion

    private readonly WebOfficeErrorBoxViewModel webOfficeErrorBoxViewModel = new WebOfficeErrorBoxViewModel();

    private ArcGisMapServiceAccountsViewModel arcGisMapServiceAccountsViewModel = new ArcGisMapServiceAccountsViewModel();

    /// <summary>
    /// Starts true, so the first TestWebOffice treats the service as previously running and shows
    /// the offline warning if the test fails. LoadServiceByHttpConnection and PreviewBrowserUrl
    /// also read it.
    /// </summary>
    private bool isWebOfficeServiceRunning = true;
    private string previewServiceName = string.Empty;

    private bool isSetLayerMapping = true;
    private string serviceName = string.Empty;
    private IBribeRoService webOfficeService;

    private IWcfConnectionManager wcfConnectionManager;

    /// <summary>
    /// Holds the account whose service list is being queried. LoadServiceByHttpConnection skips a
    /// second query for the same account object while this is set.
    /// </summary>
    private PublisherUser loadingPublisherUser;

    private string serviceQueryErrorMessage;
    private IProjectConfiguration projectConfig;
    /// <summary>
    /// These public fields back properties that raise change notifications; writing the fields
    /// directly bypasses those notifications.
    /// </summary>
    public ServiceItem _Services;
    public ServiceItem _ServicesFiltered;
    public bool _IsServiceLoading;
    private bool isMainService;
    private bool isWebMercator;
    /// <summary>
    /// Map loaded by ServiceSelected for the chosen service. It is cleared when a new list arrives
    /// or WebOffice is offline, and it overrides the local Web Mercator flag while set.
    /// </summary>
    private Map map;
    private Guid? httpInstanceId;
    private ArcGisMapServiceType type;
    private PublisherUser selectedPublisherUser;
    private INotificationService notificationService;

    public ArcGisMapServicesViewModel()
    {
      // The accounts view model is created with this instance and only replaced through the
      // private setter, so these handlers stay attached to it.
      arcGisMapServiceAccountsViewModel.SelectedPublisherChanged += ArcGisMapServiceAccountsViewModel_SelectedPublisherChanged;
      arcGisMapServiceAccountsViewModel.NewPublisherUserCreatedOrSynchronised += ArcGisMapServiceAccountsViewModel_NewPublisherUserCreatedOrSynchronised;
    }

    /// <summary>
    /// The SelectedPublisherUser setter already clears the service name when the account object
    /// changes; the extra notifications refresh bindings before the list reload starts.
    /// </summary>
    private void ArcGisMapServiceAccountsViewModel_SelectedPublisherChanged(PublisherUser publisherUser)
    {
      SelectedPublisherUser = publisherUser;
      NotifyOfPropertyChange(() => SelectedPublisherUser);
      NotifyOfPropertyChange(() => IsSelectedPublisherUserSet);

      LoadServiceByHttpConnection();
    }

    /// <summary>
    /// Returns false without side effects when the selected account is invalid. Otherwise it
    /// refreshes the accounts and retests WebOffice as a side effect before reporting success.
    /// </summary>
    public bool IsServiceStillValid()
    {
      if (!ArcGisMapServiceAccountsViewModel.IsSelectedAccountValid())
      {
        return false;
      }

      UpdateAccounts();

      return true;
    }

    public void UpdateAccounts()
    {
      ArcGisMapServiceAccountsViewModel.UpdateAccounts();
      // Passing false means the service list is reloaded only if WebOffice was offline before this
      // test and is online now.
      TestWebOffice(false);
    }

    #region Public properties

    public string _ExistingServiceNameWhichCanBeChoosen;

    /// <summary>
    /// If set, this name will be proposed for service selection instead of url.
    /// The url will be the selected one if service is existing.
    /// </summary>
    public string ExistingServiceNameWhichCanBeChoosen
    {
      get
      {
        return _ExistingServiceNameWhichCanBeChoosen;
      }
      private set
      {
        _ExistingServiceNameWhichCanBeChoosen = value;
        NotifyOfPropertyChange(() => ExistingServiceNameWhichCanBeChoosen);
      }
    }

    /// <summary>
    /// A new command is built on each read. It can execute only for a non-null parameter, which
    /// RadioButtonCommand_Executed compares with the existing-service caption.
    /// </summary>
    public DelegatedCommand RadioButtonCommand => new(content => content != null, RadioButtonCommand_Executed);

    /// <summary>
    /// Set in Reset from the querySynSoeCapability argument and a feature flag, then passed through
    /// to QueryHttpServers.
    /// </summary>
    private bool IsSynOutputServerRetrievable
    {
      get;
      set;
    }

    public bool _IsUseExistingService;

    public bool IsUseExistingService
    {
      get => _IsUseExistingService;

      private set
      {
        _IsUseExistingService = value;

        IsUseExistingServiceChanged?.Invoke(IsUseExistingService);

        NotifyOfPropertyChange(() => IsUseExistingService);
      }
    }

    private ConfigurationProfile configurationProfile;

    public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel
    {
      get
      {
        return webOfficeErrorBoxViewModel;
      }
    }

    public ArcGisMapServiceAccountsViewModel ArcGisMapServiceAccountsViewModel
    {
      get
      {
        return arcGisMapServiceAccountsViewModel;
      }
      private set
      {
        arcGisMapServiceAccountsViewModel = value;
      }
    }

    public IBribeRoService WebOfficeService
    {
      get
      {
        return webOfficeService;
      }
      private set
      {
        webOfficeService = value;
      }
    }

    public IWcfConnectionManager WcfConnectionManager
    {
      get
      {
        return wcfConnectionManager;
      }
      private set
      {
        wcfConnectionManager = value;
      }
    }

    public PublisherUser LoadingPublisherUser
    {
      get
      {
        return loadingPublisherUser;
      }
      private set
      {
        loadingPublisherUser = value;
        NotifyOfPropertyChange(() => LoadingPublisherUser);
      }
    }

    public string ServiceQueryErrorMessage
    {
      get
      {
        // While WebOffice is offline, any stored query error is hidden, so a stale message cannot
        // make IsServiceValid fail in that state.
        if (IsWebOfficeServiceRunning)
        {
          return serviceQueryErrorMessage;
        }

        return null;
      }
      private set
      {
        serviceQueryErrorMessage = value;
        NotifyOfPropertyChange(() => ServiceQueryErrorMessage);
        // IsServiceValid reads this message, so its binding is refreshed too.
        NotifyOfPropertyChange(() => IsServiceValid);
      }
    }

    public ServiceItem Services
    {
      get
      {
        return _Services;
      }
      private set
      {
        _Services = value;
        NotifyOfPropertyChange(() => Services);
      }
    }

    public ServiceItem ServicesFiltered
    {
      get
      {
        return _ServicesFiltered;
      }
      private set
      {
        _ServicesFiltered = value;
        NotifyOfPropertyChange(() => ServicesFiltered);
      }
    }

    public bool IsServiceLoading
    {
      get
      {
        return _IsServiceLoading;
      }
      set
      {
        _IsServiceLoading = value;
        NotifyOfPropertyChange(() => IsServiceLoading);
        // A service counts as invalid while its map is loading, so validity is re-notified on
        // every change.
        NotifyOfPropertyChange(() => IsServiceValid);
      }
    }

    public bool IsMainService
    {
      get
      {
        return isMainService;
      }
      private set
      {
        isMainService = value;
      }
    }

    public bool IsWebMercator
    {
      get
      {
        // Once a map is loaded, its own flag wins and the setter's stored value is ignored by this
        // getter until the map is cleared.
        return map == null
                 ? isWebMercator
                 : map?.IsWebMercator ?? false;
      }
      set
      {
        isWebMercator = value;
        NotifyOfPropertyChange(() => IsWebMercator);
        // Self-assignment runs the ServiceName setter again, so SelectedServiceChanged is raised
        // with the new flag even though the name did not change. The same pattern is used by
        // PreviewServiceName and IsSetLayerMapping.
        ServiceName = ServiceName;
      }
    }

    public Guid? HttpInstanceId
    {
      get
      {
        return httpInstanceId;
      }

      private set
      {
        httpInstanceId = value;
      }
    }

    public ArcGisMapServiceType Type
    {
      get
      {
        return type;
      }
      private set
      {
        type = value;
      }
    }

    public bool IsSelectedPublisherUserSet
    {
      get
      {
        return SelectedPublisherUser != null;

      }
    }

    public bool IsWebOfficeServiceRunning
    {
      get
      {
        return isWebOfficeServiceRunning;
      }

      set
      {
        isWebOfficeServiceRunning = value;
      }
    }

    public string PreviewServiceName
    {
      get
      {
        return previewServiceName;
      }
      set
      {
        // Equal values return early, so an unchanged name does not raise SelectedServiceChanged
        // again.
        if (string.Equals(previewServiceName, value))
        {
          return;
        }

        previewServiceName = value;
        ServiceName = ServiceName;
      }
    }

    /// <summary>
    /// Computed in Reset from the main-service flag and Type; it only gates the checkbox, while
    /// IsSetLayerMapping decides the value sent out.
    /// </summary>
    public bool IsSetLayerMappingEnabled
    {
      get;
      set;
    }

    public bool IsSetLayerMapping
    {
      get
      {
        // Requires the stored flag and either a map or feature suffix on the name or a map or
        // feature Type. For example, Type ARCGIS_GP_SERVICE with a name ending in the map server
        // suffix gives true, but a GPServer name under the same Type gives false.
        return isSetLayerMapping && ((IsFeatureService || IsMapService)
                                     || Type == ArcGisMapServiceType.ARCGIS_FEATURE_SERVICE
                                     || Type == ArcGisMapServiceType.ARCGIS_MAP_SERVICE
                                     || Type == ArcGisMapServiceType.ARCGIS_MAP_OR_FEATURE_SERVICE);
      }
      set
      {
        if (isSetLayerMapping == value)
        {
          return;
        }

        isSetLayerMapping = value;
        ServiceName = ServiceName;
      }
    }

    public string ServiceName
    {
      get
      {
        return serviceName;
      }
      set
      {
        // isChanged only decides whether PreviewBrowserUrl is re-notified; the event and all other
        // notifications fire on every assignment.
        var isChanged = !string.Equals(serviceName, value);

        serviceName = value;

        // While WebOffice is offline, the loaded map and both service trees are dropped, so the
        // event below carries no stale map or list.
        if (!IsWebOfficeServiceRunning)
        {
          map = null;
          Services = null;
          ServicesFiltered = null;
        }

        if (SelectedServiceChanged != null)
        {
          // Each argument is evaluated here from current state, so IsServiceValid, TotalUrl and
          // the account must already reflect the new name. Without a preview name, the display
          // name is extracted from TotalUrl.
          SelectedServiceChanged(IsServiceValid ? TotalUrl : null,
                                 IsServiceValid ? string.IsNullOrEmpty(PreviewServiceName) ? ArcGisServerUrlHelper.ExtractArcGisServiceName(TotalUrl, true) : previewServiceName : null,
                                 SelectedPublisherUser?.IsFederatedServer ?? false,
                                 (SelectedPublisherUser?.IsFederatedServer ?? false) ? null : SelectedPublisherUser?.Username,
                                 (SelectedPublisherUser?.IsFederatedServer ?? false) ? null : string.IsNullOrEmpty(SelectedPublisherUser?.PasswordDecrypted) ? null : new CFacade().EP(SelectedPublisherUser?.PasswordDecrypted, Ixvetia.Shared.CLib.Environment.WO_ADMIN, projectConfig.UseOldCrypto),
                                 (SelectedPublisherUser?.IsFederatedServer ?? false) ? null : string.IsNullOrEmpty(SelectedPublisherUser?.PasswordDecrypted) ? null : SelectedPublisherUser?.PasswordDecrypted,
                                 IsSetLayerMapping,
                                 Services,
                                 map,
                                 map?.HasHttpTileInfo ?? false,
                                 IsWebMercator);
        }

        NotifyOfPropertyChange(() => ServiceName);
        NotifyOfPropertyChange(() => IsSetLayerMapping);
        NotifyOfPropertyChange(() => PreviewServiceName);
        NotifyOfPropertyChange(() => TotalUrl);
        NotifyOfPropertyChange(() => IsMapService);
        NotifyOfPropertyChange(() => IsFeatureService);
        NotifyOfPropertyChange(() => IsGeometryService);
        NotifyOfPropertyChange(() => IsVectorTileService);
        NotifyOfPropertyChange(() => IsImageService);

        if (isChanged)
        {
          NotifyOfPropertyChange(() => PreviewBrowserUrl);
        }

        NotifyOfPropertyChange(() => IsServiceValid);
        NotifyOfPropertyChange(() => ServiceNameMustEndWith);
      }
    }

    public bool IsMapService
    {
      get
      {
        // Case-insensitive suffix test of the separator plus the server-type constant; a null name
        // yields false. The five properties below use the same pattern with other constants.
        var value = serviceName?.ToLower().EndsWith(ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.MAPSERVER.ToLower());

        return value ?? false;
      }
    }

    public bool IsGpServer
    {
      get
      {
        var value = serviceName?.ToLower().EndsWith(ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.GPSERVER.ToLower());

        return value ?? false;
      }
    }

    public bool IsFeatureService
    {
      get
      {
        var value = serviceName?.ToLower().EndsWith(ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.FEATURESERVER.ToLower());

        return value ?? false;
      }
    }

    public bool IsImageService
    {
      get
      {
        var value = serviceName?.ToLower().EndsWith(ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.IMAGESERVER.ToLower());

        return value ?? false;
      }
    }

    public bool IsGeometryService
    {
      get
      {
        var value = serviceName?.ToLower().EndsWith(ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.GEOMETRYSERVER.ToLower());

        return value ?? false;
      }
    }

    public bool IsVectorTileService
    {
      get
      {
        var isVectorTileService = serviceName?.ToLower().EndsWith(ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.VECTORTILESERVER.ToLower());

        return isVectorTileService ?? false;
      }
    }

    public bool IsServiceValid
    {
      get
      {
        // A name of several path segments with an empty TotalUrl is rejected. TotalUrl is empty
        // whenever no account is selected, so such a name cannot pass without an account.
        if (string.IsNullOrEmpty(serviceName) || WebOfficeErrorBoxViewModel.IsHasError
                                              || (string.IsNullOrEmpty(TotalUrl) && serviceName.Split('/').Count() > 1))
        {
          return false;
        }

        if (IsWebOfficeServiceRunning)
        {
          // These checks apply only while WebOffice is online; offline, a name is judged by its
          // suffix alone.
          if (IsServiceLoading || !string.IsNullOrEmpty(ServiceQueryErrorMessage) || WebOfficeErrorBoxViewModel.IsHasError)
          {
            return false;
          }
        }

        // Geometry, print and GP types each need one specific suffix. Every other Type, including
        // synoutput and feature, accepts any of map, feature, image or vector tile suffixes.
        if (Type == ArcGisMapServiceType.ARCGIS_GEO_SERVICE)
        {
          return IsGeometryService;
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_PRINT_SERVICES)
        {
          return IsGpServer;
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_GP_SERVICE)
        {
          return IsGpServer;
        }
        return IsMapService || IsFeatureService || IsImageService || IsVectorTileService;
      }
    }

    /// <summary>
    /// Builds the localised hint shown beside the name field. Synoutput asks for the map server
    /// suffix, and types without a branch get the combined map, feature and image text.
    /// </summary>
    public string ServiceNameMustEndWith
    {
      get
      {
        if (Type == ArcGisMapServiceType.ARCGIS_GEO_SERVICE)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.GEOMETRYSERVER);
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_GP_SERVICE)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.GPSERVER);
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_PRINT_SERVICES)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.GPSERVER);
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_SYNOUTPUT_SERVICE)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.MAPSERVER);
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_FEATURE_SERVICE)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.FEATURESERVER);
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_IMAGE_SERVICE)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.IMAGESERVER);
        }
        else if (Type == ArcGisMapServiceType.ARCGIS_VECTORTILE_SERVICE)
        {
          return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.VECTORTILESERVER);
        }

        // Localised conjunction placed before the last suffix of the default list.
        var and = GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_AND);

        return string.Format(GlobalisationHelper.LocaliseString(ResourcesPathViewModel.CAPTION_MUSTEND_WITH), ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.MAPSERVER
                                                                                                              + Environment.NewLine
                                                                                                              + ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.FEATURESERVER
                                                                                                              + Environment.NewLine
                                                                                                              + and
                                                                                                              + ArcGisServerConstants.SEPERATOR + ArcGisServerConstants.IMAGESERVER);
      }
    }

    #endregion

    #region Public commands

    public void CopyUrl()
    {
      // Copies an empty string when no account or service name is set, since TotalUrl is then
      // empty.
      Clipboard.SetText(TotalUrl);
    }

    #endregion

    #region Public methods

    public string TotalUrl
    {
      get
      {
        if (SelectedPublisherUser != null && !string.IsNullOrEmpty(ServiceName))
        {
          // A trailing slash is added to the server URL when missing, then the separator constant
          // and the relative service name are appended.
          return SelectedPublisherUser.ServerUrl.AddSlashToUrlIfNotExist()
                 + ArcGisServerConstants.SEPERATOR
                 + ServiceName;
        }

        return string.Empty;
      }
    }

    public string PreviewBrowserUrl
    {
      get
      {
        // A preview link is produced only for online WebOffice and names that are not feature,
        // vector tile, geometry or image services; otherwise it is empty.
        if (!IsWebOfficeServiceRunning || IsFeatureService || IsVectorTileService || IsGeometryService || IsImageService || string.IsNullOrEmpty(TotalUrl) || string.IsNullOrEmpty(ServiceName))
        {
          return string.Empty;
        }

        // The link is built by WebOfficeService from the full URL, the server part extracted from
        // it and the account's credentials.
        return WebOfficeService.GetPreviewUrl(TotalUrl,
                                              ArcGisServerUrlHelper.ExtractArcGisServer(TotalUrl, false),
                                              SelectedPublisherUser?.Username,
                                              SelectedPublisherUser?.PasswordDecrypted);
      }

      // Assignments are discarded; the value always comes from the getter.
      set
      {
      }
    }

    public PublisherUser SelectedPublisherUser
    {
      get
      {
        return selectedPublisherUser;
      }
      private set
      {
        // Reference comparison: reassigning the same account object leaves the service name
        // untouched, while a different object clears it.
        var changed = !ReferenceEquals(selectedPublisherUser, value);

        selectedPublisherUser = value;
        NotifyOfPropertyChange(() => SelectedPublisherUser);

        if (changed)
        {
          SetServiceNameMustEndWith_DARK_WITH_SERVICE_TRY_DYNAMIC(false);
        }
      }
    }

    private void SetServiceNameMustEndWith_DARK_WITH_SERVICE_TRY_DYNAMIC(bool isSilent)
    {
      // Both typed branches also assign an empty string, so the default name is empty for every
      // Type.
      var defaultServiceName = string.Empty;

      if (Type == ArcGisMapServiceType.ARCGIS_GEO_SERVICE)
      {
        defaultServiceName = "";
      }
      else if (Type == ArcGisMapServiceType.ARCGIS_SYNOUTPUT_SERVICE)
      {
        defaultServiceName = "";
      }

      // The silent path writes only the field, raising neither SelectedServiceChanged nor
      // notifications; Reset uses it and then notifies in bulk.
      if (isSilent)
      {
        serviceName = defaultServiceName;
        return;
      }

      ServiceName = defaultServiceName;
    }

    public void Reset(ConfigurationProfile profile, IMessageDialogService messageDialogService,
                      INotificationService notificationService,
                      IProjectConfiguration projectConfig,
                      Func<bool> hasApplicationConfigurationChanges,
                      Action applicationConfigurationHasChanges,
                      ArcGisMapServiceType type,
                      IBribeRoService webOfficeService = null,
                      bool isMainService = false,
                      IWcfConnectionManager wcfConnectionManager = null,
                      Guid? httpInstanceId = null,
                      bool querySynSoeCapability = false,
                      string existingServiceNameWhichCanBeChoosen = null)
    {
      // These three are stored first because TestWebOffice, the ServiceName setter and
      // ServiceSelected dereference them later.
      this.configurationProfile = profile;

      this.notificationService = notificationService;
      this.projectConfig = projectConfig;

      ExistingServiceNameWhichCanBeChoosen = existingServiceNameWhichCanBeChoosen;
      // Existing-service mode is on exactly when a proposed name was supplied.
      IsUseExistingService = !string.IsNullOrEmpty(ExistingServiceNameWhichCanBeChoosen);

      IsSynOutputServerRetrievable = querySynSoeCapability && FeatureFlags.IsSynOutputServerRetrieved;

      WebOfficeService = webOfficeService;
      // The connection manager is kept only with an HTTP instance id. Without one it is null, and
      // both TestWebOffice and the HTTP load return early.
      WcfConnectionManager = httpInstanceId == null ? null : wcfConnectionManager;

      HttpInstanceId = httpInstanceId;
      Type = type;
      // Written to the field so the PreviewServiceName setter does not republish state mid-reset.
      previewServiceName = string.Empty;
      IsMainService = isMainService;
      // This setter self-assigns ServiceName, raising SelectedServiceChanged with the name and
      // account from before the reset, because both are cleared only below.
      IsWebMercator = true;

      // Field write skips the setter's name reset, so the silent call on the next line can clear
      // the name without raising the event.
      selectedPublisherUser = null;
      SetServiceNameMustEndWith_DARK_WITH_SERVICE_TRY_DYNAMIC(true);

      NotifyOfPropertyChange(() => IsMainService);
      NotifyOfPropertyChange(() => PreviewServiceName);
      NotifyOfPropertyChange(() => IsWebMercator);
      NotifyOfPropertyChange(() => ServiceNameMustEndWith);

      NotifyOfPropertyChange(() => SelectedPublisherUser);
      NotifyOfPropertyChange(() => ServiceName);
      NotifyOfPropertyChange(() => IsSelectedPublisherUserSet);

      // Resets the account list with the same services; picking an account from it drives the list
      // load through SelectedPublisherChanged.
      ArcGisMapServiceAccountsViewModel.Reset(messageDialogService, notificationService, projectConfig, hasApplicationConfigurationChanges, applicationConfigurationHasChanges);
      NotifyOfPropertyChange(() => ArcGisMapServiceAccountsViewModel);

      // Layer mapping can be toggled only for non-main services of feature, map, map-or-feature or
      // all types.
      IsSetLayerMappingEnabled = !isMainService
                                 && (
                                     Type == ArcGisMapServiceType.ARCGIS_FEATURE_SERVICE
                                     || Type == ArcGisMapServiceType.ARCGIS_MAP_SERVICE
                                     || Type == ArcGisMapServiceType.ARCGIS_MAP_OR_FEATURE_SERVICE
                                     || Type == ArcGisMapServiceType.ARCGIS_ALL_SERVICE
                                     );

      NotifyOfPropertyChange(() => IsSetLayerMappingEnabled);

      // Forced, so the list reloads after the online test even if WebOffice was already running,
      // provided an account is selected.
      TestWebOffice(true);

      if (IsUseExistingService)
      {
        // In existing-service mode no list is loaded, so the busy state is cleared here.
        DispatcherHelper.SetWindowBusyState(false);
      }
    }

    private void ArcGisMapServiceAccountsViewModel_NewPublisherUserCreatedOrSynchronised()
    {
      // Forced, so a new or synchronised account refreshes the list even when WebOffice was
      // already online.
      TestWebOffice(true);
    }

    public void TestWebOffice(bool forceServiceReload)
    {
      // Without a WebOffice service or a connection manager no test runs, and
      // IsWebOfficeServiceRunning keeps its last value.
      if (WebOfficeService == null || WcfConnectionManager == null)
      {
        return;
      }

      // Only these types are tested; ARCGIS_ALL_SERVICE, for example, never triggers a test or a
      // reload here.
      if ((Type == ArcGisMapServiceType.ARCGIS_MAP_AND_NONBLOCKOUT_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_IMAGE_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_MAP_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_MAP_OR_FEATURE_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_FEATURE_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_VECTORTILE_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_GEO_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_SYNOUTPUT_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_GP_SERVICE
           || Type == ArcGisMapServiceType.ARCGIS_PRINT_SERVICES)
         )
      {
        Task.Run(async () =>
                 {
                   // The previous state is captured before the flag is forced to true for the
                   // duration of the test.
                   var wasWebOfficeServiceRunning = IsWebOfficeServiceRunning;
                   IsWebOfficeServiceRunning = true;

                   DispatcherHelper.SetWindowBusyState(true);

                   var isOnline = false;

                   // With the REST service disabled in the profile, isOnline stays false and
                   // WebOffice is treated as offline.
                   if (configurationProfile.IsWebOfficeRestServiceEnabled)
                   {
                     isOnline = await WebOfficeService.TestIsOnlineAsync();
                   }

                   DispatcherHelper.SetWindowBusyState(false);

                   // The warning appears only when going offline or when forced, so repeated
                   // offline tests stay quiet.
                   if (!isOnline && (wasWebOfficeServiceRunning || forceServiceReload))
                   {
                     notificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString(ResourcesPathViewModel.ERROR_WEBOFFICE_SERVICE_PROBLEM));
                   }

                   // State updates and the reload are posted to the UI thread.
                   DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                                                                    {
                                                                      IsWebOfficeServiceRunning = isOnline;
                                                                      NotifyOfPropertyChange(() => IsWebOfficeServiceRunning);
                                                                      NotifyOfPropertyChange(() => PreviewBrowserUrl);

                                                                      // The list reloads when WebOffice has just come
                                                                      // online or the reload is forced, and only if an
                                                                      // account is selected.
                                                                      if (isOnline && (!wasWebOfficeServiceRunning || forceServiceReload) && SelectedPublisherUser != null)
                                                                      {
                                                                        LoadServiceByHttpConnection();
                                                                      }
                                                                    },
                                                                    false);
                 });
      }
    }

    public void LoadServiceByHttpConnection()
    {
      // No query runs while offline, without an HTTP instance, without an account, or while the
      // same account object is already loading.
      if (!IsWebOfficeServiceRunning || !HttpInstanceId.HasValue || SelectedPublisherUser == null || ReferenceEquals(LoadingPublisherUser, SelectedPublisherUser))
      {
        return;
      }

      // Clearing the name first raises SelectedServiceChanged with null URL and name, so the
      // wizard drops the old choice before the list is replaced.
      ServiceName = string.Empty;
      LoadingPublisherUser = SelectedPublisherUser;

      // The error box is cleared, because IsServiceValid fails while it reports an error.
      webOfficeErrorBoxViewModel.Reset();

      NotifyOfPropertyChange(() => IsServiceValid);
      Services = null;
      ServicesFiltered = null;

      DispatcherHelper.SetWindowBusyState(true);

      // The credentials captured here are echoed back in the callbacks and compared with the
      // current account.
      var server = new ArcGisServiceInfo(SelectedPublisherUser.ServerUrl,
                                         SelectedPublisherUser.Username,
                                         SelectedPublisherUser.PasswordDecrypted);

      try
      {
        wcfConnectionManager.WcfConnectionManagerCommands.QueryHttpServers(WebOfficeService.ConfigurationProfile,
                                                                           HttpInstanceId.Value,
                                                                           new List<ArcGisServiceInfo>
                                                                           {
                                                                             server
                                                                           },
                                                                           (arcGisServer, exception) =>
                                                                           {
                                                                             // Failure and result callbacks are ignored unless
                                                                             // URL, user and password still match the selected
                                                                             // account, so a reply for an earlier account cannot
                                                                             // overwrite the current one.
                                                                             if (SelectedPublisherUser != null
                                                                                 && string.Equals(SelectedPublisherUser.ServerUrl, arcGisServer.Url)
                                                                                 && string.Equals(SelectedPublisherUser.Username, arcGisServer.Username)
                                                                                 && string.Equals(SelectedPublisherUser.PasswordDecrypted, arcGisServer.Password))
                                                                             {
                                                                               OnPingServerFailed(arcGisServer, exception);
                                                                             }
                                                                           },
                                                                           (arcGisServer, services) =>
                                                                           {
                                                                             if (SelectedPublisherUser != null
                                                                                 && string.Equals(SelectedPublisherUser.ServerUrl, arcGisServer.Url)
                                                                                 && string.Equals(SelectedPublisherUser.Username, arcGisServer.Username)
                                                                                 && string.Equals(SelectedPublisherUser.PasswordDecrypted, arcGisServer.Password))
                                                                             {
                                                                               ServerLoaded(arcGisServer, services);
                                                                             }
                                                                           },
                                                                           () =>
                                                                           {
                                                                             // Completion always clears the busy state, but
                                                                             // clears the loading marker only if the account did
                                                                             // not change meanwhile.
                                                                             DispatcherHelper.SetWindowBusyState(false);

                                                                             if (ReferenceEquals(SelectedPublisherUser, LoadingPublisherUser))
                                                                             {
                                                                               LoadingPublisherUser = null;
                                                                             }
                                                                           },
                                                                           IsSynOutputServerRetrievable);
      }
      catch (Exception exception)
      {
        // A synchronous failure is handled like the failure callback: reported only for a matching
        // account, then busy state and loading marker cleared.
        if (string.Equals(SelectedPublisherUser.ServerUrl, server.Url)
            && string.Equals(SelectedPublisherUser.Username, server.Username)
            && string.Equals(SelectedPublisherUser.PasswordDecrypted, server.Password))
        {
          OnPingServerFailed(server, exception);
        }

        DispatcherHelper.SetWindowBusyState(false);

        if (ReferenceEquals(SelectedPublisherUser, LoadingPublisherUser))
        {
          LoadingPublisherUser = null;
        }
      }
    }

    public void ServerLoaded(ArcGisServiceInfo server, ArcGisRestServices services)
    {
      // On a server error only the error box is filled; the trees stay null, as they were cleared
      // before the query.
      if (!string.IsNullOrEmpty(services.ErrorMessage))
      {
        WebOfficeErrorBoxViewModel.Reset(configurationProfile, services.ErrorMessage, server.Url, services.Error, true);
      }
      else
      {
        IsServiceLoading = false;

        map = null;

        WebOfficeErrorBoxViewModel.Reset();

        // Two trees are built from the same result: one restricted to Type for the picker, one
        // with all services passed out through SelectedServiceChanged. Both call ServiceSelected
        // when an item is chosen.
        ServicesFiltered = new ServiceItem(services,
                                           Type,
                                           ServiceSelected);
        Services = new ServiceItem(services,
                                   ArcGisMapServiceType.ARCGIS_ALL_SERVICE,
                                   ServiceSelected);

        // Runs after both trees exist, since auto-selection walks ServicesFiltered and calls
        // ServiceSelected.
        SetAutomaticService();
      }

      NotifyOfPropertyChange(() => IsServiceValid);
    }

    public void ServiceSelected(ServiceItem serviceItem)
    {
      // Fields are written directly here so no SelectedServiceChanged fires until the map has
      // loaded.
      ServiceQueryErrorMessage = string.Empty;

      var service = serviceItem.Service;

      // The preview name is the last path segment of the service name.
      previewServiceName = service.Name.Split('/').LastOrDefault();

      // Loading makes IsServiceValid false and TotalUrl is computed from the new name while the
      // map loads.
      IsServiceLoading = true;

      serviceName = service.EndpointUrl.CutBefore(ArcGisServerConstants.SEPERATOR, false, true);

      NotifyOfPropertyChange(() => TotalUrl);

      Task.Run(()
               =>
               {
                 try
                 {
                   // Runs on a worker thread and needs HttpInstanceId, which holds a value
                   // whenever the list was loaded over HTTP.
                   var service2 = new ConnectionService().LoadMap(WebOfficeService.ConfigurationProfile,
                                                                  notificationService,
                                                                  WcfConnectionManager,
                                                                  HttpInstanceId.Value,
                                                                  TotalUrl,
                                                                  SelectedPublisherUser);

                   map = service2;
                 }
                 catch (Exception exception)
                 {
                   map = null;
                   ServiceQueryErrorMessage = exception.Message;
                 }

                 // The name is cleared and re-assigned through the property only on success, so
                 // the event fires once with the loaded map. On failure the name stays empty and
                 // the error message makes the service invalid.
                 serviceName = string.Empty;
                 IsServiceLoading = false;

                 if (map != null)
                 {
                   ServiceName = service.EndpointUrl.CutBefore(ArcGisServerConstants.SEPERATOR, false, true);
                 }
               });
    }

    private void OnPingServerFailed(ArcGisServiceInfo server, Exception exception)
    {
      // The server argument is not used; only the exception message reaches the error box.
      WebOfficeErrorBoxViewModel.Reset(configurationProfile, exception.Message, true);

      NotifyOfPropertyChange(() => IsServiceValid);
    }

    private void SetAutomaticService()
    {
      // Walks the filtered tree recursively and drops entries without a service.
      var filteredServices = ServicesFiltered.ChildServicesRecursive.Where(s => s?.Service != null).ToList();

      if (Type == ArcGisMapServiceType.ARCGIS_SYNOUTPUT_SERVICE)
      {
        // Synoutput keeps only services whose last name segment equals the synoutput name
        // constant, ignoring case.
        filteredServices = filteredServices.Where(s =>
                                                  {
                                                    var serviceNamePart = s.Name?.Split('/').LastOrDefault()?.ToLower();

                                                    return string.Equals(serviceNamePart, ArcGisServerConstants.NAME_SYNOUTPUTSERVICE.ToLower());
                                                  }
                                                 ).ToList();
      }

      if (Type == ArcGisMapServiceType.ARCGIS_PRINT_SERVICES)
      {
        // Print keeps services whose lower-cased last name segment contains either print-service
        // name constant.
        filteredServices = filteredServices.Where(s =>
                                                  {
                                                    var serviceNamePart = s.Name?.Split('/').LastOrDefault()?.ToLower();

                                                    return serviceNamePart?.Contains(ArcGisServerConstants.NAME_PRINTSERVICE_DE) == true
                                                           || serviceNamePart?.Contains(ArcGisServerConstants.NAME_PRINTSERVICE_EN) == true;
                                                  }
                                                 ).ToList();
      }

      // Auto-selection happens only for exactly one candidate; none or several leave the choice to
      // the user.
      if (filteredServices.Count == 1)
      {
        filteredServices.FirstOrDefault()
                        .SelectItem();
      }
    }

    private System.Threading.Tasks.Task<int> RadioButtonCommand_Executed(object param)
    {
      // The parameter is compared with the resource caption key; any other non-null value switches
      // existing-service mode off.
      IsUseExistingService = Equals(param, ResourcesPathViewModel.CAPTION_USE_EXISTING_SERVICE);

      if (IsUseExistingService)
      {
        DispatcherHelper.SetWindowBusyState(false);
      }

      return Task.FromResult(0);
    }
  }
  #endregion
}
