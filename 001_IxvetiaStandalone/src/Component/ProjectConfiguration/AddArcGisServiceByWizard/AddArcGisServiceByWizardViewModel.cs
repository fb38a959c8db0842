/*
 * Backs the dialog that adds an ArcGIS service through a wizard. Reset stores the tree context,
 * locks the ribbon bars and tree view, and resets the embedded ArcGisMapServicesViewModel. That
 * view model's SelectedServiceChanged event copies the chosen service's URL, credentials, name,
 * flags and map into read-only properties. Update raises change notifications so the OK state and
 * the title follow that data. ClickedOk marks the window busy and runs AddSelectedService on a
 * background task, while ClickedCancel runs the closed callback and releases the locks.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.AddArcGisServiceByWizard
{
	public partial class AddArcGisServiceByWizardViewModel : GlobalisedScreen
	{
		/// <summary>
		/// Title for the wizard, built from the current service type; Update re-notifies it after
		/// Reset changes that type.
		/// </summary>
		public string AssistantName
		{
			get
			{
				// MAPSERVER is the default for every type not matched below; the checks test
				// distinct values, so at most one overrides it.
				var serverTyp = ArcGisServerConstants.MAPSERVER;
				if (ArcGisMapServicesViewModel.Type == ArcGisMapServiceType.SmartMapService) {
					serverTyp = ArcGisServerConstants.IMAGESERVER;
				}

				if (ArcGisMapServicesViewModel.Type == ArcGisMapServiceType.GeoprocessorService ||
				    ArcGisMapServicesViewModel.Type == ArcGisMapServiceType.GeoprocessorTaskService) {
					serverTyp = ArcGisServerConstants.GPSERVER;
				}

				if (ArcGisMapServicesViewModel.Type == ArcGisMapServiceType.FeatureService) {
					serverTyp = ArcGisServerConstants.FEATURESERVER;
				}

				if (ArcGisMapServicesViewModel.Type == ArcGisMapServiceType.VectorTileService) {
					serverTyp = ArcGisServerConstants.VECTORTILESERVER;
				}

				if (ArcGisMapServicesViewModel.Type == ArcGisMapServiceType.SmartMapOrFeatureService) {
					// The only case with two server types: the MAPSERVER and FEATURESERVER
					// constants joined by a pipe.
					serverTyp = ArcGisServerConstants.MAPSERVER + "|" + ArcGisServerConstants.FEATURESERVER;
				}

				// The localised text is a format string whose placeholder receives the server type
				// chosen above.
				var formatString = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_TOOLTIP_ADD_ARCGIS_SERVICE_WIZARD");
				return string.Format(formatString, serverTyp);
			}
		}

		/// <summary>
		/// Tree element the wizard was opened from; Reset reads its EventAggregator for locking and
		/// unlocking.
		/// </summary>
		private XmlTreeModelElement MapCollectElement { get; set; }

		/// <summary>
		/// Optional callback set by Reset and invoked when the dialog is cancelled.
		/// </summary>
		private Action ClosedAction { get; set; }

		/// <summary>
		/// Created once with this view model, so the constructor's event subscription stays valid
		/// across repeated Reset calls.
		/// </summary>
		public ArcGisMapServicesViewModel ArcGisMapServicesViewModel { get; private set; } = new ArcGisMapServicesViewModel();

		public AddArcGisServiceByWizardViewModel() {
			// Subscription of a Selection event
			ArcGisMapServicesViewModel.SelectedServiceChanged += ArcGisMapServicesViewModel_SelectedServiceChanged;
		}

		/// <summary>
		/// Overwrites the stored selection values on each selection and then notifies the view, so
		/// OK becomes available once a non-empty URL arrives.
		/// </summary>
		private void ArcGisMapServicesViewModel_SelectedServiceChanged(string url, string name, bool isFederatedServer, string user,
				string password, string passwordDecrypted, bool isSetLayerMapping, ServiceItem serviceItem, Map map, bool isDynamicServiceByTileInfo, bool isWebMercator) {
			// Save selected informations
			SelectedMapServiceUrl = url;
			SelectedMapServiceUsername = user;
			SelectedMapServicePassword = password;
			SelectedMapServicePasswordDecrypted = passwordDecrypted;
			SelectedMapServiceName = name;
			SelectedMapServiceIsDynamicServiceByTileInfo = isDynamicServiceByTileInfo;
			SelectedMapIsSetLayerMapping = isSetLayerMapping;
			SelectedMapServiceMap = map;
			// Update UI
			Update();
		}

		private XmlTreeViewModel XmlTreeViewModel { get; set; }
		private IEventAggregator EventAggregator { get; set; }
		private IProjectConfiguration ProjectConfiguration { get; set; }

		/// <summary>
		/// Must run before the dialog is used, because the lock call below and ClickedCancel both
		/// need the event aggregator and project configuration set here. mapCollectElement must not
		/// be null, since its EventAggregator is read directly.
		/// </summary>
		public void Reset(
			ConfigurationProfile configurationProfile,
			IMessageDialogService messageDialogService,
			INotificationService notificationService,
			XmlTreeViewModel xmlTreeViewModel,
			XmlTreeModelElement mapCollectElement,
			IProjectConfiguration projectConfiguration,
			IProjectConfiguration applicationProjectConfiguration,
			Func<bool> hasApplicationConfigurationChanges,
			Action applicationConfigurationHasChanges,
			ArcGisMapServiceType type,
			IBribeRoService webOfficeService = null,
			Action closedAction = null,
			IWcfConnectionManager wcfConnectionManager = null,
			Guid? httpInstanceId = null) {
			XmlTreeViewModel = xmlTreeViewModel;
			EventAggregator = mapCollectElement.EventAggregator;
			ProjectConfiguration = projectConfiguration;
			// Lock all ribbonbars and the tree view for the time the AddArcGisServiceByWizardView is shown
			AssistantFunctionService.LockRibbonBarAndTreeView(EventAggregator, ProjectConfiguration);
			ClosedAction = closedAction;
			MapCollectElement = mapCollectElement;
			// Forwards the dialogs, configuration callbacks, type and optional connection settings
			// to the embedded wizard. The Update that follows refreshes AssistantName, which reads
			// the type back from it.
			ArcGisMapServicesViewModel.Reset(configurationProfile, messageDialogService, notificationService, 
				applicationProjectConfiguration, hasApplicationConfigurationChanges, applicationConfigurationHasChanges, 
				type, webOfficeService, wcfConnectionManager: wcfConnectionManager, httpInstanceId: httpInstanceId);;
			// Update UI
			Update();
		}

		/// <summary>
		/// False until a selection with a non-empty URL has been reported; an empty or null URL
		/// keeps OK disabled.
		/// </summary>
		public bool IsOkAllowed => !string.IsNullOrEmpty(SelectedMapServiceUrl);

		/// <summary>
		/// These selection properties change only through the selection handler above.
		/// </summary>
		public string SelectedMapServiceUrl { get; private set; }

		public string SelectedMapServiceUsername { get; private set; }

		public string SelectedMapServicePassword { get; private set; }

		/// <summary>
		/// Both the password as delivered and its decrypted form are kept, since the selection
		/// event passes them separately.
		/// </summary>
		public string SelectedMapServicePasswordDecrypted { get; private set; }

		public string SelectedMapServiceName { get; private set; }

		public bool SelectedMapServiceIsDynamicServiceByTileInfo { get; private set; }

		public bool SelectedMapIsSetLayerMapping { get; private set; }

		public Map SelectedMapServiceMap { get; private set; }

		/// <summary>
		/// Raises notifications for the two computed properties, which have no setters that could
		/// do it themselves.
		/// </summary>
		public void Update() {
			NotifyOfPropertyChange(() => IsOkAllowed);
			NotifyOfPropertyChange(() => AssistantName);
		}

		public void ClickedOk()
		{
			// The busy state is not cleared in this method.
			DispatcherHelper.SetWindowBusyState(true);
			// Task.Run moves AddSelectedService off the UI thread.
			Task.Run(new Action(AddSelectedService));
		}

		public void ClickedCancel()
		{
			// The callback runs first, then the ribbon bars and tree view locked in Reset are
			// released and the busy flag is cleared.
			ClosedAction?.Invoke();
			AssistantFunctionService.UnlockAll(EventAggregator, ProjectConfiguration);
			DispatcherHelper.SetWindowBusyState(false);
		}
	}
}
