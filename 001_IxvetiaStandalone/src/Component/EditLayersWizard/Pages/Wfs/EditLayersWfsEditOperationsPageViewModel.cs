/*
 * Lists the edit actions that the service offers for the wizard's current WFS layer and lets the
 * user switch each one on or off. Picking an action toggles it, and each toggle refreshes the
 * wizard. Moving forward needs at least one enabled action. Leaving the page writes the enabled
 * actions into the wizard summary.
 */
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Service;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs
{
    public class EditLayersWfsEditOperationsPageViewModel : EditLayersLayerAttributePageViewModel
    {
        #region Properties

        public BindableCollection<EditActionWrapper> EditActions { get; } =
            new BindableCollection<EditActionWrapper>();

        #endregion

        public EditLayersWfsEditOperationsPageViewModel()
        {
        }

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_OPERATIONS");

        public EditActionWrapper SelectedEditAction
        {
            // Always null, so the bound selection never holds an item; the setter only serves as a
            // toggle trigger.
            get { return null; }
            set
            {
                if (value != null)
                {
                    // Each pick flips the flag, so picking the same action twice restores its
                    // previous state.
                    value.IsEnabled = !value.IsEnabled;
                }

                NotifyOfPropertyChange(nameof(SelectedEditAction));
            }
        }

        public override bool IsNextPageAllowed()
        {
            return EditActions.Count(x => x.IsEnabled) > 0;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            foreach (EditActionWrapper wrapper in EditActions)
            {
                // Handlers are detached from the old wrappers before clearing, so discarded
                // wrappers can no longer trigger wizard updates.
                wrapper.PropertyChanged -= EditActionPropertyChanged;
            }
            EditActions.Clear();
            EditActions.AddRange(
                EditLayersWizardService.GetAvailableWfsEditActions(EditLayersWizard.State.CurrentEditLayer));
            foreach (EditActionWrapper wrapper in EditActions)
            {
                wrapper.PropertyChanged += EditActionPropertyChanged;
            }
        }

        public override void NextPageOpened()
        {
            base.NextPageOpened();

            // Enabled actions are joined with ", " and the default one gets a star. For example, A
            // (default, enabled) and B (disabled) give "A*".
            string chosenActionsText = string.Join(", ", EditActions.Where(x => x.IsEnabled)
                .Select(x => x.ActionName + (x.IsDefaultAction ? "*" : "")));

            // The value is filed under the WFS general page's name, grouping it with that page's
            // summary.
            Wizard.SetSummaryValue(this, EditLayersWfsGeneralPageViewModel.GeneralPageName,
                PageName, chosenActionsText);
        }

        /// <summary>
        /// Event handler for property changes in the edit actions.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void EditActionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsEnabled changes refresh the wizard, since that flag alone decides
            // IsNextPageAllowed.
            if (e.PropertyName == nameof(EditActionWrapper.IsEnabled))
            {
                Wizard.UpdateWizard();
            }
        }
    }
}
