/*
 * Drives a dialog that moves user-management data from a staging profile to a production profile.
 * Each profile setter keeps the two choices distinct, persists the new value and calls
 * SynchroniseConfigurationProfiles. That method reloads the map-service and data-source parameter
 * lists from the staging profile and overlays the persisted values. Validate checks those lists
 * through UserManagementProjectAdapter. Ok closes the dialog and hands the
 * SetMapServicesDataSources call to the project's LogFeedbackControlViewModel as a callback. Reset
 * must run first, because it stores the ProjectViewModel and subscribes to ribbon events.
 */
using System;
using ILog = log4net.ILog;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using log4net;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb;
using Ixvetia.UmDb.Model;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
  public class UserManagementStagingGoLiveViewModel : GlobalisedScreen,
    IHandle<Event<IBaseRibbonAction>>
  {
    private readonly ILog _Logger = new DefaultLoggerAdapter<UserManagementStagingGoLiveViewModel>();
    private ConfigurationProfile _SelectedConfigurationProfileStaging;
    private ConfigurationProfile _SelectedConfigurationProfileProduction;
    /// <summary>
    /// Holds the URLs from the latest SynchroniseMapServices call and is passed on to both
    /// validation and the go-live call.
    /// </summary>
    private List<string> ServiceUrls { get; set; } = new List<string>();

    /// <summary>
    /// Passed to SetMapServicesDataSources; ExecuteAction sets it back to true after every run, so
    /// turning it off applies to one go-live only.
    /// </summary>
    public bool MakeDump { get; set; } = true;

    #region Dependency Injection
    [Dependency]
    public UserManagementService UserManagementService { get; set; }

    [Dependency]
    public INotificationService NotificationService { get; set; }

    [Dependency]
    public IEventAggregator EventAggregator { get; set; }

    #endregion

    #region Properties
    /// <summary>
    /// Resolves each configured profile name to its profile object on every read.
    /// </summary>
    public List<ConfigurationProfile> AvailableProfiles => Configuration.ConfigurationProfiles.Select(c => Configuration.GetProfileByName(c)).ToList();

    public ConfigurationProfile SelectedConfigurationProfileStaging
    {
      get => _SelectedConfigurationProfileStaging;
      set
      {
        _SelectedConfigurationProfileStaging = value;

        // Example: setting staging to "A" while production is already "A" clears production,
        // because the names match and the value is non-null. Setting null never clears the other
        // side, even though two nulls also compare equal.
        if (string.Equals(_SelectedConfigurationProfileStaging?.Name, _SelectedConfigurationProfileProduction?.Name) && value != null)
        {
          SelectedConfigurationProfileProduction = null;
        }

        // A null is persisted as well, so clearing a selection is stored. Production is notified
        // too, because the check above may have cleared it.
        new UserManagementStagingGoLivePersistService().PersistSelectedConfigurationProfileStaging(_SelectedConfigurationProfileStaging);
        NotifyOfPropertyChange(() => SelectedConfigurationProfileStaging);
        NotifyOfPropertyChange(() => IsSynchronisable);
        NotifyOfPropertyChange(() => SelectedConfigurationProfileProduction);

        // Runs on every change; when either side is null, it only empties the parameter lists.
        SynchroniseConfigurationProfiles();
      }
    }

    /// <summary>
    /// Compares the ToString results as well, which is a check separate from the name match in the
    /// setters.
    /// </summary>
    public bool IsSynchronisable => SelectedConfigurationProfileStaging != null && SelectedConfigurationProfileProduction != null && !SelectedConfigurationProfileStaging.ToString().Equals(SelectedConfigurationProfileProduction.ToString());

    public ConfigurationProfile SelectedConfigurationProfileProduction
    {
      get => _SelectedConfigurationProfileProduction;
      set
      {
        _SelectedConfigurationProfileProduction = value;

        // Clearing staging re-enters its setter, which persists and synchronises once more; this
        // cannot loop back, because a null staging name no longer matches.
        if (string.Equals(SelectedConfigurationProfileStaging?.Name, SelectedConfigurationProfileProduction?.Name) && value != null)
        {
          SelectedConfigurationProfileStaging = null;
        }

        new UserManagementStagingGoLivePersistService().PersistSelectedConfigurationProfileProduction(_SelectedConfigurationProfileProduction);
        NotifyOfPropertyChange(() => SelectedConfigurationProfileStaging);
        NotifyOfPropertyChange(() => IsSynchronisable);
        NotifyOfPropertyChange(() => SelectedConfigurationProfileProduction);

        SynchroniseConfigurationProfiles();
      }
    }

    public ProjectViewModel ProjectViewModel { get; private set; }
    #endregion

    #region Workflow

    /// <summary>
    /// Runs on the UI thread. Setting production and then staging to null persists both nulls and
    /// empties the lists through the setters, and the explicit clears below keep them empty.
    /// </summary>
    public void Reset(ProjectViewModel viewModel, bool isSetSavedProfiles = false)
    {
      DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
      {
        ProjectViewModel = viewModel;

        // From here on, Handle receives ribbon events and can cancel this dialog.
        EventAggregator.SubscribeOnPublishedThread(this);
        SelectedConfigurationProfileProduction = null; //updates the list in combo box
        SelectedConfigurationProfileStaging = null; //updates the list in combo box

        MapserviceParameters.Clear();
        DatasourceParameters.Clear();
        NotifyOfPropertyChange(() => MapserviceParameters);
        NotifyOfPropertyChange(() => DatasourceParameters);
      });
    }

    public void Validate()
    {
      // The busy state is cleared after the try/catch, and every exception is caught, so the
      // window is always released.
      DispatcherHelper.SetWindowBusyState(true, false);

      try
      {
        var userAdapter = new UserManagementProjectAdapter();

        bool isUsersAllowed = userAdapter.ValidateMapServicesDataSources(UserManagementService, SelectedConfigurationProfileStaging, MapserviceParameters, DatasourceParameters, ServiceUrls);

        // Only a true result shows the info message; a false result shows nothing here.
        if (isUsersAllowed)
        {
          NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "USERMANAGMENT_SYNCHRONISE_USER_UNIQUENESS_VIOLATION_OK");
        }
      }
      catch (Exception ex)
      {
        NotificationService.ShowNotificationByException(NotificationType.Error, ex);
        NotifyOfPropertyChange(ex.Message);
      }

      DispatcherHelper.SetWindowBusyState(false, false);
    }

    public void Ok()
    {
      // The dialog is closed first, and then the project view switches to the log feedback view
      // while the go-live runs.
      TryCloseAsync();

      try
      {
        var viewModelToUse = ProjectViewModel.ProjectService.LogFeedbackControlViewModel;

        // The returned task of ExecuteAction is not awaited, so the log view is activated while
        // ResetAsync is still running.
        ProjectViewModel.ActivateItemAsync(null);
        _ = ExecuteAction(ProjectViewModel, viewModelToUse);
        ProjectViewModel.ActivateItemAsync(viewModelToUse);
      }
      catch (Exception ex)
      {
        NotificationService.ShowNotificationByException(NotificationType.Error, ex);
      }
    }

    private async Task ExecuteAction(ProjectViewModel viewModel, LogFeedbackControlViewModel viewModelToUse)
    {
      // Passes the go-live work as a callback to ResetAsync, together with a localised title and a
      // predicate that matches RibbonActionRecoverUmdb. The callback returns the bool result of
      // SetMapServicesDataSources.
      await viewModelToUse.ResetAsync(new Standalone.Assistant.Service.AssistantFunctionService(viewModel), viewModel.LoadingTreeview?.ProjectConfig, () =>
      {
        DispatcherHelper.SetWindowBusyState(true, false);

        try
        {
          var userAdapter = new UserManagementProjectAdapter();
          // Reads the selections and parameter lists as they are when the callback runs, before
          // Reset below clears them; the log view's StatusChanged is passed in as an argument.
          bool result = userAdapter.SetMapServicesDataSources(UserManagementService, SelectedConfigurationProfileStaging, SelectedConfigurationProfileProduction, MapserviceParameters, DatasourceParameters, ServiceUrls, viewModelToUse.StatusChanged, MakeDump);
          return result;
        }
        finally
        {
          // Inside finally, so both profiles are nulled and the lists cleared whether the call
          // succeeded or threw.
          Reset(ProjectViewModel);

          DispatcherHelper.SetWindowBusyState(false, false);
        }
      }, GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_GO_LIVE"), (IBaseRibbonAction baseRibbonAction) => baseRibbonAction is RibbonActionRecoverUmdb);

      if (!MakeDump)
      {
        MakeDump = true;
      }
    }

    public void Cancel()
    {
      // Reset runs before closing, so both selections are persisted as null and the lists are
      // emptied.
      Reset(ProjectViewModel);
      TryCloseAsync(true);
    }

    public void Persist()
    {
      new UserManagementStagingGoLivePersistService().Persist(SelectedConfigurationProfileStaging, SelectedConfigurationProfileProduction, MapserviceParameters, DatasourceParameters, true);
      new UserManagementStagingGoLivePersistService().Persist(SelectedConfigurationProfileStaging, SelectedConfigurationProfileProduction, MapserviceParameters, DatasourceParameters, true);
    }

    #endregion

    #region Logic
    public ObservableCollection<MapServiceParameter> MapserviceParameters { get; } = new ObservableCollection<MapServiceParameter>();

    public ObservableCollection<DatasourceParameter> DatasourceParameters { get; } = new ObservableCollection<DatasourceParameter>();
    /// <summary>
    /// The order matters: map services and data sources are reloaded from the staging profile
    /// first, and then LoadPersist is applied to those fresh lists. Any exception is logged with
    /// both profile names and not rethrown. The finally clears the busy state in every case,
    /// including the early return.
    /// </summary>
    public void SynchroniseConfigurationProfiles()
    {
      try
      {
        if (SelectedConfigurationProfileProduction == null || SelectedConfigurationProfileStaging == null)
        {
          MapserviceParameters.Clear();
          DatasourceParameters.Clear();
          return;
        }

        DispatcherHelper.SetWindowBusyState(true, false);

        SynchroniseMapServices();
        SynchronisedDatasources();
        new UserManagementStagingGoLivePersistService().LoadPersist(SelectedConfigurationProfileStaging, SelectedConfigurationProfileProduction, MapserviceParameters, DatasourceParameters);
      }
      catch (Exception ex)
      {
        _Logger.Error($"SynchroniseConfigurationProfiles(): {GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_GO_LIVE_ERROR")} {SelectedConfigurationProfileProduction?.Name} - {SelectedConfigurationProfileStaging?.Name}: {ex?.Message}");
      }
      finally
      {
        DispatcherHelper.SetWindowBusyState(false, false);
      }
    }

    public void SynchronisedDatasources()
    {
      try
      {
        List<DatasourceParameter> datasourceParameters = new UserManagementProjectAdapter().GetDataSources(UserManagementService, SelectedConfigurationProfileStaging);
        DatasourceParameters.Clear();
        // Sorted by staging server before filling the bound collection.
        datasourceParameters.OrderBy(ds => ds.ServerStaging).ToList().ForEach(ds => DatasourceParameters.Add(ds));
        NotifyOfPropertyChange(() => DatasourceParameters);
      }
      catch (Exception ex)
      {
        // Empties the list before rethrowing, so the view shows no stale entries;
        // SynchroniseConfigurationProfiles catches the rethrown exception.
        DatasourceParameters.Clear();
        NotifyOfPropertyChange(() => DatasourceParameters);

        throw ex;
      }
    }

    public void SynchroniseMapServices()
    {
      try
      {
        // Item1 is read as key = staging host and value = production host; Item2 becomes
        // ServiceUrls.
        var hostVsServices = new UserManagementProjectAdapter().GetServiceOrHostnames(UserManagementService, SelectedConfigurationProfileStaging, true);
        ServiceUrls = hostVsServices.Item2;

        var mapserviceParameters = hostVsServices.Item1.Select(h => new MapServiceParameter { ServerStaging = h.Key, ServerProduction = h.Value }).ToList();
        MapserviceParameters.Clear();
        // Entries containing "@" get an "a" prefix in the sort key only. For example, "svc@host"
        // sorts under "asvc@host" and so comes before a plain "beta".
        mapserviceParameters.OrderBy(m => (m.ServerStaging.Contains("@") ? "a" : "") + m.ServerStaging).ToList().ForEach(ms => MapserviceParameters.Add(ms));
        NotifyOfPropertyChange(() => MapserviceParameters);
      }
      catch (Exception ex)
      {
        MapserviceParameters.Clear();
        NotifyOfPropertyChange(() => MapserviceParameters);
        throw ex;
      }
    }
    #endregion

    #region Logic IHandle
    /// <summary>
    /// Adapts the async handler interface to the synchronous Handle.
    /// </summary>
    public System.Threading.Tasks.Task HandleAsync(Event<IBaseRibbonAction> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
    public void Handle(Event<IBaseRibbonAction> message)
    {
      // Only DataChanged events act: a RibbonActionGoLiveUmdb leaves the dialog open, and any
      // other ribbon action cancels it.
      switch (message.EventType)
      {
        case EventType.DataChanged:
          {
            switch (message.Data)
            {
              case RibbonActionGoLiveUmdb _:
                {
                  break;
                }

              default:
                Cancel();
                break;
            }

            break;
          }
        default:
          return;
      }
    }
    #endregion
  }
}
