/*
 * Drives the wizard page where the syn-output service is chosen, either from services found on the
 * already selected map service's server or through an embedded ArcGisMapServicesViewModel. On
 * first opening, or when the page is no longer valid after the wizard was closed,
 * DiscoveredServices fills Services and ServiceDiscovered restores or picks a selection. The two
 * mode flags are then set from whether anything was found. Both paths end in SetServiceState
 * writing the URL, credentials and name into Wizard.State, followed by summary values and
 * UpdateWizard. The page allows moving on only once a syn-output URL is stored.
 */
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.XmlModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
	public class SynOutputServicePageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
	{
		#region Fields

		/// <summary>
		/// Both mode setters keep _IsSetOwnService as the negation of this flag, so the page starts
		/// in discovered mode.
		/// </summary>
		private bool _IsUseDiscoveredService = true;
		private bool _IsUseDiscoveredServiceEnabled;
		public bool _IsSetOwnService;
		/// <summary>
		/// Cache of the last own service reported by the embedded view model, so switching back to
		/// own mode can reapply it without re-entry.
		/// </summary>
		private string _LastSetOwnServiceUrl;
		private string _LastSetOwnServiceName;
		private bool _LastSetOwnServiceIsFederatedServer;
		private string _LastSetOwnServiceUsername;
		private string _LastSetOwnServicePassword;
		private string _LastSetOwnServicePasswordDecrypted;

		#endregion

		#region Properties

		public override string PageName
		{
			get { return GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_SYNOUTPUTSERVICE"); }
		}

		public bool IsUseDiscoveredService
		{
			get
			{
				return _IsUseDiscoveredService;
			}
			set
			{
				// The field must be set before SelectService runs, because SelectService returns
				// early when IsUseDiscoveredService is false; it also ignores a null selection.
				_IsUseDiscoveredService = value;
				_IsSetOwnService = !value;

				if (value)
					SelectService(SelectedService);

				NotifyOfPropertyChange(() => IsUseDiscoveredService);
				NotifyOfPropertyChange(() => IsSetOwnService);
			}
		}

		public bool IsUseDiscoveredServiceEnabled
		{
			get { return _IsUseDiscoveredServiceEnabled; }
			set
			{
				_IsUseDiscoveredServiceEnabled = value;
				NotifyOfPropertyChange(() => IsUseDiscoveredServiceEnabled);
			}
		}

		public bool IsSetOwnService
		{
			get
			{
				return _IsSetOwnService;
			}
			set
			{
				// Taken before the assignment. Unlike IsUseDiscoveredService, this setter raises
				// change notifications only when the value really changes.
				var changed = _IsSetOwnService != value;

				_IsSetOwnService = value;
				_IsUseDiscoveredService = !value;

				// The handler returns early unless IsSetOwnService is true, so the fields above
				// must already be set. It uses only its first six arguments, so the trailing false
				// and null values have no effect.
				if (value && !string.IsNullOrEmpty(_LastSetOwnServiceUrl))
					ArcGisMapServicesViewModel_SelectedServiceChanged(_LastSetOwnServiceUrl, _LastSetOwnServiceName, _LastSetOwnServiceIsFederatedServer, _LastSetOwnServiceUsername, _LastSetOwnServicePassword, _LastSetOwnServicePasswordDecrypted, false, null, null, false, false);

				if (changed)
				{
					NotifyOfPropertyChange(() => IsUseDiscoveredService);
					NotifyOfPropertyChange(() => IsSetOwnService);
				}
			}
		}

		public ArcGisMapServicesViewModel ArcGisMapServicesViewModel { get; private set; } = new ArcGisMapServicesViewModel();

		public ObservableCollection<ArcGisRestService> Services { get; private set; } = new ObservableCollection<ArcGisRestService>();

		#endregion

		#region Constructors

		public SynOutputServicePageViewModel()
		{
			ArcGisMapServicesViewModel.SelectedServiceChanged += ArcGisMapServicesViewModel_SelectedServiceChanged;
		}

		#endregion

		#region ArcGisMapServicesViewModel event handlers

		private void ArcGisMapServicesViewModel_SelectedServiceChanged(string url, string name, bool isFederatedServer, string user, string password, string passwordDecrypted, bool isSetLayerMapping, ServiceItem services, Map map, bool isDynamicServiceByTileInfo, bool isWebMercator)
		{
			// Reports from the embedded view model are ignored while a discovered service is in
			// use.
			if (!IsSetOwnService)
				return;

			_LastSetOwnServiceIsFederatedServer = isFederatedServer;
			_LastSetOwnServiceUrl = url;
			_LastSetOwnServiceUsername = user;
			_LastSetOwnServicePassword = password;
			_LastSetOwnServicePasswordDecrypted = passwordDecrypted;
			_LastSetOwnServiceName = name;

			SetServiceState(url, user, password, passwordDecrypted, name);

			HasChanges = true;
			Wizard.SetSummaryValue(this, PageName, "WIZARD_MAPSERVICE_ARCGIS_SERVICE_URL", string.IsNullOrEmpty(url) ? "" : url);
			// Summary example: with a URL, isFederatedServer false and an empty user, the username
			// line shows "-"; with no URL it shows "-" whatever the other values.
			Wizard.SetSummaryValue(this, PageName, "WIZARD_MAPSERVICE_ARCGIS_SERVERS_USERNAME", string.IsNullOrEmpty(url) ? "-" : isFederatedServer ? GlobalisationHelper.LocaliseString("WIZARD_MAPSERVICE_NO_PASSWORD_FEDERATED") : string.IsNullOrEmpty(user) ? "-" : user);
			Wizard.UpdateWizard();
		}

		#endregion

		#region WizardPageViewModel overrides

		public override bool IsNextPageAllowed()
		{
			return !string.IsNullOrEmpty(Wizard.State.SelectedSynOutputServiceUrl);
		}

		public override bool IsPageStillValidAfterWizardClosed()
		{
			return ArcGisMapServicesViewModel.IsServiceStillValid();
		}

		public override void Opened()
		{
			ArcGisMapServicesViewModel.UpdateAccounts();

			base.Opened();
		}

		#endregion

		#region Virtuals

		/// <summary>
		/// Passed to ArcGisMapServicesViewModel.Reset; a subclass can override it together with the
		/// other virtual members to handle a different service type.
		/// </summary>
		public virtual ArcGisMapServiceType Type => ArcGisMapServiceType.SYN_OUTPUT_SERVICE;

		public virtual ArcGisRestService SelectedService
		{
			get
			{
				return Wizard.State.SelectedSynOutputServiceSelectedService;
			}
			set
			{
				Wizard.State.SelectedSynOutputServiceSelectedService = value;
				NotifyOfPropertyChange(() => SelectedService);

				SelectService(value);
			}
		}

		public void SelectService(ArcGisRestService service)
		{
			if (service == null || IsUseDiscoveredService == false)
				return;

			// A discovered service takes the map service's credentials from the state rather than
			// its own, together with its endpoint URL and name. The summary username then follows
			// the map service's federated flag.
			SetServiceState(service.EndpointUrl, Wizard.State.SelectedMapServiceUsername, Wizard.State.SelectedMapServicePassword, Wizard.State.SelectedMapServicePasswordDecrypted, service.Name);

			HasChanges = true;
			Wizard.SetSummaryValue(this, PageName, "WIZARD_MAPSERVICE_ARCGIS_SERVICE_URL", string.IsNullOrEmpty(service.EndpointUrl) ? "" : service.EndpointUrl);
			Wizard.SetSummaryValue(this, PageName, "WIZARD_MAPSERVICE_ARCGIS_SERVERS_USERNAME", string.IsNullOrEmpty(service.EndpointUrl) ? "-" : Wizard.State.SelectedMapServiceIsFederatedServer ? GlobalisationHelper.LocaliseString("WIZARD_MAPSERVICE_NO_PASSWORD_FEDERATED") : string.IsNullOrEmpty(Wizard.State.SelectedSynOutputServiceUsername) ? "-" : Wizard.State.SelectedSynOutputServiceUsername);
			Wizard.UpdateWizard();
		}

		/// <summary>
		/// Stores the given URL, credentials and service name in the wizard state.
		/// </summary>
		public virtual void SetServiceState(string url, string username, string password, string passwordDecrypted, string serviceName)
		{
			// Values are stored unchecked; a null or empty url makes IsNextPageAllowed false.
			Wizard.State.SelectedSynOutputServiceUrl = url;
			Wizard.State.SelectedSynOutputServiceUsername = username;
			Wizard.State.SelectedSynOutputServicePassword = password;
			Wizard.State.SelectedSynOutputServicePasswordDecrypted = passwordDecrypted;
			Wizard.State.SelectedSynOutputServiceName = serviceName;
		}

		public virtual void ServiceDiscovered()
		{
			// Example: if the previous choice had endpoint A and the new list holds B and C, the
			// match yields null and the setter stores null. The next check then falls back to B.
			// An empty list leaves no selection.
			if (Wizard.State.SelectedSynOutputServiceSelectedService != null)
				SelectedService = Services.FirstOrDefault(s => string.Equals(s.EndpointUrl, Wizard.State.SelectedSynOutputServiceSelectedService.EndpointUrl));

			if (Wizard.State.SelectedSynOutputServiceSelectedService == null)
				SelectedService = Services.FirstOrDefault();
		}

		public virtual List<ArcGisRestService> DiscoveredServices
		{
			get
			{
				// Without server services there is nothing to filter, so an empty list is returned
				// instead of null.
				if (Wizard.State.SelectedMapServiceServerServices?.ServicesRecursive == null)
					return new List<ArcGisRestService>();

				// With FeatureFlags.IsSynOutputServerRetrieved set, services are kept by their
				// SynSoeGatewayCapable flag. Otherwise they are kept when their endpoint URL
				// contains synoutput in any letter case, such as one with a SynOutput path
				// segment.
				var list = Wizard.State.SelectedMapServiceServerServices?.ServicesRecursive?.Where(s =>
					(FeatureFlags.IsSynOutputServerRetrieved && s.SynSoeGatewayCapable) ||
					(!FeatureFlags.IsSynOutputServerRetrieved && s.EndpointUrl != null && s.EndpointUrl.ToLower().Contains("synoutput")));

				return list?.ToList();
			}
		}

		#endregion

		#region WizardPageViewModel overrides

		public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
		{
			DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
			{
				// Services is rebuilt from scratch on each call, and the previous selection is
				// then re-matched against the new instances.
				Services.Clear();
				DiscoveredServices.ForEach(s => Services.Add(s));

				ServiceDiscovered();

				// Finding services enables discovered mode and reapplies the selection through its
				// setter. Finding none disables that mode and, through the same setter, switches
				// to own-service mode.
				if (Services.Count > 0)
				{
					IsUseDiscoveredServiceEnabled = true;
					IsUseDiscoveredService = true;
				}
				else
				{
					IsUseDiscoveredServiceEnabled = false;
					IsUseDiscoveredService = false;
				}
			});

			// Null when any link in the chain is missing or the config is not an
			// IProjectConfiguration.
			var projectConfiguration = (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?
				.GetApplicationConfigTreeView()?.ProjectConfig as IProjectConfiguration;

			// The first callback reports true only if the whole chain exists and the config tree
			// has unsaved changes; the second saves the project. WebOfficeService is read without
			// a null check, so the wizard must be a CreateProjectWizard here.
			ArcGisMapServicesViewModel.Reset(Wizard.ConfigurationProfile, Wizard.MessageDialogService, Wizard.NotificationService, projectConfiguration, () =>
				(Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()?.HasChanges == true,
				() => { (Wizard as CreateProjectWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()
					.ProjectSave(); }, Type, (Wizard as CreateProjectWizard).WebOfficeService, false, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfConnectionManager, (Wizard as CreateProjectWizard)?.ProjectService?.EsriProjectConnectionManager?.WcfServerHttpService?.InstanceID);
		}

		#endregion
	}
}
