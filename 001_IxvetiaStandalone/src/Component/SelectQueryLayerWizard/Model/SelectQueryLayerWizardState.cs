/*
 * Shared state for the query layer wizard. It holds the chosen service, its loaded map and
 * existing layer mapping, the full Layers list, search categories and a hash. FilteredLayers is a
 * derived view that UpdateFilteredLayers rebuilds, and setting FilterLayerText triggers that
 * rebuild. Layers marked to show search results take priority over the text filter.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
    public class SelectQueryLayerWizardState : WizardState
    {
        /// <summary>
        /// Writing this field directly skips the rebuild that the FilterLayerText setter performs.
        /// </summary>
        public string _FilterLayerText;

        public ServiceInformationDto SelectedArcGisService
        {
            get;
            internal set;
        }

        public Map SelectedArcGisServiceLoadedMap
        {
            get;
            internal set;
        }

        public List<IXmlElement> SelectedArcGisServiceExistingLayerMapping 
        {
            get;
            internal set;
        }

        public bool IsWfsMap
        {
            get
            {
                // Without a loaded map, neither map type flag can be true.
                if (SelectedArcGisServiceLoadedMap == null)
                {
                    return false;
                }

                return SelectedArcGisServiceLoadedMap.MapType == MapType.WfsMap;
            }
        }

        public bool IsJdbcMap
        {
            get
            {
                if (SelectedArcGisServiceLoadedMap == null)
                {
                    return false;
                }

                return SelectedArcGisServiceLoadedMap.MapType == MapType.JdbcTableMap;
            }
        }

        public ObservableCollection<LayerElement> Layers { get; } = new ObservableCollection<LayerElement>();

        /// <summary>
        /// Starts as true until set otherwise within the assembly.
        /// </summary>
        public bool IsAddAsLayer { get; internal set; } = true;

        public bool IsShowAllLayers
        {
            get
            {
                // True when no layer has IsShowSearchResults, which includes an empty list.
                return !Layers.Any(l => l.IsShowSearchResults);
            }


        }

        public ObservableCollection<LayerElement> FilteredLayers { get; } = new ObservableCollection<LayerElement>();

        public string FilterLayerText
        {
            get
            {
                return _FilterLayerText;
            }
            set
            {
                this._FilterLayerText = value;
                this.UpdateFilteredLayers();
            }
        }

        /// <summary>
        /// Rule: if any layer shows search results, only those layers are listed; otherwise the
        /// text filter applies. For example, filter "  Road " becomes "road", so "MainRoads" is
        /// kept. A whitespace-only filter trims to "" and keeps every layer whose LayerID is not
        /// null.
        /// </summary>
        public void UpdateFilteredLayers()
        {
            // Cleared first because the view is rebuilt in full each time.
            FilteredLayers.Clear();

            if (!IsShowAllLayers)
            {
                Layers
                  .Where(l => l.IsShowSearchResults)
                  .ToList()
                  .ForEach(l =>
                  {
                      FilteredLayers.Add(l);
                  });
            }

            else
            {
                Layers
                   .Where(l =>
                       string.IsNullOrEmpty(FilterLayerText) ||
                       (l.LayerID?.ToLower()?.Contains(FilterLayerText?.ToLower()?.Trim()) == true))
                   .ToList()
                   .ForEach(l =>
                   {
                       FilteredLayers.Add(l);
                   });
            }

            // IsShowAllLayers depends on Layers, so it is re-announced after every rebuild.
            NotifyOfPropertyChange(() => IsShowAllLayers);
        }

        public ObservableCollection<SearchCategory> SearchCategories { get; } = new ObservableCollection<SearchCategory>();

        public List<string> GetSearchCategoryChanges()
        {
            // New categories are those with no ExistingElement; null entries are skipped and only
            // their names are returned.
            return SearchCategories
                .Where(s => s != null && s.ExistingElement == null)
                .Select(s => s.SearchCategoryName)
                .ToList();
        }

        public string OriginalHashValue
        {
            get;
            internal set;
        }
    }
}
