/*
 * Wizard page for choosing the cleanup type through radio buttons. A single command receives the
 * button's key string as its parameter and dispatches to one of three setters. Each setter
 * configures the wizard through the concrete wizard view model and writes a localized summary
 * entry, and after any choice the page flags changes and refreshes the wizard. The page always
 * allows moving on, and IsProjectLoaded is re-announced on every page update.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    public class SelectTypeViewModel : WizardPageViewModel<WizardViewModel<UserManagementStagingCleanUpWizardState>,
        UserManagementStagingCleanUpWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE"); }
        }

        public bool IsProjectLoaded
        {
            get
            {
                // The cast to the concrete wizard type is needed to reach XmlTreeViewModel; a set
                // tree model means a project is loaded.
                return (Wizard as UserManagementStagingCleanUpWizardViewModel).XmlTreeViewModel != null;
            }
        }

        public DelegatedCommand RadioButtonCommand
        {
            get
            {
                // A new command is built on each read; it can execute for any non-null parameter.
                return new DelegatedCommand(
                    parameter => parameter != null,
                    parameter =>
                    {
                        var param = parameter as string;
                        // A non-string parameter becomes null after the cast and, like any unknown
                        // key, falls through to the map-service case.
                        switch (param)
                        {
                            case "USERMANAGMENT_CLEANUP_SELECT_TYPE_ALL_PROJECTS":
                                SetTypeOrphanedReferencesAllProjects();
                                break;
                            case "USERMANAGMENT_CLEANUP_SELECT_TYPE_CURRENT_PROJECT":
                                SetTypeOrphanedReferencesCurrentProjects();
                                break;
                            default:
                                SetTypeMapService();
                                break;
                        }

                        // UpdateWizard runs after the setters so that their changes to the wizard
                        // and its state are already in place.
                        HasChanges = true;
                        Wizard.UpdateWizard();

                        // The work is synchronous, so an already completed task is returned.
                        return Task.FromResult(0);
                    });
            }
        }

        private void SetTypeMapService()
        {
            (Wizard as UserManagementStagingCleanUpWizardViewModel).SetTypeMapService();
            // Unlike the other two setters, this one writes no cleanup type into WizardState.
            Wizard.SetSummaryValue(this, "USERMANAGMENT_CLEANUP_SELECT_TYPE", "USERMANAGMENT_CLEANUP_SELECT_TYPE", GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_MAPSERVICE"));
        }

        private void SetTypeOrphanedReferencesCurrentProjects()
        {
            (Wizard as UserManagementStagingCleanUpWizardViewModel).SetTypeOrphanedReferencesCurrentProjects();
            // Stored in the shared state so that later pages, such as the object-type page's
            // IsCleanAllProjects, see this choice.
            WizardState.UserManagementCleanUpType = UserManagementCleanUpType.CleanCurrentProject;
            Wizard.SetSummaryValue(this, "USERMANAGMENT_CLEANUP_SELECT_TYPE", "USERMANAGMENT_CLEANUP_SELECT_TYPE", GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_CURRENT_PROJECT"));
        }

        private void SetTypeOrphanedReferencesAllProjects()
        {
            (Wizard as UserManagementStagingCleanUpWizardViewModel).SetTypeOrphanedReferencesAllProjects();
            WizardState.UserManagementCleanUpType = UserManagementCleanUpType.CleanAllProjects;
            Wizard.SetSummaryValue(this, "USERMANAGMENT_CLEANUP_SELECT_TYPE", "USERMANAGMENT_CLEANUP_SELECT_TYPE", GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_ALL_PROJECTS"));
        }

        public override bool IsNextPageAllowed()
        {
            // Moving on is allowed even before any radio button has been chosen.
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
        }

        public override void UpdatePage()
        {
            // Its value depends on the wizard rather than on this page, so it is re-raised on each
            // update.
            NotifyOfPropertyChange(() => IsProjectLoaded);
            base.UpdatePage();
        }
    }
}
