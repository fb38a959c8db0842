/*
 * First page of the add-service assistant. It stores which service type the user picked as a
 * localisation key. The two Is-flags compare against that key, and any other value, null included,
 * leads the next page to the map collection section. The page never reports its goal as reached,
 * so moving on depends on Next.
 */
using System.Windows;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Standalone.Shared.Assistant;

namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    public class SelectServiceTypePageViewModel : AssistantPageViewModel
    {
        #region Properties

        #region Implementation of IScreen

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_SERVICE_TYPE");

        #endregion

        [GlobalisationUpdateScreenProperty] public string DescriptionText => GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_SERVICE_TEXT_TYPE");

        /// <summary>
        /// Star height lets this page fill the available space, unlike the fixed heights of the
        /// later pages.
        /// </summary>
        public override GridLength PageHeight => new GridLength(1, GridUnitType.Star);

        public override bool IsNextPageAllowed => true;

        public override bool IsNextPageVisible => true;

        /// <summary>
        /// No tree view is needed while choosing the type.
        /// </summary>
        public override bool IsWantsTreeView => false;

        /// <summary>
        /// Exact, case-sensitive key comparison; a null selection gives false.
        /// </summary>
        public bool IsSelectWfsService => string.Equals(SelectedServiceType, "RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_SERVICE_TYPE_WFS");

        public bool IsSelectJdbcService => string.Equals(SelectedServiceType, "RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_SERVICE_TYPE_JDBC");

        public string SelectedServiceType
        {
            get => _SelectedServiceType;
            set
            {
                // Every assignment refreshes the assistant and its pages, even when the value is
                // unchanged.
                _SelectedServiceType = value;
                Assistant.UpdateAssistantAndPages();
            }
        }

        /// <summary>
        /// A new command is built on each read; it can only run with a non-null parameter, which it
        /// casts to string as the selected type key.
        /// </summary>
        public DelegatedCommand RadioButtonCommand => new DelegatedCommand(parameter => parameter != null, parameter =>
        {
            SelectedServiceType = (string) parameter;
            return System.Threading.Tasks.Task.FromResult(0);
        });

        #endregion

        /// <summary>
        /// Backing field for SelectedServiceType; writing it directly skips the assistant refresh.
        /// </summary>
        public string _SelectedServiceType;

        #region Methods

        /// <summary>
        /// Always false, so this page is never skipped as completed.
        /// </summary>
        public override bool TestIsPageGoalReached() { return false; }

        public override void Open(bool isReOpened) { }

        public override void UpdatePage() { NotifyOfPropertyChange(() => DescriptionText); }

        #endregion
    }
}
