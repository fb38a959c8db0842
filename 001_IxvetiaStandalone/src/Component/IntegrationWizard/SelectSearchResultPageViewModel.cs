/*
 * Drives the integration wizard page where the user picks a datasource type, then a layer, JDBC
 * table or table, then one of its query results. Choices cascade: a new type reloads the
 * datasources and selects the first one, whose query results are refilled on the UI thread, and
 * the first result in turn reloads its integration elements. Lists and selections live in the
 * shared wizard state, so this view model mostly forwards values and raises change notifications.
 * Once loading settles, a string built from the current XML is stored and later compared to decide
 * whether the page is still valid after the wizard closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
	public class SelectSearchResultPageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>
	{
		public SearchResult _SelectedSearchResult;

		/// <summary>
		/// Null until the first load finishes, so before then IsPageStillValidAfterWizardClosed
		/// returns false.
		/// </summary>
		private string OriginalHashValue { get; set; }

		[GlobalisationUpdateScreenProperty]
		public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_QUERYRESULTS_TITLE");

		public SelectSearchResultPageViewModel()
		{
		}

		public ObservableCollection<SearchResult> SearchResults => WizardState.SearchResults;

		public ObservableCollection<Datasource> Datasources => WizardState.Datasources;

		public ObservableCollection<Datasource> FilteredDatasources => WizardState.FilteredDatasources;

		public ConfigurationProfile ConfigurationProfile => ((IntegrationWizard)Wizard)?.LoadingTreeview?.ConfigurationProfile;

		public SearchResult SelectedSearchResult
		{
			get => WizardState.SelectedSearchResult;
			set
			{
				// HasChanges is set only when the value really changes, but the integration
				// elements are reloaded on every assignment, even of the same result.
				if (WizardState.SelectedSearchResult != value)
				{
					HasChanges = true;
				}
				WizardState.SelectedSearchResult = value;
				LoadIntegrationElements();
				NotifyOfPropertyChange(() => SelectedSearchResult);
			}
		}

		public Datasource SelectedDatasource
		{
			get => WizardState.SelectedDatasource;
			set
			{
				if (WizardState.SelectedDatasource != value)
				{
					HasChanges = true;
				}
				// Stored before LoadQueryResults runs, because that method reads the new
				// selection.
				WizardState.SelectedDatasource = value;
				LoadQueryResults();
				Wizard.UpdateWizard();
				NotifyOfPropertyChange(() => SelectedDatasource);
				NotifyOfPropertyChange(() => SelectedDatasourceToolTip);
			}
		}

		public string FilterLayerText
		{
			get => Wizard.State.FilterLayerText;
			set
			{
				Wizard.State.FilterLayerText = value;
				UpdateFilteredDatasource();
				NotifyOfPropertyChange(() => FilterLayerText);
			}
		}

		public string SelectedDatasourceToolTip => SelectedDatasource?.ToolTip;

		public bool IsSelectLayer => WizardState.IsSelectLayer;

		public bool IsSelectTable => WizardState.IsSelectTable;

		public bool IsSelectJdbc => WizardState.IsSelectJdbc;

		/// <summary>
		/// Also the localisation key that UpdateSummary shows next to the datasource name.
		/// </summary>
		public string SelectedDatasourceType
		{
			get => WizardState.SelectedDatasourceType;
			set
			{
				// Written to the state before the reload, because LoadLayersOrJdbcTables branches
				// on the IsSelect flags read from that state.
				WizardState.SelectedDatasourceType = value;
				NotifyOfPropertyChange(() => IsSelectLayer);
				NotifyOfPropertyChange(() => IsSelectTable);
				NotifyOfPropertyChange(() => IsSelectJdbc);
				Wizard.UpdateWizard();
				SelectedTypeChanged();
			}
		}

		public XmlTreeViewModel LoadingTreeView => ((IntegrationWizard)Wizard)?.LoadingTreeview;

		internal IXmlElement GetOrCreateExternalApps()
		{
			BralemexSchemaSearchService bralemexSchemaSearchService = new BralemexSchemaSearchService();
			IXmlElement externalAppsFromSearchSesultOrCreateIfNotExisting = bralemexSchemaSearchService.GetExternalAppsFromSearchSesultOrCreateIfNotExisting(LoadingTreeView?.ProjectConfig.XmlModel, SelectedSearchResult?.Element);
			EventHelper.PublishElementAndParentChanged(externalAppsFromSearchSesultOrCreateIfNotExisting, LoadingTreeView?.ProjectConfig, Wizard.EventAggregator);
			return externalAppsFromSearchSesultOrCreateIfNotExisting;
		}

		/// <summary>
		/// Enabled only for a non-null parameter, which is cast to string and used as the type key.
		/// Each read of the property builds a new command.
		/// </summary>
		public DelegatedCommand RadioButtonCommand => new DelegatedCommand((object parameter) => parameter != null, (object parameter) => {
SelectedDatasourceType = (string)parameter; return System.Threading.Tasks.Task.FromResult<int>(0);
});

		private void SelectedTypeChanged()
		{
			LoadLayersOrJdbcTables();
		}

		/// <summary>
		/// Each tuple is (service URL, mapping element, layer element). JDBC tables get a null URL
		/// and the table element in both element slots, so Datasource derives both values from the
		/// table.
		/// </summary>
		public void LoadLayersOrJdbcTables()
		{
			List<Tuple<string, IXmlElement, IXmlElement>> layersOrTable = null;
			if (IsSelectLayer)
			{
				layersOrTable = new BralemexSchemaGisServicesService().GetAllLayersInMapping(ConfigurationProfile, ((IntegrationWizard)Wizard)?.LoadingTreeview?.ProjectConfig, true);
			}
			else if (IsSelectJdbc)
			{
				layersOrTable = (from t in new BralemexSchemaGisServicesService().GetAllJdbcTables(ConfigurationProfile, ((IntegrationWizard)Wizard)?.LoadingTreeview?.ProjectConfig, true)
					select new Tuple<string, IXmlElement, IXmlElement>(null, t, t)).ToList();
			}
			else
			{
				layersOrTable = new BralemexSchemaGisServicesService().GetAllTablesInMapping(ConfigurationProfile, ((IntegrationWizard)Wizard)?.LoadingTreeview?.ProjectConfig, true, null);
			}
			// The list is refilled on the UI thread asynchronously.
			Execute.BeginOnUIThread(delegate
			{
				WizardState.Datasources.Clear();
				layersOrTable.ForEach(delegate(Tuple<string, IXmlElement, IXmlElement> l)
				{
					WizardState.Datasources.Add(new Datasource(l.Item1, l.Item2, l.Item3));
				});
				// This assignment triggers LoadQueryResults, which queues the refill of the search
				// results.
				SelectedDatasource = WizardState.Datasources?.FirstOrDefault();
				UpdateFilteredDatasource();
				UpdatePage();
				// The baseline hash that IsPageStillValidAfterWizardClosed compares against later is
				// queued after the query lists queued above, so it is taken from the refilled lists.
				Execute.BeginOnUIThread(() => OriginalHashValue = CalculateHashValue());
			});
		}

		public void LoadQueryResults()
		{
			// Built on the calling thread; only the collection update is queued to the UI thread.
			// With no selected datasource, queryResults is null, the list is only cleared and the
			// selected result is left as it was.
			List<SearchResult> queryResults = new BralemexSchemaGisServicesService().GetQueryResultSubElement(SelectedDatasource?.Element)?.Select((IXmlElement q) => new SearchResult(q, ConfigurationProfile.ProjectLanguage))?.ToList();
			Execute.BeginOnUIThread(delegate
			{
				WizardState.SearchResults.Clear();
				if (queryResults != null)
				{
					queryResults.ForEach(delegate(SearchResult q)
					{
						WizardState.SearchResults.Add(q);
					});
					SelectedSearchResult = WizardState.SearchResults?.FirstOrDefault();
				}
			});
		}

		private void LoadIntegrationElements()
		{
			// Cleared first, so a result without an element leaves the list empty.
			WizardState.AllIntegrationElements.Clear();
			if (WizardState.SelectedSearchResult?.Element != null)
			{
				BralemexSchemaIntegrationService bralemexSchemaIntegrationService = new BralemexSchemaIntegrationService();
				bralemexSchemaIntegrationService.GetIntegrationsFromQuery(WizardState.SelectedSearchResult.Element).ForEach(delegate(IXmlElement e)
				{
					WizardState.AllIntegrationElements.Add(e);
				});
			}
		}

		private string CalculateHashValue()
		{
			// Results with InnerXml "a" and "b" plus one datasource "c" give "a$bc". The two joins
			// are joined with no separator between them.
			return string.Join("$", WizardState.SearchResults.Select((SearchResult s) => s.Element.InnerXml)) + string.Join("$", WizardState.Datasources.Select((Datasource s) => s.Element.InnerXml));
		}

		public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
		{
			// The setter already reloads through SelectedTypeChanged, and the next line queues a
			// second refill.
			SelectedDatasourceType = "INTEGRATION_WIZARD_QUERYRESULTS_LAYER";
			LoadLayersOrJdbcTables();
		}

		public override bool IsPageStillValidAfterWizardClosed()
		{
			return string.Equals(CalculateHashValue(), OriginalHashValue);
		}

		public override void UpdatePage()
		{
			NotifyOfPropertyChange(() => SearchResults);
			NotifyOfPropertyChange(() => Datasources);
			UpdateSummary();
			base.UpdatePage();
		}

		/// <summary>
		/// Filters by name, case-insensitively, on a substring; an empty filter keeps every
		/// datasource. For example, "ro" matches "Roads".
		/// </summary>
		public void UpdateFilteredDatasource()
		{
			Datasource oldDatasource = SelectedDatasource;
			FilteredDatasources.Clear();
			Datasources.Where((Datasource d) => string.IsNullOrEmpty(FilterLayerText) || d?.Name?.ToLower()?.Contains(FilterLayerText?.ToLower()) == true).ToList().ForEach(delegate(Datasource d)
			{
				FilteredDatasources.Add(d);
			});
			// Reassigning the datasource reloads its query results even if it is unchanged. If the
			// filter has hidden it, the first visible datasource is selected instead, or null when
			// none is visible.
			SelectedDatasource = oldDatasource;
			if (oldDatasource == null || !FilteredDatasources.Contains(oldDatasource))
			{
				SelectedDatasource = FilteredDatasources.FirstOrDefault();
			}
			NotifyOfPropertyChange(() => SelectedDatasource);
		}

		public override bool IsNextPageAllowed()
		{
			// The page never blocks moving to the next page.
			return true;
		}

		private void UpdateSummary()
		{
			// The chapter is removed first so that entries from an earlier selection do not
			// remain.
			Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_QUERYRESULTS_TITLE");
			// Shows, for example, "Roads (<localised type>)".
			Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_QUERYRESULTS_TITLE", "INTEGRATION_WIZARD_QUERYRESULTS_DATASOURCE_TEXT", (SelectedDatasource?.Name + " (" + GlobalisationHelper.LocaliseString(SelectedDatasourceType) + ")"));
			Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_QUERYRESULTS_TITLE", "INTEGRATION_WIZARD_QUERYRESULTS_SEARCHRESULT_TEXT", SelectedSearchResult?.Name);
		}
	}
}
