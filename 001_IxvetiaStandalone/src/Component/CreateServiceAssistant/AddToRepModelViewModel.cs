/*
 * Last page of the add-service assistant. It matters only when the created service is an ArcGIS
 * service. In that case, opening the page publishes an event that shows the map views as the
 * operation's target. For other services the goal test reports the page as already done. Both
 * opening the page and testing its goal first check that the created element still exists, which
 * can end the assistant.
 */
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    public class AddToRepModelViewModel : AssistantPageViewModel
    {
        #region Properties

        #region Overrides of Screen

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_TO_REPMODEL");

        #endregion

        #region Overrides of AssistantPageViewModel

        [GlobalisationUpdateScreenProperty] public string DescriptionText => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_TO_REPMODEL_TEXT");

        /// <summary>
        /// Fixed height of 185 units for this page's panel.
        /// </summary>
        public override GridLength PageHeight { get; } = new GridLength(185);

        public override bool IsNextPageAllowed => true;

        #region Overrides of AssistantPageViewModel

        /// <summary>
        /// The existence check runs first and may end the assistant with a warning; the result is
        /// true (page done) whenever the created element is not an ArcGIS service.
        /// </summary>
        public override bool TestIsPageGoalReached()
        {
            Assistant.GetPage<SetServicePageViewModel>().TestElementExists();
            return !Assistant.GetPage<SetServicePageViewModel>().IsElementIsArcGisService;
        }

        #endregion

        public override bool IsNextPageVisible => true;

        #endregion

        #region Widgets

        #endregion

        #endregion

        #region Methods

        #region Overrides of AssistantPageViewModel

        public override void Open(bool isReOpened)
        {
            if (Assistant.GetPage<SetServicePageViewModel>().IsElementIsArcGisService)
            {
                // Wraps the created service element as the single target so the map-view check
                // shows it as an intermediate result in the open project configuration.
                Assistant.EventAggregator.PublishOnCurrentThreadAsync(new Event<BaseCheckElementHandler>(new CheckElementHandlerSelectMapViews(() => new List<CheckElementServiceTargetElement> { new CheckElementServiceTargetElement(Assistant.GetPage<CreateServicePageViewModel>()?.CreatedService?.Element) }, null), EventType.ShowOperationTargetIntermediateResult, Assistant.AssistantService.ProjectConfig));
            }

            // Runs after the event so a service deleted meanwhile still ends the assistant with a
            // warning.
            Assistant.GetPage<SetServicePageViewModel>().TestElementExists();
        }

        #endregion

        /// <summary>
        /// Nothing on this page needs refreshing.
        /// </summary>
        public override void UpdatePage() { }
        #endregion
    }
}
