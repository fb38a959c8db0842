/*
 * A wizard page for the WebOffice URL, the UM admin web URL and the admin password. Each setter
 * writes to the shared state, sets HasChanges, updates the summary and calls UpdateWizard. For the
 * password, the summary gets a check mark instead of the value. Moving on needs a URL and a
 * decrypted password that are both non-empty.
 */
using Caliburn.Micro;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.UndoRedo;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    public class CreateWebOfficeConnectionPageViewModel : WizardPageViewModel<WizardViewModel<CreateApplicationProfileWizardState>, CreateApplicationProfileWizardState>
    {
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_WEBOFFICE"); }
        }
        
        public string WebOfficeUrl
        {
            get { return Wizard.State.NewProfileWebOfficeUrl; }
            set
            {
                Wizard.State.NewProfileWebOfficeUrl = value;
                HasChanges = true;

                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_WEBOFFICE),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_WO_URL), Wizard.State.NewProfileWebOfficeUrl);
                Wizard.UpdateWizard();
            }
        }
        public string WebOfficeUrlUmAdminWeb
        {
            get { return Wizard.State.NewProfileWebOfficeUrlUmAdminWeb; }
            set
            {
                Wizard.State.NewProfileWebOfficeUrlUmAdminWeb = value;
                HasChanges = true;
                
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_WEBOFFICE),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_WO_UMAW_URL), Wizard.State.NewProfileWebOfficeUrlUmAdminWeb);
                Wizard.UpdateWizard();
            }
        }
        public string WebOfficePassword
        {
            get { return Wizard.State.NewProfileWebOfficePassword; }
            set
            {
                Wizard.State.NewProfileWebOfficePassword = value;
                HasChanges = true; 
                
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_WEBOFFICE) ,
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_WO_ADMIN_PASSWORD), "✓");

                Wizard.UpdateWizard();
            }
        }
        public bool IsPasswordEmpty
        {
            // Reads the decrypted form from the state rather than the stored password property.
            get { return string.IsNullOrEmpty(Wizard.State.NewProfileWebOfficePasswordDecrypted); }
        }
        /// <summary>
        /// Called with the password control's change event. Surrounding spaces are trimmed, so "
        /// abc " is stored as "abc" and a password of only spaces becomes empty, which blocks
        /// IsNextPageAllowed.
        /// </summary>
        public void SetApplicationSettingsWOAdminPassword(PasswordChangedEventArgs e)
        {
            WebOfficePassword = e.NewPassword.Trim();
        }
        
        public override bool IsNextPageAllowed()
        {
            // The UM admin web URL is optional; only the WebOffice URL and the password are
            // required.
            return !string.IsNullOrEmpty(WebOfficeUrl) && !IsPasswordEmpty;
        }

        public override bool IsPageStillValidAfterWizardClosed() { return true; }
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed() {}
        /// <summary>
        /// IsPasswordEmpty is computed, so it needs its own notification after the password
        /// changes.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => WebOfficeUrl);
            NotifyOfPropertyChange(() => WebOfficePassword);
            NotifyOfPropertyChange(() => IsPasswordEmpty);
            NotifyOfPropertyChange(() => WebOfficeUrlUmAdminWeb);
            base.UpdatePage();
        }
        
    }
}
