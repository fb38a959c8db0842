/*
 * Backs the base-map step of a project-creation wizard, where each ticked base-map option becomes
 * a service entry for the new project. Every option property reads and writes a flag in the shared
 * Wizard.State rather than a field here. Its setter then adds or removes a summary line, sets a
 * preview map type, and calls UpdateRepModels. UpdateRepModels rebuilds RepModels from the flags
 * through GetBaseMapServiceList and selects the entry matching the option just toggled. The
 * wizard's page hooks use these values to block navigation while a Bing layer lacks a token, to
 * check validity after the wizard closes, and to reset the list when the page is first opened.
 */
using Ixvetia.Standalone.Component.CreateProjectWizard;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.Globalisation.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
	/// <summary>
	/// Bound to CreateProjectWizardState, so Wizard.State here is the same object that
	/// GetBaseMapServiceList reads when called statically with a state.
	/// </summary>
	public class BaseMapPageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
	{
		/// <summary>
		/// Rebuilt wholesale by UpdateRepModels, in the fixed order of GetBaseMapServiceList rather
		/// than the order the user ticked options; it holds a null entry when the empty base map is
		/// ticked.
		/// </summary>
		public ObservableCollection<ServiceInformationDto> RepModels { get; } = new ObservableCollection<ServiceInformationDto>();

		public override string PageName { get { return GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP"); } }

		/// <summary>
		/// Stored in the wizard state so the choice outlives this view model; HasChanges is set
		/// only when the value differs, but the change notification is raised on every assignment.
		/// </summary>
		public ServiceInformationDto SelectedBaseMapRepModel
		{
			get { return Wizard.State.SelectedBaseMapRepModel; }
			set
			{
				if (Wizard.State.SelectedBaseMapRepModel != value) HasChanges = true;
				Wizard.State.SelectedBaseMapRepModel = value;
				NotifyOfPropertyChange(() => SelectedBaseMapRepModel);
			}
		}

		/// <summary>
		/// Does not raise its own notification or set HasChanges; it asks the wizard to refresh,
		/// and the stored token is what IsNextPageAllowed and the Bing service entries read.
		/// </summary>
		public string BingToken
		{
			get { return Wizard.State.BaseMapBingToken; }
			set
			{
				Wizard.State.BaseMapBingToken = value;
				Wizard.UpdateWizard();
			}
		}

		/// <summary>
		/// Master switch; turning it off clears the preview but leaves every option flag and
		/// RepModels as they are, and UpdateRepModels returns early while it is off.
		/// </summary>
		public bool IsBaseMapUsed
		{
			get { return Wizard.State.IsBaseMapUsed; }
			set
			{
				if (Wizard.State.IsBaseMapUsed != value) HasChanges = true;
				Wizard.State.IsBaseMapUsed = value;
				NotifyOfPropertyChange(() => IsBaseMapUsed);
				// default of the nullable BaseMapType? is null, so the preview is cleared rather
				// than set to the enum's zero member.
				if (!value) PreviewBaseMap = default;
				// Turning the switch back on does not rebuild RepModels, so the discrete-scale
				// text reflects whatever list was last built.
				UpdateDiscreteScaleTexts();
			}
		}

		/// <summary>
		/// Every option setter follows the same order: store the flag, notify, set preview and
		/// summary line on tick or remove them on untick, then call UpdateRepModels with the same
		/// localisation key so the toggled service can be selected.
		/// </summary>
		public bool IsBaseMapUsedOsm
		{
			get { return Wizard.State.IsBaseMapUsedOsm; }
			set
			{
				Wizard.State.IsBaseMapUsedOsm = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedOsm);
				if (value)
				{
					PreviewBaseMap = BaseMapType.OSM;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_OSM_OSM", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_OSM_OSM");
					PreviewBaseMap = default;
				}
				// The key passed here is localised inside UpdateRepModels and compared with each
				// entry's ServiceNameRest to choose the selection.
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_OSM_OSM");
			}
		}

		public bool IsBaseMapUsedOsmCycle
		{
			get { return Wizard.State.IsBaseMapUsedOsmCycle; }
			set
			{
				Wizard.State.IsBaseMapUsedOsmCycle = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedOsmCycle);
				if (value)
				{
					PreviewBaseMap = BaseMapType.OSMCycle;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_OSM_CYCLE", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_OSM_CYCLE");
					PreviewBaseMap = default;
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_OSM_CYCLE");
			}
		}

		public bool IsBaseMapUsedOsmTransport
		{
			get { return Wizard.State.IsBaseMapUsedOsmTransport; }
			set
			{
				Wizard.State.IsBaseMapUsedOsmTransport = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedOsmTransport);
				if (value)
				{
					PreviewBaseMap = BaseMapType.OSMTransport;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_OSM_TRANSPORT", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_OSM_TRANSPORT");
					PreviewBaseMap = default;
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_OSM_TRANSPORT");
			}
		}

		/// <summary>
		/// Computed from three state flags with no backing store, so each Bing setter must raise
		/// its notification explicitly for bindings to see the change.
		/// </summary>
		public bool IsBingUsed => IsBaseMapUsedBingAerial || IsBaseMapUsedBingHybrid || IsBaseMapUsedBingRoad;
		public bool IsBaseMapUsedBingAerial
		{
			get { return Wizard.State.IsBaseMapUsedBingAerial; }
			set
			{
				Wizard.State.IsBaseMapUsedBingAerial = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedBingAerial);
				// IsNextPageAllowed depends on IsBingUsed, so this notification lets the view
				// re-read it after this flag changes.
				NotifyOfPropertyChange(() => IsBingUsed);
				if (value)
				{
					PreviewBaseMap = BaseMapType.BingAerial;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_BING_AERIAL", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_BING_AERIAL");
					PreviewBaseMap = default;
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_BING_AERIAL");
			}
		}

		public bool IsBaseMapUsedBingHybrid
		{
			get { return Wizard.State.IsBaseMapUsedBingHybrid; }
			set
			{
				Wizard.State.IsBaseMapUsedBingHybrid = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedBingHybrid);
				NotifyOfPropertyChange(() => IsBingUsed);
				if (value)
				{
					PreviewBaseMap = BaseMapType.BingHybrid;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_BING_HYBRID", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_BING_HYBRID");
					PreviewBaseMap = default;
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_BING_HYBRID");
			}
		}

		public bool IsBaseMapUsedBingRoad
		{
			get { return Wizard.State.IsBaseMapUsedBingRoad; }
			set
			{
				Wizard.State.IsBaseMapUsedBingRoad = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedBingRoad);
				NotifyOfPropertyChange(() => IsBingUsed);
				if (value)
				{
					PreviewBaseMap = BaseMapType.BingRoad;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_BING_ROAD", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_BING_ROAD");
					PreviewBaseMap = default;
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_BING_ROAD");
			}
		}

		/// <summary>
		/// Unlike the other options, the preview is cleared on both tick and untick, since the
		/// empty base map has no preview type.
		/// </summary>
		public bool IsBaseMapUsedEmpty
		{
			get { return Wizard.State.IsBaseMapUsedEmpty; }
			set
			{
				Wizard.State.IsBaseMapUsedEmpty = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedEmpty);
				PreviewBaseMap = default;
				if (value)
				{
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_EMPTY_EMPTY", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_BASEMAP_EMPTY_EMPTY");
				}
				// GetBaseMapServiceList adds null for this option, which can never match the
				// localised key. For example, with OSM and Empty ticked the list is [OSM, null],
				// the match fails, and the last-entry fallback selects null.
				UpdateRepModels("CREATE_PROJECT_WIZARD_BASEMAP_EMPTY_EMPTY");
			}
		}

		public bool IsBaseMapUsedWtm
		{
			get { return Wizard.State.IsBaseMapUsedWtm; }
			set
			{
				Wizard.State.IsBaseMapUsedWtm = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWtm);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WTM;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTM", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					// Here the preview is cleared before the summary line is removed; the order
					// differs from the OSM and Bing setters but both steps still run.
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTM");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTM");
			}
		}

		public bool IsBaseMapUsedWsm
		{
			get { return Wizard.State.IsBaseMapUsedWsm; }
			set
			{
				Wizard.State.IsBaseMapUsedWsm = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWsm);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WSM;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM");
			}
		}

		public bool IsBaseMapUsedWsmVectorTile
		{
			get { return Wizard.State.IsBaseMapUsedWsmVectorTile; }
			set
			{
				Wizard.State.IsBaseMapUsedWsmVectorTile = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWsmVectorTile);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WSMVT;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM_VT", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM_VT");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSM_VT");
			}
		}

		public bool IsBaseMapUsedOsmVectorTile
		{
			get { return Wizard.State.IsBaseMapUsedOsmVectorTile; }
			set
			{
				Wizard.State.IsBaseMapUsedOsmVectorTile = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedOsmVectorTile);
				if (value)
				{
					PreviewBaseMap = BaseMapType.OSMVT;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_OSM_VT", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_OSM_VT");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_OSM_VT");
			}
		}
		public bool IsBaseMapUsedWi
		{
			get { return Wizard.State.IsBaseMapUsedWi; }
			set
			{
				Wizard.State.IsBaseMapUsedWi = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWi);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WI;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WI", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WI");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WI");
			}
		}
		public bool IsBaseMapUsedNgwm
		{
			get { return Wizard.State.IsBaseMapUsedNgwm; }
			set
			{
				Wizard.State.IsBaseMapUsedNgwm = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedNgwm);
				if (value)
				{
					PreviewBaseMap = BaseMapType.NGWM;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_NGWM", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_NGWM");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_NGWM");
			}
		}
		public bool IsBaseMapUsedWsr
		{
			get { return Wizard.State.IsBaseMapUsedWsr; }
			set
			{
				Wizard.State.IsBaseMapUsedWsr = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWsr);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WSR;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSR", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSR");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WSR");
			}
		}
		public bool IsBaseMapUsedWtb
		{
			get { return Wizard.State.IsBaseMapUsedWtb; }
			set
			{
				Wizard.State.IsBaseMapUsedWtb = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWtb);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WTB;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTB", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTB");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WTB");
			}
		}
		public bool IsBaseMapUsedWlgb
		{
			get { return Wizard.State.IsBaseMapUsedWlgb; }
			set
			{
				Wizard.State.IsBaseMapUsedWlgb = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWlgb);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WLGB;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WLGB", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WLGB");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WLGB");
			}
		}
		public bool IsBaseMapUsedWdgb
		{
			get { return Wizard.State.IsBaseMapUsedWdgb; }
			set
			{
				Wizard.State.IsBaseMapUsedWdgb = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWdgb);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WDGB;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WDGB", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WDGB");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WDGB");
			}
		}
		public bool IsBaseMapUsedWob
		{
			get { return Wizard.State.IsBaseMapUsedWob; }
			set
			{
				Wizard.State.IsBaseMapUsedWob = value;
				NotifyOfPropertyChange(() => IsBaseMapUsedWob);
				if (value)
				{
					PreviewBaseMap = BaseMapType.WOB;
					Wizard.SetSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WOB", GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_BASEMAP_ADDED"));
				}
				else
				{
					PreviewBaseMap = default;
					Wizard.RemoveSummaryValue(this, "CREATE_PROJECT_WIZARD_BASEMAP", "CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WOB");
				}
				UpdateRepModels("CREATE_PROJECT_WIZARD_ARCGIS_ONLINE_WOB");
			}
		}

		/// <summary>
		/// Held only on this view model and not in the wizard state; it shows the most recently
		/// ticked option, not the whole selection, and is reset to null when any option is
		/// unticked.
		/// </summary>
		public BaseMapType? PreviewBaseMap
		{
			get { return _PreviewBaseMap; }
			set
			{
				_PreviewBaseMap = value;
				NotifyOfPropertyChange(() => PreviewBaseMap);
			}
		}
		BaseMapType? _PreviewBaseMap = null;

		/// <summary>
		/// Static so other code can build the service list from a state alone; returns an empty
		/// list whenever the master switch is off, whatever option flags are set.
		/// </summary>
		public static List<ServiceInformationDto> GetBaseMapServiceList(CreateProjectWizardState state)
		{
			var list = new List<ServiceInformationDto>();
			if (!state.IsBaseMapUsed) return list;
			// The order of these checks fixes the order of RepModels and of the fallback
			// selection: ArcGIS hosted and vector-tile services first, then OSM, then Bing, with
			// the empty entry always last. For example, WSM and OSM ticked gives [WSM, OSM].
			if (state.IsBaseMapUsedNgwm) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceNGWM());
			if (state.IsBaseMapUsedWdgb) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWDGB());
			if (state.IsBaseMapUsedWi) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWI());
			if (state.IsBaseMapUsedWsmVectorTile) list.Add(ArcGisServiceInformation.GetArcGisOnlineServiceWsmVt());
			if (state.IsBaseMapUsedOsmVectorTile) list.Add(ArcGisServiceInformation.GetArcGisOnlineServiceOsmVt());
			if (state.IsBaseMapUsedWlgb) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWLGB());
			if (state.IsBaseMapUsedWob) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWOB());
			if (state.IsBaseMapUsedWsm) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWSM());
			if (state.IsBaseMapUsedWsr) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWSR());
			if (state.IsBaseMapUsedWtb) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWTB());
			if (state.IsBaseMapUsedWtm) list.Add(ArcGisOnlineHostedServiceInformation.GetArcGisOnlineServiceWTM());
			if (state.IsBaseMapUsedOsm) list.Add(OsmServiceInformation.GetOsmService());
			if (state.IsBaseMapUsedOsmCycle) list.Add(OsmServiceInformation.GetOsmServiceCycle());
			if (state.IsBaseMapUsedOsmTransport) list.Add(OsmServiceInformation.GetOsmServiceTransport());
			// Bing entries are built with the token as currently stored, which may be null or
			// empty if navigation checks have not yet stopped the user.
			if (state.IsBaseMapUsedBingAerial) list.Add(BingServiceInformation.GetBingServiceAerial(state.BaseMapBingToken));
			if (state.IsBaseMapUsedBingHybrid) list.Add(BingServiceInformation.GetBingServiceHybrid(state.BaseMapBingToken));
			if (state.IsBaseMapUsedBingRoad) list.Add(BingServiceInformation.GetBingServiceRoad(state.BaseMapBingToken));
			// A null entry stands for the empty base map, so every consumer of this list,
			// including the selection lookup in UpdateRepModels, must tolerate null.
			if (state.IsBaseMapUsedEmpty) list.Add(null);
			return list;
		}

		/// <summary>
		/// Blocks only the case of a ticked Bing layer with a null or empty token; a
		/// whitespace-only token passes.
		/// </summary>
		public override bool IsNextPageAllowed()
		{
			if (IsBingUsed && string.IsNullOrEmpty(Wizard.State.BaseMapBingToken)) return false;
			return true;
		}

		/// <summary>
		/// The page stays valid when base maps are off, or when at least one entry (the null empty
		/// entry counts) is listed.
		/// </summary>
		public override bool IsPageStillValidAfterWizardClosed()
		{
			return !IsBaseMapUsed || RepModels.Count > 0;
		}

		/// <summary>
		/// The getters read Wizard.State directly, so these notifications are how bindings pick up
		/// state values that were written without going through this page's setters.
		/// </summary>
		public override void UpdatePage()
		{
			NotifyOfPropertyChange(() => IsBaseMapUsed);
			NotifyOfPropertyChange(() => IsBaseMapUsedBingAerial);
			NotifyOfPropertyChange(() => IsBaseMapUsedBingHybrid);
			NotifyOfPropertyChange(() => IsBaseMapUsedBingRoad);
			NotifyOfPropertyChange(() => IsBaseMapUsedNgwm);
			NotifyOfPropertyChange(() => IsBaseMapUsedOsm);
			NotifyOfPropertyChange(() => IsBaseMapUsedOsmCycle);
			NotifyOfPropertyChange(() => IsBaseMapUsedOsmTransport);
			NotifyOfPropertyChange(() => IsBaseMapUsedWdgb);
			NotifyOfPropertyChange(() => IsBaseMapUsedWi);
			NotifyOfPropertyChange(() => IsBaseMapUsedWlgb);
			NotifyOfPropertyChange(() => IsBaseMapUsedWob);
			NotifyOfPropertyChange(() => BingToken);
			NotifyOfPropertyChange(() => IsBaseMapUsedWsm);
			NotifyOfPropertyChange(() => IsBaseMapUsedWsr);
			NotifyOfPropertyChange(() => IsBaseMapUsedWtb);
			NotifyOfPropertyChange(() => IsBaseMapUsedWtm);
			NotifyOfPropertyChange(() => SelectedBaseMapRepModel);
			base.UpdatePage();
		}

		/// <summary>
		/// Refreshes the list and selection after any option change. addBaseMap is a localisation
		/// key; without one the name to match is "", which no non-null ServiceNameRest equals, so
		/// the last entry is chosen.
		/// </summary>
		public void UpdateRepModels(string addBaseMap = null)
		{
			if (!IsBaseMapUsed) return;
			// The key is localised before matching, so the lookup depends on each service's
			// ServiceNameRest equalling the localised option label exactly, since string.Equals
			// compares ordinally.
			var repModelName = !string.IsNullOrEmpty(addBaseMap) ? GlobalisationHelper.LocaliseString(addBaseMap) : "";
			// Cleared and refilled rather than diffed, so every rebuild raises a reset followed by
			// one add per entry to anything bound to the collection.
			RepModels.Clear();
            GetBaseMapServiceList(Wizard.State).ForEach(m => RepModels.Add(m));
			// The null-conditional guards against the empty base map's null entry. For example,
			// ticking OSM Cycle with WTM already ticked gives [WTM, OSMCycle], and the match or
			// the fallback selects OSMCycle.
			SelectedBaseMapRepModel = RepModels.Where(r => string.Equals(r?.ServiceNameRest, repModelName)).FirstOrDefault();
			// The fallback also covers unticking. For example, unticking WTM from [WTM, OSMCycle]
			// leaves [OSMCycle]; the WTM name no longer matches anything, so OSMCycle is selected.
			if (SelectedBaseMapRepModel == null) SelectedBaseMapRepModel = RepModels.LastOrDefault();
			// Runs after the rebuild so the RepModels.Count it checks is current.
			UpdateDiscreteScaleTexts();
			// Set unconditionally because the selection setter only marks changes when the
			// selected entry differs, while a toggled option always changes the list.
			HasChanges = true;
			Wizard.UpdateWizard();
		}

		/// <summary>
		/// Always writes the discrete-scale summary line, either yes or no, so the summary never
		/// shows a stale value. It is yes only when the selected map service is Web Mercator, base
		/// maps are on, and at least one entry is listed.
		/// </summary>
		private void UpdateDiscreteScaleTexts()
		{
			if (Wizard.State.SelectedMapServiceIsWebMercator && IsBaseMapUsed && RepModels.Count > 0)
			{
				Wizard.SetSummaryValue(this, "RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION", "CREATE_PROJECT_WIZARD_SET_DISCRETE_SCALE", GlobalisationHelper.LocaliseString("BUTTON_YES"));
			}
			else
			{
				Wizard.SetSummaryValue(this, "RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION", "CREATE_PROJECT_WIZARD_SET_DISCRETE_SCALE", GlobalisationHelper.LocaliseString("BUTTON_NO"));
			}
		}

		/// <summary>
		/// Clears only what this page holds. The option flags in the wizard state stay set, and
		/// assigning null through the selection setter writes null into the state and marks
		/// HasChanges if a service was selected.
		/// </summary>
		public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
		{
			RepModels.Clear();
			SelectedBaseMapRepModel = null;
			PreviewBaseMap = null;
		}
	}
}
