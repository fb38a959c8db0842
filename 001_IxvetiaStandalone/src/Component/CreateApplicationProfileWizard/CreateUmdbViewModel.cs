/*
 * A wizard page for user-management database synchronisation. It delegates its editing and
 * validation to the model of an UmdbSettingsViewModel. That model is a
 * CreateApplicationProfileUmdbSettingsService, built the first time the page opens from the
 * shell's UM connection, the wizard's notification and dialog services, the shared state, and two
 * callbacks: one sets HasChanges and the other updates the wizard. UpdatePage rebuilds this page's
 * summary chapter from the state fields that the model writes to.
 */
using Caliburn.Micro;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Services;
using Ixvetia.Standalone.Component.UmdbSettings;
using Ixvetia.Standalone.Shared.UndoRedo;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Shared.Enums;
using Ixvetia.Globalisation.Helper;
using System.IO.Abstractions;
using Ixvetia.Standalone.Shared.FileDialogs;
using System;
using Ixvetia.UmDb;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    public class CreateUmdbViewModel : WizardPageViewModel<WizardViewModel<CreateApplicationProfileWizardState>, CreateApplicationProfileWizardState>
    {
        /// <summary>
        /// Created once with the page and never replaced. WizardFinish reaches the model through
        /// this property to stop the UMDB connection.
        /// </summary>
        public UmdbSettingsViewModel UmdbSettingsViewModel { get; } = new UmdbSettingsViewModel();

        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB"); }
        }

        public virtual IFileSystem FileSystem
        {
            get { return ((CreateApplicationProfileWizard)this.Wizard).ShellView.FileSystem; }
        }
        public IFileDialogsService FileDialogsService
        {
            get { return ((CreateApplicationProfileWizard)this.Wizard).ShellView.FileDialogsService; }
        }
        public IUserManagementConnection UserManagementConnection
        {
            // Null when the shell has no UserManagementService.
            get { return ((CreateApplicationProfileWizard)this.Wizard).ShellView.UserManagementService?.ConnectionService; }
        }
                
        public Ixvetia.Shared.NotificationService.INotificationService NotificationService
        {
            get
            {
                return this.Wizard.NotificationService;
            }
        }
                             
        /// <summary>
        /// The property is never null because it is initialised and getter-only. When Model is
        /// still null, the comparison with false is false, so the page allows moving on. Only an
        /// explicit false from ValidateUMDBSettings blocks navigation.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            UmdbSettingsViewModel vm = UmdbSettingsViewModel;
            if (vm == null)
            {
                return true;
            }

            bool hasError = vm.Model?.ValidateUMDBSettings(false) == false;
            return !hasError;
        }

        public override bool IsPageStillValidAfterWizardClosed() { return true;}
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed() 
        {
            // The model receives Wizard.State directly, so its edits land in the same state that
            // SetNewProfile reads at finish.
            UmdbSettingsViewModel.Model = new CreateApplicationProfileUmdbSettingsService(UserManagementConnection, NotificationService, FileDialogsService, Wizard.State, 
                () =>
                {
                    HasChanges = true;
                },
                Wizard.UpdateWizard
                );

            NotifyOfPropertyChange(() => UmdbSettingsViewModel.Model);
        }
        
        public override void UpdatePage()
        {
            // Refreshes the model's properties from the state before the summary is rebuilt from
            // that state.
            UmdbSettingsViewModel?.Model?.UpdateProperties();

            // The chapter is cleared first, so entries that are skipped below, such as an emptied
            // database, username or password, do not keep values from an earlier update.
            Wizard.RemoveSummaryChaper(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB), false);
            // When synchronising is off, the chapter holds a single crossed-out entry.
            if (!Wizard.State.NewProfileUMIsSynchronise)
            {                
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_SYNCHRONISE), "🚫", false, true, true);
            }
            else
            {
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_SYNCHRONISE), "✓", false, true, true);

                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_DBTYPE), UmDbTypeHelper.UmDbTypeToString(Wizard.State.NewProfileSelectedUMDBTypeEnum), false, true, true);

                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_SERVER_FILE), Wizard.State.NewProfileUMServerFileOrTNS, false, true, true);

                // Shows the layers-over-HTTP flag as a check mark or a cross rather than as text.
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_SYNCHRONISE_LAYER_HTTP_SERVICES), Wizard.State.NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave ? "✓" : "🚫", false, true, true);

                if (!String.IsNullOrEmpty(Wizard.State.NewProfileUMDatabase))
                {
                    Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                        nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_DATABASE), Wizard.State.NewProfileUMDatabase, false, true, true);
                }
                if (!String.IsNullOrEmpty(Wizard.State.NewProfileUMUsername))
                {
                    Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                        nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_USERNAME), Wizard.State.NewProfileUMUsername, false, true, true);
                }

                // Only a check mark is shown when a UM password is set; the password itself never
                // goes into the summary.
                if (!String.IsNullOrEmpty(Wizard.State.NewProfileUMPassword))
                {
                    Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB),
                        nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_UM_PASSWORD), "✓", false, true, true);
                }                
            }
                                    
            base.UpdatePage();            
        }
        
    }
}
