/*
 * Wizard page on which the user picks the project configuration that the translation works on. The
 * choice is kept in the wizard's shared state, not in this page, so the summary and other pages
 * see it. The setter stores the choice there, updates the summary line, marks the page changed and
 * refreshes the wizard. Each time the page opens fresh or turns invalid, it rebuilds the list of
 * candidates from the project view model and chooses the first one if nothing is selected yet.
 * Moving on is allowed only while a configuration is selected.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.TranslateLanguages.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    public class TranslateLanguagesChooseConfigurationViewModel : WizardPageViewModel<WizardViewModel<TranslateLanguagesWizardState>, TranslateLanguagesWizardState>
    {
        /// <summary>
        /// Filled only by OpenedFirstTimeOrPageNotValidAfterWizardClosed; nothing else here adds to
        /// it.
        /// </summary>
        public ObservableCollection<IProjectConfiguration> ProjectConfigurations { get; set; } = new ObservableCollection<IProjectConfiguration>();


        /// <summary>
        /// Setting the same value does nothing, so the summary and HasChanges stay as they are. The
        /// summary shows the WOProjectID for a WO project, the type name for other types, and an empty
        /// string for null.
        /// </summary>
        public IProjectConfiguration SelectedProjectConfiguration
        {
            get => Wizard.State.SelectedProjectConfiguration;
            set
            {
                // The comparison is by reference, because the values are typed as an interface.
                if (Wizard.State.SelectedProjectConfiguration == value)
                {
                    return;
                }

                Wizard.State.SelectedProjectConfiguration = value;
                // A WO project configuration shows its WOProjectID, any other type shows
                // ProjectconfigurationTypeName, and clearing the selection shows an empty string.
                Wizard.SetSummaryValue(this, "EXTRAS_TRANSLATE_WIZARD_PAGE_CHOOSE_CONFIGURATION", "EXTRAS_TRANSLATE_CHOOSE_CONFIGURATION",
                              Wizard.State.SelectedProjectConfiguration == null
                    ? ""
                    : Wizard.State.SelectedProjectConfiguration.ProjectconfigurationType == ProjectconfigurationType.WOProject
                                  ? Wizard.State.SelectedProjectConfiguration.WOProjectID
                                  : Wizard.State.SelectedProjectConfiguration.ProjectconfigurationTypeName);
                HasChanges = true;
                Wizard.UpdateWizard();
            }
        }

        public override string PageName =>
            GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_WIZARD_PAGE_CHOOSE_CONFIGURATION");

        public override bool IsNextPageAllowed()
        {
            return SelectedProjectConfiguration != null;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            // The page stays valid after the wizard closes only under the same rule as Next, that
            // is, while a selection exists.
            return IsNextPageAllowed();
        }

        public override bool CanCancel()
        {
            return true;
        }

        public override void UpdatePage()
        {
            // The property has no field of its own, so when the state changes elsewhere this tells
            // the view to read it again from Wizard.State.
            NotifyOfPropertyChange(() => SelectedProjectConfiguration);
            base.UpdatePage();
        }

        public Project.ProjectViewModel ProjectViewModel =>
            (Wizard as TranslateLanguagesWizard)?.ProjectViewModel;

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Clearing first keeps a reopened page from listing the same configurations twice.
            ProjectConfigurations.Clear();
            if (ProjectViewModel != null)
            {
                // The order here sets the default: the loaded project configuration first, then
                // the application configuration, then the Esri resource proxy configuration.
                if (ProjectViewModel.LoadingTreeview != null && ProjectViewModel.LoadingTreeview.ProjectConfig != null)
                {
                    ProjectConfigurations.Add(ProjectViewModel.LoadingTreeview.ProjectConfig);
                }

                if (ProjectViewModel.ProjectService != null)
                {
                    IProjectConfiguration config = ProjectViewModel.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView()?.ProjectConfig;
                    if (config != null)
                    {
                        ProjectConfigurations.Add(ProjectViewModel.ProjectService.SpecialConfigurationManager.GetApplicationConfigTreeView().ProjectConfig);
                    }

                    if (ProjectViewModel.ProjectService.SpecialConfigurationManager.GetEsriResourceProxyConfiguration()?.ProjectConfig != null)
                    {
                        ProjectConfigurations.Add(ProjectViewModel.ProjectService.SpecialConfigurationManager.GetEsriResourceProxyConfiguration()?.ProjectConfig);
                    }
                }
            }

            // Only a null selection is replaced, so an earlier choice survives even when it is
            // missing from the rebuilt list. If the list is empty, the selection stays null and
            // Next stays disabled.
            if (SelectedProjectConfiguration == null)
            {
                SelectedProjectConfiguration = ProjectConfigurations.FirstOrDefault();
            }
        }
    }
}
