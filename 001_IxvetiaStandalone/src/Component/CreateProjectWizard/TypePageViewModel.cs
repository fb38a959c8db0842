/*
 * First page of the create-project wizard. It chooses between building the project from a portal
 * web map and creating a new one. Changing the choice resets the wizard state and swaps in the
 * matching set of following pages.
 */
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.CreateProjectWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using System.Windows.Interop;

namespace Ixvetia.Standalone.Component.CreateProjectWizard
{
    public class TypePageViewModel : WizardPageViewModel<WizardViewModel<CreateProjectWizardState>, CreateProjectWizardState>
    {
        #region Properties

        #region Overrides of Screen

        public override string PageName => GlobalisationHelper.LocaliseString("CREATE_PROJECT_WIZARD_TYPE");

        #endregion

        /// <summary>
        /// Only a real change resets state and replaces pages; assigning the same value just
        /// re-syncs Wizard.State and raises the notification.
        /// </summary>
        public bool IsCreateWebMapSelected
        {
            get { return _IsCreateWebMapSelected; }
            set
            {
                bool doAfterChange = _IsCreateWebMapSelected != value;
                // The reset runs before the new value is written to the state, so the flag set
                // just below survives the reset.
                if (doAfterChange) { Wizard.ResetState(); }

                this._IsCreateWebMapSelected = value;
                Wizard.State.IsCreateWebMapSelected = _IsCreateWebMapSelected;

                if (doAfterChange)
                {
                    HasChanges = true;

                    if (_IsCreateWebMapSelected)
                    {
                        (Wizard as CreateProjectWizard).AddWebMapPages();
                    }
                    else
                    {
                        (Wizard as CreateProjectWizard).AddNewProjectPages();
                    }
                }
                NotifyOfPropertyChange(() => IsCreateWebMapSelected);
            }
        }

        /// <summary>
        /// Backing field for IsCreateWebMapSelected; writing it directly skips the state reset and
        /// the page swap.
        /// </summary>
        public bool _IsCreateWebMapSelected;

        #endregion

        #region Methods

        #region Overrides of Screen

        /// <summary>
        /// Either choice is valid, so the user can always continue.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return true;
        }

        #endregion

        #region Implementation of IWidget

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
        }
        #endregion

        #endregion
    }
}
