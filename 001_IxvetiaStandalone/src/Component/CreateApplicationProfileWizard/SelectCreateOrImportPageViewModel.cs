/*
 * Lets the user choose between creating a new profile and importing one. The two radio-button
 * properties write mutually exclusive flags into the shared wizard state. When the choice moves to
 * a mode not already set, they ask the wizard, if it is a CreateApplicationProfileWizard, to
 * switch to that mode's page sequence. The page needs no loading and always allows moving on.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard
{
    public class SelectCreateOrImportPageViewModel : WizardPageViewModel<WizardViewModel<CreateApplicationProfileWizardState>, CreateApplicationProfileWizardState>
    {
        public override string PageName => GlobalisationHelper.LocaliseString("CREATE_APPLICATIONPROFILE_WIZARD_NEW_CHOOSE");
        public bool IsRadioButtonCreateNewChecked
        {
            get => Wizard.State.IsCreateNewSet;
            set
            {
                // Only a true assignment changes state; the false sent when the other radio button
                // takes over leaves the flags as they are but still marks changes and updates the
                // wizard.
                if (value)
                {
                    // The page sequence is rebuilt only on a real switch, so choosing the current
                    // option again keeps the existing pages.
                    if (!Wizard.State.IsCreateNewSet)
                    {
                        (Wizard as CreateApplicationProfileWizard)?.SetCreatePages();
                    }
                    Wizard.State.IsCreateNewSet = true;
                    Wizard.State.IsImportSet = false;
                }
                
                HasChanges = true;
                
                Wizard.UpdateWizard();
            }
        }

        public bool IsRadioButtonImportChecked
        {
            get => Wizard.State.IsImportSet;
            set
            {
                if (value)
                {
                    // Same transition rule as the create-new option: the pages are swapped only
                    // when import was not already selected.
                    if (!Wizard.State.IsImportSet)
                    {
                        (Wizard as CreateApplicationProfileWizard)?.SetImportPages();
                    }
                    Wizard.State.IsCreateNewSet = false;
                    Wizard.State.IsImportSet = true;
                }

                HasChanges = true;

                Wizard.UpdateWizard();
            }
        }

        

        public override bool IsNextPageAllowed() => true;
        public override bool IsPageStillValidAfterWizardClosed() => true;
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
        }

        public override void UpdatePage()
        {
            // Both flags may have changed through the other property, so both bindings are
            // refreshed.
            NotifyOfPropertyChange(() => IsRadioButtonCreateNewChecked);
            NotifyOfPropertyChange(() => IsRadioButtonImportChecked);

            base.UpdatePage();
        }
    }
}
