/*
 * Assistant page where the user adds the new service element through the normal editing UI. When
 * opened, it picks a target section from the type chosen on the previous page: map collection by
 * default, otherwise WFS or database connections. It then shows that ribbon menu, highlights the
 * section in the tree and opens its context menu. Element events from the editor are received
 * through Handle. The element is recorded only when the event type matches the chosen section and
 * the event's project configuration is the one open in the assistant. Recording it is what
 * satisfies this page's goal.
 */
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    public class CreateServicePageViewModel : AssistantPageViewModel, IHandle<Event<XmlTreeModelElement>>
    {
        #region Properties

        #region Overrides of Screen

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_SERVICE");

        #endregion

        #region Overrides of AssistantPageViewModel

        /// <summary>
        /// ElementName is filled in Open, so the text shows the right element name only after the
        /// page has been opened.
        /// </summary>
        [GlobalisationUpdateScreenProperty] public string DescriptionText => string.Format(GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_SERVICE_TEXT"), ElementName);

        public override GridLength PageHeight { get; } = new GridLength(185);

        public override bool IsNextPageAllowed => true;

        /// <summary>
        /// The Next button is hidden here; whether the page is done comes from
        /// TestIsPageGoalReached, which needs CreatedService to be set.
        /// </summary>
        public override bool IsNextPageVisible => false;

        public string ElementName { get; private set; }

        #region Overrides of AssistantPageViewModel

        public override bool TestIsPageGoalReached()
        {
            if (CreatedService == null)
            {
                return false;
            }
            // Compares with false because a missing page yields null, which keeps the map-view
            // page; only a confirmed non-ArcGIS service removes it.
            if (Assistant.GetPage<SetServicePageViewModel>()?.IsElementIsArcGisService == false)
            {
                Assistant.RemovePage<AddToRepModelViewModel>();
            }
            return true;
        }

        #endregion

        public XmlTreeModelElement CreatedService { get; private set; }

        public string PathNameToOpen { get; set; }

        public string PathToOpen { get; set; }
        #endregion

        #endregion

        #region Methods

        #region Overrides of AssistantPageViewModel

        public override void Open(bool isReOpened)
        {
            // Defaults to the map collection section; the two checks below override it for WFS or
            // JDBC.
            PathNameToOpen = "RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION";
            PathToOpen = BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_MAPELEMENTS_MAPCOLLECTION;
            var elementsPath = BralemexSchemaConstants.ELEMENT_SEARCH_MAPCOLLECTION;

            if (Assistant.GetPage<SelectServiceTypePageViewModel>().IsSelectWfsService)
            {
                PathNameToOpen = "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_WFS";
                PathToOpen = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_WFC_SERVICES;
                // The WFS search path combines the services element and its list element,
                // separated by a slash.
                elementsPath = BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICES + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE_LIST;
            }
            if (Assistant.GetPage<SelectServiceTypePageViewModel>().IsSelectJdbcService)
            {
                PathNameToOpen = "RIBBONBAR_EDIT_TAB_COMMON_GROUP_DBCONNECTIONS";
                PathToOpen = BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_DBCONNECTS;
                elementsPath = BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECTS;
            }

            // Reopening the page forgets any element recorded earlier, so the goal has to be
            // reached again.
            CreatedService = null;
            ShowRibbonMenu(PathNameToOpen);
            ElementName = Assistant.AssistantService.GetElementName(elementsPath);
            Assistant.AssistantService.HighlightElementInTree(PathToOpen, new List<string>(), true, false, PathToOpen, PathNameToOpen);
            // Opens the context menu of the target section so the user can add the element from
            // there.
            Assistant.AssistantService.OpenContextMenu(elementsPath, new List<string> { });
        }

        #endregion

        public override void UpdatePage() { NotifyOfPropertyChange(() => DescriptionText); }

        /// <summary>
        /// Async entry point for the event aggregator; it runs the synchronous handler and
        /// completes at once.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(Event<XmlTreeModelElement> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }
        /// <summary>
        /// Each event type pairs with one section: for example, after choosing WFS a
        /// SelectedAttributesChanged event is ignored, and only RibbonbarEditTabExternsAddWfs from
        /// the open project configuration sets CreatedService.
        /// </summary>
        public void Handle(Event<XmlTreeModelElement> message)
        {
            if (message.EventType == EventType.SelectedAttributesChanged)
            {
                if (string.Equals(PathNameToOpen, "RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION") && Assistant.AssistantService.IsOpenProjectConfiguration(message.ProjectConfiguration)) { CreatedService = message.Data; }
            }
            if (message.EventType == EventType.RibbonbarEditTabExternsAddWfs)
            {
                if (string.Equals(PathNameToOpen, "RIBBONBAR_EDIT_TAB_EXTERN_GROUP_WFS") && Assistant.AssistantService.IsOpenProjectConfiguration(message.ProjectConfiguration)) { CreatedService = message.Data; }
            }
            if (message.EventType == EventType.RibbonbarEditTabCommonsAddDbConnect)
            {
                if (string.Equals(PathNameToOpen, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_DBCONNECTIONS") && Assistant.AssistantService.IsOpenProjectConfiguration(message.ProjectConfiguration)) { CreatedService = message.Data; }
            }
        }
        #endregion
    }
}
