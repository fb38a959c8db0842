/*
 * Wizard page where the user picks which project configuration to translate; the choice is stored
 * in the shared wizard state, not on the page. When the page first opens, or is invalid after the
 * wizard was closed, it rebuilds the candidate list from the project view model and preselects the
 * first entry. Setting the selection updates the wizard summary, marks the page changed and asks
 * the wizard to refresh. The Next button stays blocked until a configuration is selected.
 */
using System.Linq;
using System.Windows;
using Ixvetia.Shared;
using Ixvetia.Standalone.Shared.Navigation;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Component.Main;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.XmlModel;
using Ixvetia.Standalone.Shared.Resource;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.TranslateLanguages.Model;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    public class TranslateLanguagesChooseConfigurationViewModel : WizardPageViewModel<WizardViewModel<TranslateLanguagesWizardState>, TranslateLanguagesWizardState>
    {
        public IProjectConfiguration SelectedProjectConfiguration
        {
            get { return Wizard.State.SelectedProjectConfiguration; }
            // Acts only on a real change. The summary text is empty for null, the WOProjectID for
            // a CLIENT configuration, and the type name for any other type; for example, a
            // non-client configuration shows its ProjectconfigurationTypeName.
            set
            {
                if (Wizard.State.SelectedProjectConfiguration != value)
                {
                    Wizard.State.SelectedProjectConfiguration = value;
                    Wizard.SetSummaryValue(this, "EXTRAS_TRANSLATE_WIZARD_PAGE_CHOOSE_CONFIGURATION", "EXTRAS_TRANSLATE_CHOOSE_CONFIGURATION", Wizard.State.SelectedProjectConfiguration == null ? "" : Wizard.State.SelectedProjectConfiguration.ProjectconfigurationType == ProjectconfigurationType.CLIENT ? Wizard.State.SelectedProjectConfiguration.WOProjectID : Wizard.State.SelectedProjectConfiguration.ProjectconfigurationTypeName);
                    HasChanges = true;
                    // Runs after the state is written, so the wizard re-checks IsNextPageAllowed
                    // against the new selection.
                    Wizard.UpdateWizard();
                }
            }
        }

        public ObservableCollection<IProjectConfiguration> ProjectConfigurations
        {
            get;set;
        } = new ObservableCollection<IProjectConfiguration>();


        public override string PageName
        {
            get
            {
                return GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_WIZARD_PAGE_CHOOSE_CONFIGURATION");
            }
        }
        public override bool IsNextPageAllowed()
        {
            return SelectedProjectConfiguration != null;
        }
        /// <summary>
        /// The page stays valid only while a selection exists in the wizard state.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return IsNextPageAllowed();
        }
        public override bool CanCancel()
        {
            return true;
        }
        /// <summary>
        /// Raises the change notice because the value lives in wizard state, so bound controls
        /// re-read it from there.
        /// </summary>
        public override void UpdatePage()
        {
            this.NotifyOfPropertyChange(() => SelectedProjectConfiguration);
            base.UpdatePage();
        }

		/// <summary>
		/// Null when the wizard is not a TranslateLanguagesWizard, which leaves the list below
		/// empty.
		/// </summary>
		public ProjectViewModel ProjectViewModel
		{
			get { return (Wizard as TranslateLanguagesWizard)?.ProjectViewModel; }
		}

        /// <summary>
        /// Clears the list and then adds up to three configurations in a fixed order: the loaded
        /// tree's config, the application config and the resource proxy config, each only when it
        /// is not null.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            ProjectConfigurations.Clear();
            if(ProjectViewModel?.LoadingTreeview != null && ProjectViewModel.LoadingTreeview.ProjectConfig != null)
            {
                ProjectConfigurations.Add(ProjectViewModel.LoadingTreeview.ProjectConfig);
            }
            if(ProjectViewModel?.ProjectService != null)
            {
                IProjectConfiguration serviceConfig = ProjectViewModel?.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView()?.ProjectConfig;
                if (serviceConfig != null)
                {
                    ProjectConfigurations.Add(ProjectViewModel.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView().ProjectConfig);
                }
                if(ProjectViewModel?.ProjectService.SpecialConfigurationManager.GetEsriResourceProxyConfiguration()?.ProjectConfig != null)
                {
                    ProjectConfigurations.Add(ProjectViewModel?.ProjectService.SpecialConfigurationManager.GetEsriResourceProxyConfiguration()?.ProjectConfig);
                }
            }
            // Keeps an earlier choice. With an empty list FirstOrDefault gives null, and the
            // setter then does nothing because the value is unchanged.
            if(SelectedProjectConfiguration == null)
            {
                SelectedProjectConfiguration = ProjectConfigurations.FirstOrDefault();
            }
        }
    }
}
