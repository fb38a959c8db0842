/*
 * Lets the add-layer assistant pick an existing map service and then choose which of its layers to
 * add. Open empties the layer list and subscribes once to the service selector's change event. It
 * then resets the selector with the project's schema, XML document, merged configuration and WCF
 * client instance ID. When a service is chosen, the handler stores the service, its loaded map and
 * the existing layer mapping on the AddLayerAssistantViewModel. It then rebuilds Layers on the UI
 * thread and refreshes the assistant. Next is enabled only when a service is stored and at least
 * one LayerElement is ticked.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Component.AddLayerAssistant.Model;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.UmDb;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Standalone.Component.Project;
using Caliburn.Micro;

namespace Ixvetia.Standalone.Component.AddLayerAssistant
{
    public class SelectLayersPageViewModel : AssistantPageViewModel
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_LAYER_SELECT");

        public SelectExistingMapServiceViewModel SelectExistingMapServiceViewModel { get; private set; } =
            new SelectExistingMapServiceViewModel();

        public ObservableCollection<LayerElement> Layers { get; set; } = new ObservableCollection<LayerElement>();

        public override GridLength PageHeight => new GridLength(1, GridUnitType.Star);

        /// <summary>
        /// This assumes Assistant is an AddLayerAssistantViewModel; otherwise the cast yields null
        /// and reading SelectedArcGisService throws. Example: with a service stored and 3 rows,
        /// none ticked, the count is 0 and the result is false; ticking one row makes it true.
        /// </summary>
        public override bool IsNextPageAllowed
        {
            get { 
                return (Assistant as AddLayerAssistantViewModel).SelectedArcGisService != null && 
                    Layers.Count(l => l.IsSelected) > 0;
            }
        }

        public override bool IsNextPageVisible => true;

        public override bool IsWantsTreeView => false;

        /// <summary>
        /// Always false, so the page never reports its goal as reached on its own.
        /// </summary>
        public override bool TestIsPageGoalReached()
        {
            return false;
        }

        public override void Open(bool isReOpened)
	    {
            // Clean up UI list so to dismiss confusion.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                () => Layers.Clear()
                );

            // Very important to remove event as this object sticks around for long.
            // Otherwise you will get hundreds of event calls.
		    SelectExistingMapServiceViewModel.SelectedServiceChanged -= SelectExistingMapServiceViewModel_SelectedServiceChanged;
		    SelectExistingMapServiceViewModel.SelectedServiceChanged += SelectExistingMapServiceViewModel_SelectedServiceChanged;
            
            // Reset config data as we need this to correctly refresh the tree each time we bring this screen up.
		    var syngergisSchema =
	            AssistantService?.ProjectConfig?.XsdModel;

		    var geoProjectDocumentRoot =
	            AssistantService?.ProjectConfig?.XmlModel?.XMLDocument;

            // The merged application configuration; any missing link in the null-conditional chain
            // makes this null instead of throwing.
            var geoProjectMergeRoot =
	            (Assistant as AddLayerAssistantViewModel)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()?.ProjectConfig;

            // The WCF HTTP service's instance ID, or null when the WCF HTTP service or its
            // connection manager is absent.
            var wcfClientProj = (Assistant as AddLayerAssistantViewModel)
			    .EsriConnectorProjectConnectionManager?
			    .WcfServerHttpService
			    ?.InstanceID;

            
            // WcfConnectionManager is read without null checks, so an
            // EsriConnectorProjectConnectionManager must exist when the page opens.
            SelectExistingMapServiceViewModel.Reset(
			    AssistantService.NotificationService,
			    AssistantService.ConfigurationProfile,
			    (Assistant as AddLayerAssistantViewModel)
			    .EsriConnectorProjectConnectionManager.WcfConnectionManager,
			    syngergisSchema,
                geoProjectDocumentRoot,
                geoProjectMergeRoot,
			    wcfClientProj);
        }

        /// <summary>
        /// The selection is stored on the assistant before the list is rebuilt, so
        /// IsNextPageAllowed and later pages see the new service, map and mapping.
        /// </summary>
        private void SelectExistingMapServiceViewModel_SelectedServiceChanged(ServiceInformationDto service, Map loadedMap, List<IXmlElement> existingLayerMapping)
	    {
	        (Assistant as AddLayerAssistantViewModel).SelectedArcGisService = service;
	        (Assistant as AddLayerAssistantViewModel).SelectedArcGisServiceLoadedMap = loadedMap;
            (Assistant as AddLayerAssistantViewModel).SelectedArcGisServiceExistingLayerMapping = existingLayerMapping;

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                // With a null service, the list is left as it was, but the stored service is null,
                // so Next stays disabled.
                if (service != null)
	            {
	                // Clean up UI list so to dismiss confusion.
                    Layers.Clear();

                    var bralemexLayerLayerGroupService = new BralemexSchemaLayerLayerGroupService();
	                bralemexLayerLayerGroupService.GetLayersFromLayerListByServiceId(
	                    AssistantService?.ProjectConfig?.XmlModel,
	                    service.ServiceId);

                    Map map = loadedMap;
                    // Annotation sub-layers and standalone tables are filtered out. Example: a map
                    // with 5 layers, one of them an annotation sub-layer and one a standalone
                    // table, gives 3 rows, each bound to the service's ServiceElement. A null map
                    // or null layer list adds nothing.
                    map?.Layers?.Where(l => !l.IsAnnotationSubLayer)?.Where(l =>!l.IsStandaloneTable)?.ToList()?
                        .ForEach(l => { Layers.Add(new LayerElement(this, service.ServiceElement, l)); });
                }
            });
	        // Refreshes all assistant pages so the Next state is re-evaluated against the newly
	        // stored service.
	        Assistant.UpdateAssistantAndPages();

        }

        public override void UpdatePage()
        {
           // Raising the change for IsNextPageAllowed makes bound controls read it again; this is
           // how a tick in a LayerElement reaches the Next button.
           NotifyOfPropertyChange(() => IsNextPageAllowed);
        }
    }
}
