/*
 * Carries what the create-project wizard pages gather, from project identity and file paths
 * through map, overview, geometry and syn-output service choices to base map flags and a loaded
 * web map model. It is a plain set of auto-properties with internal setters, so code in the same
 * assembly writes it and other code can only read it. Pages share it through Wizard.State. For
 * example, the syn-output page reads the map service's discovered server services, credentials and
 * federated flag, then writes back its own URL, credentials, name and chosen service.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using System;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.Standalone.Component.CreateProjectWizard.Model
{
	public class CreateProjectWizardState : WizardState
	{
		#region Properties

		public string Password { get; internal set; }

		public string ProjectID { get; internal set; }

		public string ProjectName { get; internal set; }

		public string Username { get; internal set; }

		public string UnencryptedPassword { get; internal set; }

		/// <summary>
		/// These map service credentials, together with the username and decrypted password, are
		/// also copied into the syn-output fields when a discovered syn-output service is chosen.
		/// </summary>
		public string SelectedMapServicePassword { get; internal set; }

		public string SelectedMapServiceUsername { get; internal set; }

		public string SelectedMapServiceUrl { get; internal set; }

		public string SelectedOverviewMapServiceUrl { get; internal set; }

		public string SelectedMapServicePasswordDecrypted { get; internal set; }

		public string SelectedGeoServicePassword { get; internal set; }

		public string SelectedGeoServicePasswordDecrypted { get; internal set; }

		public string SelectedGeoServiceUsername { get; internal set; }

		public string SelectedGeoServiceUrl { get; internal set; }

		/// <summary>
		/// The syn-output page's SetServiceState writes this value together with the URL, username,
		/// password and name of this group. An empty URL stops that page from moving on.
		/// </summary>
		public string SelectedSynOutputServicePasswordDecrypted { get; internal set; }

		public string SelectedSynOutputServicePassword { get; internal set; }

		public string SelectedSynOutputServiceUsername { get; internal set; }

		public string SelectedSynOutputServiceUrl { get; internal set; }

		public OverviewMapType OverviewMapType { get; internal set; }

		public OverviewMapArcGisOnlineType OverviewMapArcGisOnlineType { get; internal set; }

		/// <summary>
		/// Each base map flag is an independent bool; nothing here keeps them mutually exclusive or
		/// ties them to IsBaseMapUsed.
		/// </summary>
		public bool IsBaseMapUsed { get; internal set; }

		public bool IsBaseMapUsedBingAerial { get; internal set; }

		public bool IsBaseMapUsedBingRoad { get; internal set; }

		public bool IsBaseMapUsedEmpty { get; internal set; }

		public bool IsBaseMapUsedBingHybrid { get; internal set; }

		public bool IsBaseMapUsedOsm { get; internal set; }

		public bool IsBaseMapUsedOsmCycle { get; internal set; }

		public bool IsBaseMapUsedOsmTransport { get; internal set; }

		public bool IsBaseMapUsedWtm { get; internal set; }

		public bool IsBaseMapUsedWsm { get; internal set; }

		public bool IsBaseMapUsedWsmVectorTile { get; internal set; }

		public bool IsBaseMapUsedWi { get; internal set; }

		public bool IsBaseMapUsedNgwm { get; internal set; }

		public bool IsBaseMapUsedWsr { get; internal set; }

		public bool IsBaseMapUsedWtb { get; internal set; }

		public bool IsBaseMapUsedWlgb { get; internal set; }

		public bool IsBaseMapUsedWdgb { get; internal set; }

		public bool IsBaseMapUsedWob { get; internal set; }

		public ServiceInformationDto SelectedBaseMapRepModel { get; internal set; }


		public string SelectedMapServiceName { get; internal set; }

		public string SelectedGeoServiceName { get; internal set; }

		public string SelectedSynOutputServiceName { get; internal set; }

		public bool SelectedMapServiceIsDynamicServiceByTileInfo { get; internal set; }

		public string ProjectFilePath { get; internal set; }

		public string ProjectDirectoryPath { get; internal set; }

		public bool ProjectIdExistingLastTimeChecked { get; internal set; }

		public ServiceInformationDto OverviewMapService { get; internal set; }

		public string BaseMapBingToken { get; internal set; }

		public bool SelectedMapServiceIsWebMercator { get; internal set; }

		public Map SelectedMapServiceMap { get; internal set; }

		public Map SelectedOverviewMapServiceMap { get; internal set; }

		public Map SelectedGeoServiceMap { get; internal set; }

		/// <summary>
		/// The syn-output page filters this item's ServicesRecursive to build its list of
		/// discovered services, and shows an empty list when this is null.
		/// </summary>
		public ServiceItem SelectedMapServiceServerServices { get; internal set; }

		/// <summary>
		/// Holds the discovered syn-output service last picked; when the page rebuilds its list,
		/// the new entry with the same EndpointUrl replaces it.
		/// </summary>
		public ArcGisRestService SelectedSynOutputServiceSelectedService { get; internal set; }

		/// <summary>
		/// Also decides the username text in the syn-output page's summary: when true, a localised
		/// no-password note is shown instead of a name.
		/// </summary>
		public bool SelectedMapServiceIsFederatedServer { get; internal set; }

		public ArcGisRestService SelectedGeometryServiceSelectedService { get; internal set; }

		public bool IsCreateWebMapSelected { get; internal set; }

		public Tuple<IXmlDocument, IXmlModel> LoadedWebMapProjectModel { get; internal set; }
        public bool IsBaseMapUsedOsmVectorTile { get; internal set; }

        #endregion
    }
}
