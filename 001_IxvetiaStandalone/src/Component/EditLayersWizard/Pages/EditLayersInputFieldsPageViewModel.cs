/*
 * Shows the input fields of the current edit layer as a filterable list of toggle rows, and writes
 * the enabled ones into the wizard summary. The list is reloaded from the edit-layers service
 * whenever the wizard reports the page as not yet opened or no longer valid. The list view is a
 * filtered view over that same collection, and it re-runs ApplyFilter each time the filter text
 * changes. When the next page opens, the page's summary chapter is rebuilt from the fields whose
 * IsEnabled is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.FilterTextBox;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    public class EditLayersInputFieldsPageViewModel : EditLayersLayerAttributePageViewModel
    {
        private ICollectionView _filteredInputFields;
        private FilterTextBoxViewModel _filterViewModel;
        private BindableCollection<EditLayerInputFieldWrapper> _inputfields = new BindableCollection<EditLayerInputFieldWrapper>();

        public EditLayersInputFieldsPageViewModel()
        {
            _filterViewModel = new FilterTextBoxViewModel(() => "test");
            _filterViewModel.FilterTextChanged += OnFilterTextChanged;
            // The default view wraps the same collection that
            // OpenedFirstTimeOrPageNotValidAfterWizardClosed later fills, so items added
            // afterwards show up through this view without creating it again.
            _filteredInputFields = CollectionViewSource.GetDefaultView(Inputfields);
            _filteredInputFields.Filter = ApplyFilter;
        }

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_INPUTFIELDS");

        public FilterTextBoxViewModel FilterViewModel => _filterViewModel;
        public BindableCollection<EditLayerInputFieldWrapper> Inputfields => _inputfields;
        public ICollectionView FilteredInputFields => _filteredInputFields;

        /// <summary>
        /// The getter always returns null, so the list never keeps a selection and each click only
        /// flips IsEnabled. The change notice is queued through DispatcherHelper instead of being
        /// raised inline, and a second click on the same row then counts as a new selection.
        /// </summary>
        public EditLayerInputFieldWrapper SelectedInputfield
        {
            get => null;
            set
            {
                if (value != null)
                {
                    value.IsEnabled = !value.IsEnabled;
                }

                DispatcherHelper.BeginExecuteOnUiSupportTesting(() => NotifyOfPropertyChange("SelectedInputfield"));
            }
        }

        /// <summary>
        /// Returns null while the list is empty.
        /// </summary>
        public EditLayerInputFieldWrapper FirstInputfield => _inputfields.FirstOrDefault();


        public override bool IsNextPageAllowed()
        {
            return true;
        }

        /// <summary>
        /// Returning false marks the page as stale after the wizard closes, so the list is rebuilt
        /// and earlier toggles are dropped.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Clearing first keeps a reload from adding the same fields twice.
            _inputfields.Clear();
            _inputfields.AddRange(EditLayersWizardService.GetAvailableInputFields(
                EditLayersWizard.State.CurrentEditLayer));
        }

        public override void NextPageOpened()
        {
            base.NextPageOpened();

            // The chapter is removed before the entries are written, so fields the user switched
            // off do not stay in the summary.
            Wizard.RemoveSummaryChaper(this, PageName, false);

            foreach (var inputfield in Inputfields.Where(x => x.IsEnabled == true))
            {
                Wizard.SetSummaryValue(this, PageName, inputfield.Inputfield, inputfield.ToSummaryString(),
                    false, false, false);
            }
        }

        private void OnFilterTextChanged(object sender, FilterTextChangedEventArgs e)
        {
            _filteredInputFields.Refresh();
        }

        /// <summary>
        /// Items that are not wrappers are hidden, and an empty filter shows every item. Otherwise
        /// the match ignores case and can fall anywhere in the name: the filter "nam" keeps "Name"
        /// and "LAYERNAME".
        /// </summary>
        private bool ApplyFilter(object target)
        {
            var filterText = _filterViewModel.FilterText;
            var wrapper = target as EditLayerInputFieldWrapper;
            if (wrapper == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(filterText))
            {
                return true;
            }

            return wrapper.Inputfield.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
