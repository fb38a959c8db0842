/*
 * Backs the wizard page for project metadata: project id, project name, and optional username and
 * password. Each setter writes its value into Wizard.State, updates or removes the matching
 * summary row, marks the page changed and calls UpdateWizard. Setting the id also derives the
 * project file path and records whether a file with that id already exists in the project folder.
 * That record and the stored folder path are checked again in IsPageStillValidAfterWizardClosed
 * and NextPageOpened.
 */
using System.IO;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;

// ReSharper disable once CheckNamespace
namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class ProjectMetaPageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
    {
        public override string PageName => GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_META");

        /// <summary>
        /// True only when the project service exists and reports a schema older than 105; if the
        /// wizard is not a CreateProjectWizard, the result is null, and null == false gives false.
        /// </summary>
        public bool UseOldCrypto => (Wizard as CreateProjectWizard)?.ProjectService.IsSchema105OrNewer == false;

        public string ProjectID
        {
            get => Wizard.State.ProjectID;

            set
            {
                Wizard.State.ProjectID = value;
                // With WOProjectPath "C:\p" and id "abc" this gives "C:\p\abc.xml"; the folder is
                // stored as well, so a later change of the profile path can be detected.
                Wizard.State.ProjectFilePath = Path.Combine(Wizard.ConfigurationProfile.WOProjectPath, Wizard.State.ProjectID + ".xml");
                Wizard.State.ProjectDirectoryPath = Wizard.ConfigurationProfile.WOProjectPath;

                Wizard.SetSummaryValue(this,
                       "CREATE_PROJECT_WIZARD_META",
                       "CREATE_PROJECT_WIZARD_META_PROJECT_ID",
                       Wizard.State.ProjectID);

                // Snapshot of the existence check at entry time; IsPageStillValidAfterWizardClosed
                // compares it with a fresh check.
                Wizard.State.ProjectIdExistingLastTimeChecked = IsProjectIDAlreadyExisting;
                HasChanges = true;
                Wizard.UpdateWizard();
            }
        }

        /// <summary>
        /// Matches any file in the top folder whose name without extension equals the id with the
        /// default ordinal, case-sensitive comparison; "abc.xml" and "abc.bak" both match "abc",
        /// "ABC.xml" does not. A missing folder gives false.
        /// </summary>
        public bool IsProjectIDAlreadyExisting =>
            Directory.Exists(Wizard.ConfigurationProfile.WOProjectPath) &&
            Directory.GetFiles(Wizard.ConfigurationProfile.WOProjectPath)
                .Any(f => string.Equals(Path.GetFileNameWithoutExtension(f), Wizard.State.ProjectID));

        public string ProjectName
        {
            get => Wizard.State.ProjectName;
            set
            {
                Wizard.State.ProjectName = value;

                Wizard.SetSummaryValue(this,
                       "CREATE_PROJECT_WIZARD_META",
                       "CREATE_PROJECT_WIZARD_META_PROJECT_NAME",
                       Wizard.State.ProjectName);
                HasChanges = true;
                Wizard.UpdateWizard();
            }
        }

        public string Username
        {
            get => Wizard.State.Username;
            set
            {
                Wizard.State.Username = value;

                // An empty username removes its summary row instead of showing an empty value.
                if (string.IsNullOrEmpty(Wizard.State.Username))
                {
                    Wizard.RemoveSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_META",
                        "CREATE_PROJECT_WIZARD_META_CREDENTIALS_USERNAME");
                }
                else
                {
                    Wizard.SetSummaryValue(this,
                        "CREATE_PROJECT_WIZARD_META",
                        "CREATE_PROJECT_WIZARD_META_CREDENTIALS_USERNAME",
                        $"{Wizard.State.Username}");
                }
                HasChanges = true;
                Wizard.UpdateWizard();
            }
        }

        public bool IsPasswordEmpty => string.IsNullOrEmpty(Wizard.State.UnencryptedPassword);

        /// <summary>
        /// A username is required only once a password has been entered; with no password any
        /// username, including none, passes.
        /// </summary>
        public bool IsPasswordEmptyOrUsernameAlsoSet =>
            !string.IsNullOrEmpty(Username) || IsPasswordEmpty;

        public override bool IsNextPageAllowed()
        {
            return !string.IsNullOrEmpty(ProjectID) && !string.IsNullOrEmpty(ProjectName) && IsPasswordEmptyOrUsernameAlsoSet;
        }

        public void SetPassword(PasswordChangedEventArgs e)
        {
            // The stored password is trimmed, the unencrypted one is kept as entered, and only the
            // unencrypted one decides whether the summary row is shown.
            Wizard.State.Password = e.NewPassword.Trim();
            Wizard.State.UnencryptedPassword = e.NewUnencryptedPassword;

            if (string.IsNullOrEmpty(e.NewUnencryptedPassword))
            {
                Wizard.RemoveSummaryValue(this,
                    "CREATE_PROJECT_WIZARD_META",
                    "CREATE_PROJECT_WIZARD_META_CREDENTIALS_PASSWORD");
            }
            else
            {
                // The summary shows a localised marker, never the password itself.
                Wizard.SetSummaryValue(this,
                    "CREATE_PROJECT_WIZARD_META",
                    "CREATE_PROJECT_WIZARD_META_CREDENTIALS_PASSWORD",
                    GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_META_CREDENTIALS_PASSWORD_SET"));
            }

            HasChanges = true;
            Wizard.UpdateWizard();
        }

        /// <summary>
        /// The page becomes invalid when the project folder is gone, when a file with the id has
        /// appeared since the id was entered, or when the profile's project folder differs from the
        /// one stored with the id.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            if (!Directory.Exists(Wizard.ConfigurationProfile.WOProjectPath))
                return false;

            // project id is wrong
            if (!Wizard.State.ProjectIdExistingLastTimeChecked && IsProjectIDAlreadyExisting)
                return false;

            // project not valid anymore because the woa has changed?
            return string.Equals(Wizard.State.ProjectDirectoryPath,
                Wizard.ConfigurationProfile?.WOProjectPath);
        }

        public override void NextPageOpened()
        {
            // An id that already existed does not block the wizard; a warning is shown when moving
            // past the page.
            if (Wizard.State.ProjectIdExistingLastTimeChecked)
            {
                Wizard.NotificationService.ShowNotificationByMessage(Ixvetia.Shared.NotificationService.
                    NotificationType.Warning,
                    string.Format(GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_META_PROJECT_ALREADY_EXISTS"),
                        ProjectID));
            }

            base.NextPageOpened();
        }

        /// <summary>
        /// Every bound property is refreshed, because the state they read can change outside this
        /// page's setters.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => UseOldCrypto);

            NotifyOfPropertyChange(() => IsPasswordEmptyOrUsernameAlsoSet);
            NotifyOfPropertyChange(() => IsPasswordEmpty);
            NotifyOfPropertyChange(() => Username);
            NotifyOfPropertyChange(() => ProjectName);
            NotifyOfPropertyChange(() => ProjectID);
            NotifyOfPropertyChange(() => IsProjectIDAlreadyExisting);

            base.UpdatePage();
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
        }
    }
}
