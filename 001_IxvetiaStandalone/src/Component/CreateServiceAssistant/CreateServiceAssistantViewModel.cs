/*
 * Assistant that guides adding a service to the open project configuration. Its pages run in
 * order: choose a type, create the element, set its attributes, and optionally add it to map
 * views. It keeps the tree view it was opened from. On finish, it runs the tree's element checks,
 * shows the matching ribbon menu and selects the created service.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Assistant;

namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    public class CreateServiceAssistantViewModel : AssistantViewModel
    {



        #region Properties

        #region Implementation of IAssistantViewModel

        public override string AssistantName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_SERVICE");

        #endregion

        /// <summary>
        /// Tree view the assistant was opened from; its configuration profile is used for opening,
        /// and its services are used on finish and cancel.
        /// </summary>
        public XmlTreeViewModel LoadingTreeview { get; private set; }
        #endregion

        #region Methods

        #region Overrides of AssistantViewModel

        /// <summary>
        /// The order of AddPage calls is the page order; CreateServicePageViewModel may later
        /// remove the last page for services that are not ArcGIS.
        /// </summary>
        public override void AddPages()
        {
            AddPage(new SelectServiceTypePageViewModel());
            AddPage(new CreateServicePageViewModel());
            AddPage(new SetServicePageViewModel());
            AddPage(new AddToRepModelViewModel());
        }

        #endregion

        internal void Open(XmlTreeViewModel loadingTreeview, AssistantFunctionService assistantFunctionService)
        {
            LoadingTreeview = loadingTreeview;
            // The profile is taken from the tree view and passes null when no tree view is given.
            Open(loadingTreeview?.ConfigurationProfile, assistantFunctionService);
        }

        #region Overrides of AssistantViewModel

        public override bool WizardFinished()
        {
            if (LoadingTreeview != null)
            {
                // If the pending element checks do not succeed, finishing is refused and the
                // assistant stays open.
                if (LoadingTreeview.CheckElementsService.DoAction() == false) { return false; }

                ShowRibbonMenu(GetPage<CreateServicePageViewModel>().PathNameToOpen);

                // Selects the newly created service in the tree so its attributes are shown after
                // the assistant closes.
                LoadingTreeview.XmlTreeViewSelectionElementAttributesService.OnSelectedItemChangedAsync(GetPage<CreateServicePageViewModel>()?.CreatedService);
                return true;
            }
            // Without a tree view, finishing is always refused.
            return false;
        }

        /// <summary>
        /// Discards any checking state the assistant left on the tree view.
        /// </summary>
        public override void WizardEndedOrCancled() { LoadingTreeview.CheckElementsService.ClearChecking(); }

        #endregion

        #endregion
    }
}
