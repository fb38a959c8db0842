/*
 * Wizard page that lists the edit actions available for the current layer and lets the user toggle
 * them. A change to any action's enabled flag asks the wizard to refresh. Moving on to the next
 * page writes a summary of the enabled actions under the general page's heading.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer
{
    using System;
    using System.Linq;
    using System.ComponentModel;
    using Caliburn.Micro;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Standalone.Component.EditLayersWizard.Model;

    public class EditLayersLayerEditOperationsPageViewModel : EditLayersLayerAttributePageViewModel
    {
        public BindableCollection<EditActionWrapper> EditActions { get; } = new BindableCollection<EditActionWrapper>();

        public EditLayersLayerEditOperationsPageViewModel()
        {
        }

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_OPERATIONS");

        /// <summary>
        /// The getter always returns null, so picking an item in a bound list only toggles its
        /// IsEnabled and the selection never sticks, which lets the same item be picked again. The
        /// notification makes the view read null again.
        /// </summary>
        public EditActionWrapper SelectedEditAction
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    value.IsEnabled = !value.IsEnabled;
                }

                NotifyOfPropertyChange("SelectedEditAction");
            }
        }

        #region IWizardStateAwarePageViewModel

        public override bool IsNextPageAllowed()
        {
            // Next is allowed only when at least one action is enabled.
            return EditActions.Count(x => x.IsEnabled) > 0;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            foreach (var editAction in EditActions)
            {
                // Handlers are removed from the old wrappers before the list is cleared, so those
                // wrappers no longer call back into this page.
                editAction.PropertyChanged -= EditActionPropertyChanged;
            }

            EditActions.Clear();
            EditActions.AddRange(EditLayersWizardService.GetAvailableLayerEditActions(EditLayersWizard.State.CurrentEditLayer));

            foreach (var editAction in EditActions)
            {
                editAction.PropertyChanged += EditActionPropertyChanged;
            }
        }

        public override void NextPageOpened()
        {
            base.NextPageOpened();

            // Enabled actions are joined with ", " and the default one is marked with an asterisk;
            // e.g. enabled "Insert" (default) and "Delete" give "Insert*, Delete".
            var summary = string.Join(", ", EditActions.Where(x => x.IsEnabled).Select(x => x.ActionName + (x.IsDefaultAction ? "*" : "")));
            Wizard.SetSummaryValue(this, EditLayersLayerGeneralPageViewModel.GeneralPageName, PageName, summary, false);
        }

        #endregion

        private void EditActionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsEnabled changes trigger a wizard update; renames and default-flag changes do
            // not.
            if (e.PropertyName == "IsEnabled")
            {
                Wizard.UpdateWizard();
            }
        }
    }
}
