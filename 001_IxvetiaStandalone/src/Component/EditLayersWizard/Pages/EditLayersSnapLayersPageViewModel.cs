/*
 * Shows the layers that the current edit layer can snap to as a filterable list of toggle rows.
 * When the next page opens, the enabled layers are joined into one summary entry. The list is
 * reloaded from the edit-layers service whenever the wizard reports the page as not yet opened or
 * no longer valid. The filtered view wraps SnapLayers and re-runs ApplyFilter each time the filter
 * text changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Shared.Controls.FilterTextBox;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    public class EditLayersSnapLayersPageViewModel : EditLayersLayerAttributePageViewModel
    {
        private ICollectionView _filteredSnapLayers;
        private FilterTextBoxViewModel _filterViewModel;

        private BindableCollection<EditLayerSnapLayerWrapper> _snapLayers =
            new BindableCollection<EditLayerSnapLayerWrapper>();

        public EditLayersSnapLayersPageViewModel()
        {
            _filterViewModel = new FilterTextBoxViewModel(() => "");
            _filterViewModel.FilterTextChanged += OnFilterTextChanged;
            // The view wraps the same collection that the reload fills, so layers added later are
            // shown without rebuilding the view.
            _filteredSnapLayers = CollectionViewSource.GetDefaultView(SnapLayers);
            _filteredSnapLayers.Filter = ApplyFilter;
        }

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_SNAPLAYERS");

        public BindableCollection<EditLayerSnapLayerWrapper> SnapLayers => _snapLayers;
        public ICollectionView FilteredSnapLayers => _filteredSnapLayers;
        public FilterTextBoxViewModel FilterViewModel => _filterViewModel;

        /// <summary>
        /// The getter always returns null, so every click toggles IsEnabled and no row stays
        /// selected. Unlike the input-fields page, the notice here is raised inline.
        /// </summary>
        public EditLayerSnapLayerWrapper SelectedSnapLayer
        {
            get => null;
            set
            {
                if (value != null)
                {
                    value.IsEnabled = !value.IsEnabled;
                }

                NotifyOfPropertyChange("SelectedSnapLayer");
            }
        }

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        /// <summary>
        /// Returning false marks the page as stale after closing, so the snap layers are fetched
        /// again and earlier toggles are lost.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Clearing before AddRange keeps a reload from adding the same layers twice.
            SnapLayers.Clear();
            SnapLayers.AddRange(EditLayersWizardService.GetAvailableSnapLayers(
                EditLayersWizard.State.CurrentEditLayer));
        }

        public override void NextPageOpened()
        {
            base.NextPageOpened();

            Wizard.RemoveSummaryChaper(this, PageName, false);

            // Each enabled layer becomes one line, with a star in front when it is the default.
            // Enabled A (default) and B, plus disabled C, give "*A" and "B" on two lines.
            var text = string.Join(Environment.NewLine, SnapLayers
                .Where(x => x.IsEnabled)
                .Select(x => (x.IsDefault ? "*" : "") + x.LayerName));

            // If no layer is enabled, the text is empty and the chapter removed above stays
            // absent.
            if (!string.IsNullOrEmpty(text))
            {
                Wizard.SetSummaryValue(this, PageName, PageName, text, false, false, false);
            }
        }

        private void OnFilterTextChanged(object sender, FilterTextChangedEventArgs e)
        {
            _filteredSnapLayers.Refresh();
        }

        /// <summary>
        /// Same rule as on the input-fields page, applied to LayerName: non-wrappers are hidden, an
        /// empty filter shows everything, and matching ignores case and can fall anywhere in the
        /// name.
        /// </summary>
        private bool ApplyFilter(object target)
        {
            var filterText = _filterViewModel.FilterText;
            var wrapper = target as EditLayerSnapLayerWrapper;
            if (wrapper == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(filterText))
            {
                return true;
            }

            return wrapper.LayerName.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
