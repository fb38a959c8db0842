using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Service;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.FilterTextBox;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs
{
    /// <summary>
    /// ViewModel for the ArcGIS WFS layer page.
    /// </summary>
    public class EditLayersSelectWfsLayerViewModel :
        WizardPageViewModel<WizardViewModel<EditLayersWizardState>, EditLayersWizardState>
    {
        #region Private members

        /// <summary>
        /// Name of the page.
        /// </summary>
        private string _pageName;

        /// <summary>
        /// Wizard service containing all additional methods.
        /// </summary>
        private EditLayersWizardService _editLayersWizardService;

        /// <summary>
        /// CollectionView that handles the grouping of the edit layers.
        /// </summary>
        private ICollectionView _layerElementsView;

        /// <summary>
        /// ViewModel for the filter text box.
        /// </summary>
        private FilterTextBoxViewModel _filterViewModel;

        /// <summary>
        /// Collection of edit layer elements.
        /// </summary>
        private BindableCollection<EditLayerElement> _layerElements = new BindableCollection<EditLayerElement>();

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public EditLayersSelectWfsLayerViewModel()
        {
            // The delegate passed here is not used anywhere else on this page; filtering reads
            // FilterText directly in ApplyFilter.
            _filterViewModel = new FilterTextBoxViewModel(() => "test");
            _filterViewModel.FilterTextChanged += OnFilterTextChanged;

            // set up groups for layers
            _layerElementsView = CollectionViewSource.GetDefaultView(_layerElements);
            // Groups the list by LayerTypeName, so every element needs that property or it lands
            // in an unnamed group.
            _layerElementsView.GroupDescriptions.Add(new PropertyGroupDescription("LayerTypeName"));
            // The filter runs per item on every Refresh; groups whose items are all filtered out
            // disappear with them.
            _layerElementsView.Filter = ApplyFilter;
        }

        #region Properties
        
        /// <summary>
        /// Name of the page.
        /// </summary>
        public override string PageName
        {
            // Falls back to the localised default until NextPageOpened appends the chosen layer,
            // and again after reinitialisation resets _pageName.
            get { return _pageName ?? DefaultPageName; }
        }

        public string DefaultPageName
        {
            get { return GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_SELECT_LAYER"); }
        }

        /// <summary>
        /// CollectionView containing the edit layer elements.
        /// </summary>
        public ICollectionView LayerElementsView
        {
            get { return _layerElementsView; }
        }

        /// <summary>
        /// Collection containing the edit layer elements.
        /// </summary>
        public BindableCollection<EditLayerElement> LayerElements
        {
            get { return _layerElements; }
        }

        /// <summary>
        /// Name of the WFS being currently loaded into the wizard.
        /// </summary>
        /// <see cref="EditLayersWizardState.ArcGisService"/>
        public string ServiceName
        {
            // Null when no ArcGIS service is loaded, which the view then shows as an empty name.
            get { return ((EditLayersWizard) Wizard).State.ArcGisService?.Dto.ServiceNameCurrentlyOrRestName; }
        }

        /// <summary>
        /// Element currently selected.
        /// </summary>
        public EditLayerElement SelectedEditLayerElement
        {
            get => ((EditLayersWizard) Wizard).State.CurrentEditLayer;
            set
            {
                // The old value must be read before the state is overwritten, otherwise the change
                // handler would always see old equal to new.
                EditLayerElement old = SelectedEditLayerElement;
                ((EditLayersWizard) Wizard).State.CurrentEditLayer = value;

                // Runs before the property notification so the summary and wizard buttons are
                // already updated when bindings react.
                OnSelectedEditLayerElementChanged(old, value);

                NotifyOfPropertyChange(nameof(SelectedEditLayerElement));
            }
        }

        /// <summary>
        /// Filter viewmodel for the textbox.
        /// </summary>
        public FilterTextBoxViewModel FilterViewModel
        {
            get { return _filterViewModel; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks if validity of the page is needed to maintain past the wizard closing.
        /// <para />
        /// 
        /// Test 1: 
        ///     
        /// User has a project opened. 
        /// User loads REST or WFS service.
        /// Wizard opens and displays page 1.
        /// User closes wizard.
        /// User opens wizard again.
        /// 
        /// Wizard should display the first page.
        /// 
        /// <para />
        /// 
        /// Test 2: 
        ///     
        /// User has a project opened. 
        /// User loads REST or WFS service.
        /// Wizard opens and displays page 1, step 1 completed.
        /// Simulate that the user already created some step 2 stuff (= There are existing config files within the project).
        /// User closes wizard.
        /// User opens wizard again.
        /// 
        /// Wizard should display the second page.
        /// 
        /// <para />
        /// </summary>
        /// <returns></returns>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            // always return false to restart wizard with a new ArcGIS service
            return false;
        }

        /// <summary>
        /// Reinitializes page after wizard restart.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Clearing the suffix makes the page title fall back to DefaultPageName after a
            // restart.
            _pageName = null;

            // init wizard service
            _editLayersWizardService = ((EditLayersWizard) Wizard).EditLayersWizardService;

            // remove all layer elements
            _layerElements.Clear();

            // Only layers that already have a mapping in the project are listed here; no further
            // service layers are added to this list.
            List<EditLayerElement> viewElements =
                _editLayersWizardService.GetExistingWfsFeatureTypeMappingToLayers(
                    ((EditLayersWizard) Wizard).ProjectConfiguration.XmlModel,
                    ((EditLayersWizard) Wizard).State.ArcGisService.ExistingLayerMappings,
                    ((EditLayersWizard) Wizard).State.ArcGisService.LoadedMap);

            // AddRange on a BindableCollection raises one reset, and the grouped view rebuilds
            // from it.
            _layerElements.AddRange(viewElements);
        }

        /// <summary>
        /// Next page opened.
        /// </summary>
        public override void NextPageOpened()
        {
            base.NextPageOpened();

            // Assumes a selection exists, which IsNextPageAllowed guarantees before the next page
            // can open. Example: "Select layer (Roads)".
            _pageName =
                $"{DefaultPageName} ({((EditLayersWizard) Wizard).State.CurrentEditLayer.FriendlyLayerId})";
            // PageName has no setter, so the change must be announced by hand for the wizard
            // header to update.
            NotifyOfPropertyChange("PageName");
        }

        /// <summary>
        /// Eventhandler when the selected edit layer element is changed.
        /// </summary>
        /// <param name="oldElement">The old edit layer element.</param>
        /// <param name="newElement">The new edit layer element.</param>
        private void OnSelectedEditLayerElementChanged(EditLayerElement oldElement, EditLayerElement newElement)
        {
            // ignore event if it has been triggered by the same element
            if (oldElement == newElement)
            {
                // Prevents redundant summary writes and wizard refreshes when a binding re-sets
                // the same element.
                return;
            }

            if (newElement != null)
            {
                // The summary entry goes under the general page's group, keyed by this page's
                // default name, so it is overwritten, never duplicated, on each new selection.
                Wizard.SetSummaryValue(this,
                    EditLayersWfsGeneralPageViewModel.GeneralPageName,
                    DefaultPageName,
                    newElement.FriendlyLayerId);
            }

            // Runs also when the selection becomes null, so the Next button is disabled again.
            Wizard.UpdateWizard();
        }

        /// <inheritdoc />
        public override bool IsNextPageAllowed()
        {
            return SelectedEditLayerElement != null;
        }

        /// <summary>
        /// Applies the filter on the VAF list also for groups.
        /// </summary>
        /// <param name="target">Item to check for visibility.</param>
        /// <returns>The visibility of the item.</returns>
        private bool ApplyFilter(object target)
        {
            string filterString = _filterViewModel.FilterText;
            EditLayerElement element = target as EditLayerElement;
            if (element == null)
            {
                // Non-element items, such as group headers passed to the filter, are hidden.
                return false;
            }

            if (String.IsNullOrEmpty(filterString))
            {
                // An empty or null filter shows everything.
                return true;
            }
            // Case-insensitive substring match on either the layer id or the group name, so typing
            // a group name keeps that whole group visible.
            return element.FriendlyLayerId.IndexOf(filterString,
                       StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                   !(element.LayerTypeName.IndexOf(filterString,
                         StringComparison.InvariantCultureIgnoreCase) < 0);
        }

        /// <summary>
        /// Filter text has changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void OnFilterTextChanged(object sender, FilterTextChangedEventArgs e)
        {
            // The view does not re-filter on its own when the text changes, so it is refreshed
            // explicitly.
            _layerElementsView.Refresh();
        }

        #endregion
    }
}
