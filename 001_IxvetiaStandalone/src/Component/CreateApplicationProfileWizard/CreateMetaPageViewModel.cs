/*
 * A wizard page that collects the new profile's name, UI language, project language and WebOffice
 * project directory. Each setter follows the same steps: write the value to the shared wizard
 * state, set HasChanges, update this page's summary chapter, and call UpdateWizard so that
 * navigation is checked again. The file system and dialogs come from the shell of the owning
 * CreateApplicationProfileWizard. Moving on needs a non-empty name that matches no existing
 * profile, and a directory that ProjectConfigurationDatabase accepts.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.UndoRedo;
using Ixvetia.Standalone.Shared.Wizard;
using System.IO.Abstractions;
using Ixvetia.Shared;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.Helper;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    public class CreateMetaPageViewModel : WizardPageViewModel<WizardViewModel<CreateApplicationProfileWizardState>, CreateApplicationProfileWizardState>
    {
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META"); }
        }

        /// <summary>
        /// Works only when the owning wizard is a CreateApplicationProfileWizard that has been
        /// initialised; any other wizard type makes the cast throw.
        /// </summary>
        public virtual IFileSystem FileSystem
        {
            get { return ((CreateApplicationProfileWizard)this.Wizard).ShellView.FileSystem; }
        }
        public IFileDialogsService FileDialogsService
        {
            get { return ((CreateApplicationProfileWizard)this.Wizard).ShellView.FileDialogsService; }
        }

        public string ProfileName
        {
            get { return Wizard.State.NewProfileName; }
            set
            {
                // Invalid file-name characters are replaced before the name is stored, so the
                // getter and the summary both show the cleaned name.
                Wizard.State.NewProfileName = StringHelper.ReplaceInvalidFileNameCharacters(value);
                HasChanges = true;

                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META),
                    nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META_NAME), Wizard.State.NewProfileName);
                Wizard.UpdateWizard();
            }
        }

        public bool IsNameAlreadyExisting
        {            
            // Compares names in lower case, so "Test" clashes with an existing "test". A null name
            // is matched against the lower-cased profile names and is found only if one of them is
            // null.
            get { return Configuration.ConfigurationProfiles.Select((p) => p.ToLower()).Contains(this.ProfileName?.ToLower()); }
        }

        public List<string> Languages { get { return GlobalisationSettings.Instance.Languages; } }
        public List<string> ProjectLanguages { get { return Configuration.ProjectLanguages; } }

        public string Language
        {
            get
            {
                // The first read goes through the setter to apply the default, so merely reading
                // the value also sets HasChanges and writes the summary entry. If Languages is
                // empty, the stored value stays null and every read tries again.
                if (string.IsNullOrEmpty(Wizard.State.NewProfileLanguage))
                {
                    //default
                    Language = Languages.FirstOrDefault();
                }

                return Wizard.State.NewProfileLanguage;
            }
            set
            {
                Wizard.State.NewProfileLanguage = value;
                HasChanges = true;
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_LANGUAGE), Wizard.State.NewProfileLanguage);
                Wizard.UpdateWizard();
            }
        }

        public string ProjectLanguage
        {
            get
            {
                // Same defaulting-on-read as Language, using the first project language.
                if (string.IsNullOrEmpty(Wizard.State.NewProfileProjectLanguage))
                {
                    //default
                    ProjectLanguage = ProjectLanguages.FirstOrDefault();
                }

                return Wizard.State.NewProfileProjectLanguage;
            }
            set
            {
                Wizard.State.NewProfileProjectLanguage = value;
                HasChanges = true;
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META),
                                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_PROJECTLANGUAGE), Wizard.State.NewProfileProjectLanguage);
                Wizard.UpdateWizard();
            }
        }
        public string WebOfficeProjectDirectory
        {
            get
            {
                return Wizard.State.NewProfileProjectDirectory;
            }
            set
            {
                Wizard.State.NewProfileProjectDirectory = value;
                // The raw input is stored first and then replaced by the value that
                // TryToEnhanceWebOfficeProjectDirectoryPath returns for it.
                Wizard.State.NewProfileProjectDirectory = ProjectConfigurationDatabase.TryToEnhanceWebOfficeProjectDirectoryPath(FileSystem, Wizard.State.NewProfileProjectDirectory);
                HasChanges = true;
                Wizard.SetSummaryValue(this, nameof(GlobalisationKeyUndoRedo.CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META),
                    nameof(GlobalisationKeyUndoRedo.APPLICATION_SETTINGS_PROJECT_DIRECTORY), Wizard.State.NewProfileProjectDirectory);

                Wizard.UpdateWizard();
            }
        }
        public void ChangeProjectDirectory()
        {
            string projectDirectory = FileDialogsService.ChooseDirectoryDialog();

            // A null result from the dialog leaves the directory and the summary unchanged.
            if (projectDirectory != null)
            {
                WebOfficeProjectDirectory = projectDirectory;
            }
        }
        public bool IsApplicationSettingsWOProjectPathValid
        {
            get
            {
                // Evaluated on each read against the current directory, so UpdatePage must raise
                // its notification for the view to refresh.
                return ProjectConfigurationDatabase.IsPathContainingXSD(FileSystem, this.WebOfficeProjectDirectory);
            }            
        }

        public override bool IsNextPageAllowed()
        {
            return !string.IsNullOrEmpty(ProfileName) && !IsNameAlreadyExisting && IsApplicationSettingsWOProjectPathValid;
        }

        public override bool IsPageStillValidAfterWizardClosed() { return true; }
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed() { }
        /// <summary>
        /// Also notifies the two computed properties, which have no setter of their own to raise
        /// changes.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => ProfileName);
            NotifyOfPropertyChange(() => Language);
            NotifyOfPropertyChange(() => ProjectLanguage);
            NotifyOfPropertyChange(() => WebOfficeProjectDirectory);
            NotifyOfPropertyChange(() => IsApplicationSettingsWOProjectPathValid);
            NotifyOfPropertyChange(() => IsNameAlreadyExisting);
            base.UpdatePage();
        }
       
    }
}
