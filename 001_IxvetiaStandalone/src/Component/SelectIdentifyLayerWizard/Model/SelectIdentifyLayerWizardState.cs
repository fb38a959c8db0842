using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared.Enums;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model
{
    /// <summary>
    ///     SelectIdentifyLayer wizard state
    /// </summary>
    public class SelectIdentifyLayerWizardState : WizardState
    {
        /// <summary>
        /// Gets the selected ArcGIS service.
        /// </summary>
        /// <value>
        /// The selected ArcGIS service.
        /// </value>
        public ServiceInformationDto SelectedArcGisService { get; internal set; }
        
        /// <summary>
        /// Gets the selected ArcGIS service loaded map.
        /// </summary>
        /// <value>
        /// The selected ArcGIS service loaded map.
        /// </value>
        public Map SelectedArcGisServiceLoadedMap { get; internal set; }
        
        /// <summary>
        /// Gets the selected ArcGIS service existing layer mapping.
        /// </summary>
        /// <value>
        /// The selected ArcGIS service existing layer mapping.
        /// </value>
        public List<IXmlElement> SelectedArcGisServiceExistingLayerMapping { get; internal set; }
        
        /// <summary>
        /// Gets the layers.
        /// </summary>
        /// <value>
        /// The layers.
        /// </value>
        public ObservableCollection<LayerElement> Layers { get; } = new ObservableCollection<LayerElement>();

        /// <summary>
        /// Gets the filtered layers.
        /// </summary>
        /// <value>
        /// The filtered layers.
        /// </value>
        public ObservableCollection<LayerElement> FilteredLayers { get; } = new ObservableCollection<LayerElement>();

        /// <summary>
        /// Gets or sets the filter layer text.
        /// </summary>
        /// <value>
        /// The filter layer text.
        /// </value>
        public string FilterLayerText
        {
            get => _FilterLayerText;
            set
            {
                _FilterLayerText = value;
                // Every assignment rebuilds FilteredLayers, even when the text is unchanged.
                UpdateFilteredLayers();
            }
        }

        /// <summary>
        /// Gets the original hash value.
        /// </summary>
        /// <value>
        /// The original hash value.
        /// </value>
        public string OriginalHashValue { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is all search possible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is all search possible; otherwise, <c>false</c>.
        /// </value>
        public bool IsAllSearchPossible
        {
            // Reads true when FilteredLayers is empty, because All over no items is true.
            get => FilteredLayers.All(sr => sr.IsSearchPossible);
            set
            {
                // The setter ignores the value it is given and toggles instead: if every filtered
                // layer can search, all are turned off; otherwise all are turned on. Only layers
                // passing the current filter are affected.
                if (IsAllSearchPossible)
                {
                    // ToList takes a copy so the per-layer setters run over a fixed snapshot of
                    // the list.
                    FilteredLayers.ToList().ForEach(f => f.IsSearchPossible = false);
                }
                else if (IsAllSearchPossible == false)
                {
                    FilteredLayers.ToList().ForEach(f => f.IsSearchPossible = true);
                }

                NotifyOfPropertyChange(() => IsAllSearchPossible);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is all identify select possible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is all identify select possible; otherwise, <c>false</c>.
        /// </value>
        public bool IsAllIdentifySelectPossible
        {
            get => FilteredLayers.All(sr => sr.IsIdentifySelectPossible);
            set
            {
                // Same toggle rule as IsAllSearchPossible: the assigned value is ignored and only
                // filtered layers change.
                if (IsAllIdentifySelectPossible)
                {
                    FilteredLayers.ToList().ForEach(f => f.IsIdentifySelectPossible = false);
                }
                else if (IsAllIdentifySelectPossible == false)
                {
                    FilteredLayers.ToList().ForEach(f => f.IsIdentifySelectPossible = true);
                }

                NotifyOfPropertyChange(() => IsAllIdentifySelectPossible);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is WFS map.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is WFS map; otherwise, <c>false</c>.
        /// </value>
        public bool IsWfsMap => SelectedArcGisServiceLoadedMap?.MapType == MapType.WfsMap;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is all map tip set.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is all map tip set; otherwise, <c>false</c>.
        /// </value>
        public bool IsAllMapTipSet
        {
            get => FilteredLayers.All(sr => sr.IsMapTipSet);
            set
            {
                // Same toggle rule as IsAllSearchPossible: the assigned value is ignored and only
                // filtered layers change.
                if (IsAllMapTipSet)
                {
                    FilteredLayers.ToList().ForEach(f => f.IsMapTipSet = false);
                }
                else if (IsAllMapTipSet == false)
                {
                    FilteredLayers.ToList().ForEach(f => f.IsMapTipSet = true);
                }

                NotifyOfPropertyChange(() => IsAllMapTipSet);
            }
        }
        public string _FilterLayerText;


        /// <summary>
        /// Updates the filtered layers.
        /// </summary>
        public void UpdateFilteredLayers()
        {
            // Update Filter list
            FilteredLayers.Clear();
            // Matching is a case-insensitive substring test on LayerID. The filter text is trimmed
            // but layer IDs are not, and layers with a null LayerID are excluded whenever a filter
            // is set. With no filter every layer is kept, in the order of Layers.
            Layers.Where(l =>
                {
                    if (string.IsNullOrEmpty(FilterLayerText) == false)
                    {
                        return l.LayerID?.ToLower().Contains(FilterLayerText?.ToLower().Trim()) == true;
                    }
                    
                    return true;
                })
                .ToList().ForEach(l => { FilteredLayers.Add(l); });

            // The "all" flags are computed from FilteredLayers, so they must be re-announced after
            // each rebuild.
            NotifyOfPropertyChange(() => IsAllIdentifySelectPossible);
            NotifyOfPropertyChange(() => IsAllMapTipSet);
            NotifyOfPropertyChange(() => IsAllSearchPossible);
        }
    }
}
