/*
 * Runs a wizard that makes a new configuration profile, either from values typed in or by
 * importing profiles from a list of checked items. The first page goes in at index -1 and the
 * summary page goes last. SetCreatePages and SetImportPages then swap the pages placed before the
 * summary and drop the summary chapters of the other path. Every page reads and writes one shared
 * CreateApplicationProfileWizardState. WizardFinish turns that state into saved profiles and asks
 * the shell to load one. Open and close events go out through the event aggregator.
 */
using System.Linq;
using Caliburn.Micro;
using Newtonsoft.Json;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.UndoRedo;
using Ixvetia.Standalone.Shell;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    public class CreateApplicationProfileWizard: WizardViewModel<CreateApplicationProfileWizardState>
    {
        
        /// <summary>
        /// Starts as Configuration.IsNoProfileHaveBeenExistingWhenLoading, so the wizard begins
        /// shown when no profile existed at load.
        /// </summary>
        private bool _IsWizardShown = Configuration.IsNoProfileHaveBeenExistingWhenLoading;
        public override bool IsShowWizardName
        {
            get { return false; }
        }

        public override bool IsMustCloseWhenProjectClosed
        {
            get { return false; }
        }

        public override string WizardName
        {
            get { return GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_NEW"); }
        }

        public bool IsWizardShown
        {
            get { return _IsWizardShown; }
            // Setting true runs Opened again only after a cancel, then publishes the opened event.
            // Setting false only raises the change notification.
            set
            {
                _IsWizardShown = value;
                this.NotifyOfPropertyChange(() => IsWizardShown);

                if (_IsWizardShown)
                {
                    //first time wizard is cancled, doesnt require already existing first time
                    if (this.IsCancled)
                    {
                        this.Opened();
                    }
                    this.EventAggregator.PublishOnUiThreadSupportTesting(new Event(EventType.ConfigurationProfileIsWizardOpened, null, this.ProjectViewModel));
                }

            }
        }
        /// <summary>
        /// True only while the wizard is shown, has not been cancelled, and no profile existed when
        /// loading.
        /// </summary>
        public bool IsWizardShownAndNoProfileHaveBeenExistingWhenLoading
        {
            get { return IsWizardShown && !IsCancled && Configuration.IsNoProfileHaveBeenExistingWhenLoading; }
        }

        public ProjectViewModel ProjectViewModel { get; private set; }
        public IShellViewModel ShellView { get; private set; }
        /// <summary>
        /// Stores the shell and project before the base initialise. Pages reach FileSystem, dialogs
        /// and the UM connection by casting Wizard to this type and reading ShellView, so these
        /// references must be set first.
        /// </summary>
        public void Initialise(IShellViewModel shellView, ProjectViewModel projectViewModel)
        {
            this.ProjectViewModel = projectViewModel;
            this.ShellView = shellView;
            this.Initialise();
        }

        /// <summary>
        /// The summary page is added before SetCreatePages, so the create pages that
        /// AddPageBeforeLast inserts end up ahead of it. The wizard therefore starts on the create
        /// path.
        /// </summary>
        public override void AddPages()
        {
            this.AddPage(new SelectCreateOrImportPageViewModel(), -1);
            this.AddSummaryPage();

            SetCreatePages();
        }
        
        /// <summary>
        /// Removes the import page and adds fresh create pages each time it runs. The new UMDB page
        /// is kept in _CreateUmdbViewModel so that WizardFinish can stop its connection.
        /// </summary>
        public void SetCreatePages()
        {
            this.RemovePage(typeof(ImportPageViewModel));

            this.AddPageBeforeLast(new CreateMetaPageViewModel());
            this.AddPageBeforeLast(new CreateWebOfficeConnectionPageViewModel());
            _CreateUmdbViewModel = new CreateUmdbViewModel();
            this.AddPageBeforeLast(_CreateUmdbViewModel);

            this.RemoveSummaryChaper(this, "CREATE_APPLICATIONPROFILE_WIZARD_IMPORT");
        }
        public void SetImportPages()
        {
            this.RemovePage(typeof(CreateMetaPageViewModel));
            this.RemovePage(typeof(CreateWebOfficeConnectionPageViewModel));
            this.RemovePage(typeof(CreateUmdbViewModel));
            // Cleared so that WizardFinish does not stop the connection of a page that is no
            // longer in the wizard.
            _CreateUmdbViewModel = null;

            this.AddPageBeforeLast(new ImportPageViewModel());

            this.RemoveSummaryChaper(this, "CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_META");
            this.RemoveSummaryChaper(this, "CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_WEBOFFICE");
            this.RemoveSummaryChaper(this, "CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE_NEW_UMDB");
        }
        
        /// <summary>
        /// Hides the wizard before the base cancel runs. The closed event is published only after
        /// the base cancel has finished.
        /// </summary>
        public override void CancelWizard()
        {
            this.IsWizardShown = false;
            this.NotifyOfPropertyChange(() => IsWizardShown);
            base.CancelWizard();
            this.EventAggregator.PublishOnUiThreadSupportTesting(new Event(EventType.ConfigurationProfileIsWizardClosed, null, this.ProjectViewModel));
        }

        /// <summary>
        /// The import flag in the state picks the path. A null result returns false and nothing
        /// else happens: no connection stop, no shell change and no events. On the import path this
        /// occurs when a checked name already exists or nothing is checked.
        /// </summary>
        public override bool WizardFinish()
        {
            ConfigurationProfile profileToChoose = null;
            if (this.State.IsImportSet)
            {
                profileToChoose = SetImportedProfiles();
            }
            else
            {
                //Build New Profile
                profileToChoose = SetNewProfile();
            }
            if (profileToChoose == null)
            {
                return false;
            }

            // Only the create path has a UMDB page. Each null-conditional step skips the stop when
            // the page, its view model or its model is missing.
            _CreateUmdbViewModel?.UmdbSettingsViewModel?.Model?.ApplicationSettingsStopUMDBConnection();

            // The shell switches to the new profile only when the project already has a profile
            // loaded.
            if (profileToChoose != null && this.ProjectViewModel.ConfigurationProfile != null)
            {
                ShellView.SelectedConfigurationProfileName = profileToChoose.Name;                                                
                ShellView.ApplicationSettingsLoadProfile();
                _ = ShellView.ApplicationSettingsWOProjectPath;
            }

            // Marks the project dirty before announcing that the wizard has closed.
            this.EventAggregator.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectIsDirty, null, null));
            this.EventAggregator.PublishOnUiThreadSupportTesting(new Event(EventType.ConfigurationProfileIsWizardClosed, null, this.ProjectViewModel));

            return true;
        }

        /// <summary>
        /// Holds the UMDB page of the current create path, or null on the import path.
        /// </summary>
        private CreateUmdbViewModel _CreateUmdbViewModel;
        /// <summary>
        /// All-or-nothing on name clashes: one checked item whose name already exists aborts the
        /// method before any profile is saved. Otherwise each checked item is saved, and the first
        /// becomes the result. Example: A (checked), B (unchecked), C (checked) saves A and C and
        /// returns A. With isSaved false the profiles are built but not saved.
        /// </summary>
        public Ixvetia.Shared.ConfigurationProfile SetImportedProfiles(bool isSaved = true)
        {
            Ixvetia.Shared.ConfigurationProfile profileToChoose = null;
            if (State.WebOfficeAuthorImportItems.Any(profile => profile.IsChecked && profile.IsNameAlreadyExisting))
            {
                return null;
            }

            State.WebOfficeAuthorImportItems
                .Where(profile => profile.IsChecked && !profile.IsNameAlreadyExisting)
                .ToList()
                .ForEach((profile) =>
                {
                    //for decrpytion issues with JSON, a new Object of type ConfigurationProfile must be created
                    ConfigurationProfile configurationProfile = JsonConvert.DeserializeObject<ConfigurationProfile>(JsonConvert.SerializeObject(profile));
                    configurationProfile.Name = profile.Name; //# Profile name excluded from deserializing
                    
                    if(profileToChoose == null) //use first
                    {
                        profileToChoose = configurationProfile;
                    }
                    
                    if (isSaved)
                    {
                        Configuration.SaveConfigurationProfile(configurationProfile);
                    }

                });

            return profileToChoose;
        }
        /// <summary>
        /// Converts the chosen language names to codes through Configuration and
        /// GlobalisationSettings. UM fields are copied only when synchronising is on. When it is
        /// off, IsUMSynchronised is false and the UM fields keep whatever the empty-JSON
        /// deserialisation produced. The name is not checked here; that check happens in the meta
        /// page's IsNextPageAllowed.
        /// </summary>
        public Ixvetia.Shared.ConfigurationProfile SetNewProfile(bool isSaved = true)
        {

            //for decrpytion issues with JSON, a new Object must be created as a "deciptable" object type is in a constructor
            ConfigurationProfile configurationProfile = JsonConvert.DeserializeObject<ConfigurationProfile>("{}");
            configurationProfile.Name = State.NewProfileName;
            configurationProfile.ProjectLanguage = Configuration.GetProjectLanguageCode(State.NewProfileProjectLanguage);
            configurationProfile.Language = GlobalisationSettings.Instance.GetLanguageCode(State.NewProfileLanguage);
            configurationProfile.WOProjectPath = State.NewProfileProjectDirectory;

            configurationProfile.WOUrl = State.NewProfileWebOfficeUrl;
            configurationProfile.WOAdminPassword = State.NewProfileWebOfficePassword;
            configurationProfile.WOUMAdminWebUrl = State.NewProfileWebOfficeUrlUmAdminWeb;
            configurationProfile.IsUMSynchronised = false;

            if (State.NewProfileUMIsSynchronise)
            {
                configurationProfile.IsUMSynchronised = true;
                configurationProfile.UMDBTypeString = Ixvetia.Shared.Enums.UmDbTypeHelper.UmDbTypeToString(State.NewProfileSelectedUMDBTypeEnum);
                configurationProfile.UMPassword = State.NewProfileUMPassword;
                configurationProfile.UMServerFileOrTNS = State.NewProfileUMServerFileOrTNS;
                configurationProfile.UMUsername = State.NewProfileUMUsername;
                configurationProfile.UMNameOrSchemaName = State.NewProfileUMDatabase;
                configurationProfile.IsUMSynchroniseAlsoLayersFromHttpOnSave = State.NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave;
            }
            


            if (isSaved)
            {
                Configuration.SaveConfigurationProfile(configurationProfile);
            }

            return configurationProfile;
        }

        public override bool WizardFinishPageOpened() { return true; }
        /// <summary>
        /// Each run of the wizard gets a new empty state object, which all pages share through
        /// Wizard.State.
        /// </summary>
        public override CreateApplicationProfileWizardState CreateState() { return new CreateApplicationProfileWizardState(); } 
    }
}
