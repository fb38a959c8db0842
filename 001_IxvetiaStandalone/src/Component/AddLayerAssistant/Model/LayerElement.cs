/*
 * Wraps one layer of a map service as a selectable row on the layer-selection page, keeping the
 * parent page, the service's XML element and the layer itself. Every change to IsSelected raises a
 * property change for the view and then asks the parent page's assistant to refresh its pages, so
 * that the page's Next check, which counts selected rows, is evaluated again.
 */
using System;
using System.ComponentModel;
using Ixvetia.ArcGisApi.Model;
using System.ComponentModel.DataAnnotations;
using Caliburn.Micro;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.Standalone.Component.AddLayerAssistant.Model
{
	public class LayerElement : GlobalisedScreen
	{
		/// <summary>
		/// Do not use this screen property directly.
		/// </summary>
		private SelectLayersPageViewModel _SelectLayersPageViewModel;		
		/// <summary>
		/// Do not use this screen property directly.
		/// </summary>
		public bool _IsSelected;
		
		public BaseLayer Layer { get; set; }

		/// <summary>
		/// The parent page must not be null, because the IsSelected setter reaches through it to
		/// the assistant on every change.
		/// </summary>
		public LayerElement(SelectLayersPageViewModel parentViewModel, IXmlElement mapService, BaseLayer layer)
		{
			_SelectLayersPageViewModel = parentViewModel;
			MapService = mapService;
			Layer = layer;
		}

		// -------------------------------------------------------------------
		// propertys
		// -------------------------------------------------------------------
		public string LayerIdentifier
		{
			// Yields null when no layer was given, instead of throwing.
			get { return Layer?.LayerIdentifier; }
		}

        public IXmlElement MapService { get; set; }

		public Boolean IsSelected 
		{
			get { return _IsSelected; }
			set 
			{ 
				_IsSelected = value; 
				NotifyOfPropertyChange(() => IsSelected); 
				// This runs after the notification, so by the time the assistant refreshes, the
				// new selection is already stored in _IsSelected.
				_SelectLayersPageViewModel.Assistant.UpdateAssistantAndPages();
			}
		}
	
	}

}
