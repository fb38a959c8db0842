/*
 * Drives a portal web map picker. Reset wires a fresh PortalAccountsViewModel and stores the
 * profile, services and HTTP instance id. Choosing a portal through it starts a background fetch
 * of the user's web maps and folders through the WCF connection manager. Results become a
 * ServiceItem tree whose selection raises SelectedWebMapChanged with the connection's URL,
 * credentials and chosen map, while failures go to the error box that IsServiceValid reads.
 * TestWebOffice checks in the background whether the web office service is online and reloads the
 * list when it comes back. Most members rely on state that Reset sets.
 */
using Caliburn.Micro;
using System;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Unity;
using Unity.Resolution;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Globalisation;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Portal;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Wizard.Portal.Model;
using Ixvetia.WebOffice;

namespace Ixvetia.Standalone.Shared.Wizard.Portal
{
	public class WebMapsViewModel : GlobalisedScreen
	{
		/// <summary>
		/// Holds the last load error; IsServiceValid follows its IsHasError flag.
		/// </summary>
		private readonly WebOfficeErrorBoxViewModel _webOfficeErrorBoxViewModel = new WebOfficeErrorBoxViewModel();

		private PortalAccountsViewModel portalAccountsViewModel;

		private IBribeRoService webOfficeService;

		private IWcfConnectionManager wcfConnectionManager;

		/// <summary>
		/// Set to the connection whose web maps are being fetched, and cleared when that fetch ends
		/// while it is still selected; it is used to drop repeated load requests for the same
		/// connection.
		/// </summary>
		private PortalConnection loadingPortalConnection;

		private ServiceItem webMaps;

		private Guid? httpInstanceId;

		private INotificationService notificationService;

		private PortalConnection selectedPortalConnection;

		/// <summary>
		/// Starts as true, so web map loading is allowed before the first online test completes.
		/// </summary>
		private bool isWebOfficeServiceRunning = true;

		private ConfigurationProfile configurationProfile;

		public WebOfficeErrorBoxViewModel WebOfficeErrorBoxViewModel => _webOfficeErrorBoxViewModel;

		public PortalAccountsViewModel PortalAccountsViewModel
		{
			get
			{
				return portalAccountsViewModel;
			}
			private set
			{
				portalAccountsViewModel = value;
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

		public PortalConnection LoadingPortalConnection
		{
			get
			{
				return loadingPortalConnection;
			}
			private set
			{
				loadingPortalConnection = value;
				NotifyOfPropertyChange(() => LoadingPortalConnection);
			}
		}

		public ServiceItem WebMaps
		{
			get
			{
				return webMaps;
			}
			private set
			{
				webMaps = value;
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

		public bool IsSelectedPortalConnectionSet => SelectedPortalConnection != null;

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

		public bool IsServiceValid
		{
			get
			{
				// Valid exactly when the error box reports no error.
				if (WebOfficeErrorBoxViewModel.IsHasError)
				{
					return false;
				}

				if (IsWebOfficeServiceRunning && WebOfficeErrorBoxViewModel.IsHasError)
				{
					return false;
				}

				return true;
			}
		}

		public PortalConnection SelectedPortalConnection
		{
			get
			{
				return selectedPortalConnection;
			}
			private set
			{
				selectedPortalConnection = value;

				NotifyOfPropertyChange(() => SelectedPortalConnection);
			}
		}

		/// <summary>
		/// All arguments are null when a new list replaces the old one, which tells listeners the
		/// previous selection is gone.
		/// </summary>
		public delegate void SelectedWebMapChangedEvent(string url, string name, string user, string password, string passwordDecrypted, WebMap webMap);

		public event SelectedWebMapChangedEvent SelectedWebMapChanged;

		public WebMapsViewModel()
		{
		}

		/// <summary>
		/// Raised by the accounts view model. The setter already notifies; the extra calls add
		/// IsSelectedPortalConnectionSet, and then a load starts for the new connection.
		/// </summary>
		private void SelectedPortalChanged(PortalConnection connection)
		{
			SelectedPortalConnection = connection;

			NotifyOfPropertyChange(() => SelectedPortalConnection);
			NotifyOfPropertyChange(() => IsSelectedPortalConnectionSet);

			LoadWebMapsByHttpConnection();
		}

		public bool IsServiceStillValid()
		{
			// With no selected account the service is invalid and nothing is refreshed; otherwise
			// accounts are refreshed and the online test is rerun without forcing a reload.
			var isValid = PortalAccountsViewModel.ExistsSelectedAccount();
			if (!isValid)
			{
				return false;
			}

			UpdateAccounts();

			return true;
		}

		public void UpdateAccounts()
		{
			PortalAccountsViewModel.UpdateAccounts();

			// Passing false means a warning or reload only follows a change in the running state.
			TestWebOffice(false);
		}

		public void Reset(ConfigurationProfile profile, IMessageDialogService messageDialogService, INotificationService notificationService, IPortalsManagerService portalsManagerService, IBribeRoService webOfficeService = null, IWcfConnectionManager wcfConnectionManager = null, Guid? httpInstanceId = null)
		{
			if (PortalAccountsViewModel != null)
			{
				// Unhooks the old accounts view model before replacing it, so its later events no
				// longer reach this instance.
				PortalAccountsViewModel.SelectedPortalChanged -= SelectedPortalChanged;
			}

			PortalAccountsViewModel = new PortalAccountsViewModel(portalsManagerService);
			PortalAccountsViewModel.SelectedPortalChanged += SelectedPortalChanged;

			this.configurationProfile = profile;
			this.notificationService = notificationService;
			this.WebOfficeService = webOfficeService;
			// The WCF manager is kept only together with an HTTP instance id, so without an id
			// TestWebOffice does nothing and no web maps load.
			this.WcfConnectionManager = httpInstanceId.HasValue ? wcfConnectionManager : null;
			this.HttpInstanceId = httpInstanceId;

			// Assigned through the field rather than the setter, with both notifications raised
			// explicitly.
			selectedPortalConnection = null;
			NotifyOfPropertyChange(() => SelectedPortalConnection);
			NotifyOfPropertyChange(() => IsSelectedPortalConnectionSet);

			PortalAccountsViewModel.Reset(messageDialogService, notificationService);
			NotifyOfPropertyChange(() => PortalAccountsViewModel);

			// Forcing makes a failed test warn, and a successful test reload maps, even if the
			// running state did not change.
			TestWebOffice(true);
		}

		public void TestWebOffice(bool forceServiceReload)
		{
			async Task LoadPortalListFunction()
			{
				// The previous value is kept to detect a transition, while the flag reads true
				// during the test.
				var wasServiceRunning = IsWebOfficeServiceRunning;

				IsWebOfficeServiceRunning = true;

				// Busy state is set and cleared around the test only when the window is already
				// busy.
				var isBusy = WindowHelper.GetBusyState();

				if (isBusy)
				{
					DispatcherHelper.SetWindowBusyState(true, false);
				}

				// The online check is skipped when the profile disables the REST service, and the
				// service then counts as not running.
				var isRunning = configurationProfile.IsWebOfficeRestServiceEnabled && await WebOfficeService.TestIsOnlineAsync();

				if (isBusy)
				{
					DispatcherHelper.SetWindowBusyState(false, false);
				}

				// Warns on a running-to-stopped change or on a forced test. For example,
				// wasServiceRunning true with isRunning false warns, while false and false without
				// forcing stays silent.
				if (!isRunning && (wasServiceRunning || forceServiceReload))
				{
					notificationService.ShowNotificationByMessage(NotificationType.Error, GlobalisationHelper.LocaliseString(StringRes.Dlg_WarningTemplate));
				}

				DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
				{
					IsWebOfficeServiceRunning = isRunning;

					NotifyOfPropertyChange(() => IsWebOfficeServiceRunning);

					// Reloads when the service came back online or a reload is forced, provided a
					// connection is selected.
					if (isRunning && (!wasServiceRunning || forceServiceReload) && SelectedPortalConnection != null)
					{
						LoadWebMapsByHttpConnection();
					}
				});
			}

			// Both services must be present; otherwise no test runs and IsWebOfficeServiceRunning
			// keeps its value.
			if (WebOfficeService != null && WcfConnectionManager != null)
			{
				_ = Task.Run(LoadPortalListFunction);
			}
		}

		/// <summary>
		/// - Reset webmap list
		/// - Load webmap
		/// </summary>
		public void LoadWebMapsByHttpConnection()
		{
			// The last clause drops a request for the connection whose load is already in flight,
			// so repeated triggers do not start parallel fetches.
			if (!IsWebOfficeServiceRunning
				|| !HttpInstanceId.HasValue
				|| SelectedPortalConnection == null
				|| LoadingPortalConnection == SelectedPortalConnection)
			{
				return;
			}

			// The connection is captured so later checks can tell whether the selection changed
			// during the fetch.
			var connection = SelectedPortalConnection;

			LoadingPortalConnection = connection;

			WebOfficeErrorBoxViewModel.Reset();

			NotifyOfPropertyChange(() => IsServiceValid);

			// Clearing WebMaps here raises no notification; the view sees the change when
			// ServerLoaded notifies WebMaps.
			WebMaps = null;

			DispatcherHelper.SetWindowBusyState(true);

			_ = Task.Run(() =>
			{
				try
				{
					var webMaps = WcfConnectionManager.WcfConnectionManagerCommands.GetWebMapsOfUser(WebOfficeService.ConfigurationProfile, HttpInstanceId.Value, connection?.PortalUrl, connection?.Username, connection?.PasswordDecrypted);

					var folders = WcfConnectionManager.WcfConnectionManagerCommands.GetAgolFoldersOfUser(WebOfficeService.ConfigurationProfile, HttpInstanceId.Value, connection?.PortalUrl, connection?.Username, connection?.PasswordDecrypted);

					// Results are applied only if the selected connection still has the captured
					// URL, user name and decrypted password; otherwise they are discarded.
					if (string.Equals(SelectedPortalConnection?.PortalUrl, connection?.PortalUrl))
					{
						if (string.Equals(SelectedPortalConnection?.Username, connection?.Username))
						{
							if (string.Equals(SelectedPortalConnection.PasswordDecrypted, connection?.PasswordDecrypted))
							{
								DispatcherHelper.SetWindowBusyState(false);

								ServerLoaded(connection, folders, webMaps);

								// The marker is cleared only while it still matches the selection,
								// so a load started for a newer selection keeps its marker.
								if (SelectedPortalConnection == LoadingPortalConnection)
								{
									LoadingPortalConnection = null;
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					// The failure is shown only for an unchanged selection, but busy state and the
					// loading marker are handled either way.
					if (string.Equals(SelectedPortalConnection?.PortalUrl, connection.PortalUrl)
						&& string.Equals(SelectedPortalConnection?.Username, connection.Username)
						&& string.Equals(SelectedPortalConnection?.PasswordDecrypted, connection.PasswordDecrypted))
					{
						ServerLoadFailed(connection, e);
					}

					DispatcherHelper.SetWindowBusyState(false);

					if (SelectedPortalConnection == LoadingPortalConnection)
					{
						LoadingPortalConnection = null;
					}
				}
			});
		}

		public void ServerLoaded(PortalConnection connection, AgolFolderCollection folders, WebMapCollection webMaps)
		{
			// An error message in the web map result fills the error box with the portal URL and
			// error, and no new list is built.
			if (!string.IsNullOrEmpty(webMaps.ErrorMessage))
			{
				WebOfficeErrorBoxViewModel.Reset(configurationProfile, webMaps.ErrorMessage, connection.PortalUrl, webMaps.Error, true);
			}
			else
			{
				WebOfficeErrorBoxViewModel.Reset();

				// Listeners are first told the previous selection is cleared; then a tree is built
				// whose selection calls ServiceSelected.
				SelectedWebMapChanged?.Invoke(null, null, null, null, null, null);

				WebMaps = new ServiceItem(connection, folders, webMaps, ServiceSelected);
			}

			NotifyOfPropertyChange(() => IsServiceValid);
			NotifyOfPropertyChange(() => WebMaps);
		}

		public void ServiceSelected(ServiceItem serviceItem)
		{
			// The event is raised on a thread-pool thread, so handlers run off the UI thread.
			_ = System.Threading.Tasks.Task.Run(() =>
			{
				var connection = serviceItem.PortalConnection;

				SelectedWebMapChanged?.Invoke(connection.PortalUrl, serviceItem.Name, connection.Username, connection.Password, connection.PasswordDecrypted, serviceItem.WebMap);
			});
		}

		private void ServerLoadFailed(PortalConnection connection, Exception ex)
		{
			// Only the exception message reaches the error box, after which IsServiceValid reads
			// false.
			WebOfficeErrorBoxViewModel.Reset(configurationProfile, ex.Message, true);

			NotifyOfPropertyChange(() => IsServiceValid);
		}
	}
}
