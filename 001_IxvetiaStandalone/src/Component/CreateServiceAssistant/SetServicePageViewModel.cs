/*
 * Assistant page where the user fills in the attributes of the service element just created. When
 * opened, it shows that element's ribbon menu and highlights a fixed list of connection-related
 * attribute names in the tree. If the element has disappeared, it warns and ends the assistant.
 * Next is allowed only while the assistant service reports no validation errors. The ArcGIS check
 * here decides whether the final map-view page is kept.
 */
using System.Collections.Generic;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    public class SetServicePageViewModel : AssistantPageViewModel
    {
        #region Properties

        #region Overrides of Screen

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_SET_SERVICE");

        #endregion

        #region Overrides of AssistantPageViewModel

        public string DescriptionText => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_SET_SERVICE_TEXT");

        public override GridLength PageHeight { get; } = new GridLength(205);

        /// <summary>
        /// Next stays disabled while any validation error is reported.
        /// </summary>
        public override bool IsNextPageAllowed => !HasValidationErrors;

        #region Overrides of AssistantPageViewModel

        /// <summary>
        /// Refreshes the validation flag and re-checks that the element exists each time the goal
        /// is tested; always false, so the user has to press Next.
        /// </summary>
        public override bool TestIsPageGoalReached()
        {
            UpdatePage();
            TestElementExists();
            return false;
        }

        #endregion

        public override bool IsNextPageVisible => true;

        public bool HasValidationErrors => Assistant.AssistantService.HasValidationErrors;

        /// <summary>
        /// Decides by the element's name and its parent's name; both are null when no service was
        /// created.
        /// </summary>
        public bool IsElementIsArcGisService => new BralemexSchemaGisServicesService().IsArcGisServiceElementsFromXml(Assistant.GetPage<CreateServicePageViewModel>()?.CreatedService?.Element?.Name, Assistant.GetPage<CreateServicePageViewModel>()?.CreatedService?.Element?.Parent?.Name);

        #endregion

        #endregion

        #region Widgets

        #endregion

        #region Methods

        #region Overrides of AssistantPageViewModel

        public override void Open(bool isReOpened)
        {
            ShowRibbonMenu(Assistant.GetPage<CreateServicePageViewModel>().PathNameToOpen);
            HighlightAttributes();
            // Checked after highlighting, so a missing element ends the assistant with the
            // warning.
            TestElementExists();
        }

        #endregion

        public void TestElementExists()
        {
            // A missing element, for example one deleted by the user in the meantime, shows a
            // warning and ends the assistant.
            if (Assistant.GetPage<CreateServicePageViewModel>()?.CreatedService?.Element == null)
            {
                AssistantService.NotificationService.ShowNotificationByMessageKey(NotificationType.Warning, "WIZARD_ADD_SERVICE_DELETED");
                Assistant.EndWizard();
            }
        }

        /// <summary>
        /// Only attributes whose names are in this list are highlighted, using the path and ribbon
        /// name chosen by the create page.
        /// </summary>
        public void HighlightAttributes() { Assistant.AssistantService.ShowElementInTree(Assistant.GetPage<CreateServicePageViewModel>()?.CreatedService?.Element, new List<string> {"token", "bing_map_type", "servicename", "server", "username", "usrname", "pwd", "service_copyright", "metadata_shortinfo", "metadata_baseurl", "url"}, true, true, Assistant.GetPage<CreateServicePageViewModel>().PathToOpen, Assistant.GetPage<CreateServicePageViewModel>().PathNameToOpen); }

        /// <summary>
        /// Refreshes the validation flag, which Next depends on.
        /// </summary>
        public override void UpdatePage() { NotifyOfPropertyChange(() => HasValidationErrors); }
        #endregion
    }
}
