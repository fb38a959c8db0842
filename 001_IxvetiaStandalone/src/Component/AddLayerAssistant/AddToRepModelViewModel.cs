/*
 * Last page of the add-layer wizard: it takes the layers ticked on the selection page and asks
 * other components, through an event, to select map views for them. Nothing is validated here, so
 * Next is always available.
 */
using Caliburn.Micro;
using System.Linq;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.AddLayerAssistant
{
    public class AddToRepModelViewModel : AssistantPageViewModel
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_TO_REPMODEL");

        [GlobalisationUpdateScreenProperty] public string DescriptionText => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_LAYER_TO_REPMODEL_TEXT");

        public override GridLength PageHeight => new GridLength(197);

        public override bool IsNextPageAllowed => true;

        /// <summary>
        /// Always false, so the page never reports its goal as reached; IsNextPageAllowed does not
        /// depend on this.
        /// </summary>
        public override bool TestIsPageGoalReached()
        {
            return false;
        }

        public override bool IsNextPageVisible => true;

        public override void Open(bool isReOpened)
        {
            var selectLayersPage = Assistant.GetPage<SelectLayersPageViewModel>();
            // Builds one check target per selected layer, holding its map service element, that
            // service's id attribute, the map loaded for the chosen service, and the layer.
            var checkElementServiceInTargetElement = selectLayersPage?.Layers?.Where(l => l.IsSelected)
                .Select(l => new CheckElementServiceTargetElementLayer(
                    l.MapService,
                    l.MapService.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE),
                    (Assistant as AddLayerAssistantViewModel).SelectedArcGisServiceLoadedMap,
                    l?.Layer)
                ).ToList();
            // Published each time the page opens, with two callbacks that close over the list
            // built above: one returns the targets, and the other tells whether a rep model uses
            // any selected service. For example, with selected services whose ids are A and B, a
            // rep model with a service element referencing B matches, while one whose references
            // are empty or only C does not. Ids are compared ordinally and case-sensitively.
            Assistant.EventAggregator.PublishOnCurrentThreadAsync(
                new Event<BaseCheckElementHandler>(
                    new CheckElementHandlerSelectMapViews(
                        () => checkElementServiceInTargetElement.OfType<CheckElementServiceTargetElement>().ToList(),
                        repmodel => new BralemexSchemaRepModelService().GetServiceElements(repmodel).Any(serviceElement =>
                        {
                            var serviceId = serviceElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
                            return !string.IsNullOrEmpty(serviceId) &&
                                   checkElementServiceInTargetElement.Any(c => string.Equals(c.MapServiceId, serviceId));
                        })
                    ), EventType.SelectServiceInMapViews, Assistant.AssistantService.ProjectConfig)
            );
        }

        public override void UpdatePage()
        {
            // do nothing
        }
    }
}
