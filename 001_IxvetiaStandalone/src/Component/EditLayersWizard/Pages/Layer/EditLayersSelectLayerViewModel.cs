using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer
{
    /// <summary>
    /// ViewModel for the ArcGIS Rest layer page.
    /// </summary>
    public class EditLayersSelectLayerViewModel :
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
        public EditLayersSelectLayerViewModel()
        {
            // The delegate passed here is not used elsewhere on this page; ApplyFilter reads
            // FilterText directly.
            _filterViewModel = new FilterTextBoxViewModel(() => "test");
            _filterViewModel.FilterTextChanged += OnFilterTextChanged;

            // set up groups for layers
            _layerElementsView = CollectionViewSource.GetDefaultView(_layerElements);
            // Groups the list by LayerTypeName; items without a value share an unnamed group.
            _layerElementsView.GroupDescriptions.Add(new PropertyGroupDescription("LayerTypeName"));
            // Applied per item on each Refresh of the view.
            _layerElementsView.Filter = ApplyFilter;
        }

        #region Properties

        /// <summary>
        /// Name of the page.
        /// </summary>
        public override string PageName
        {
            // Shows the default title until NextPageOpened appends the chosen layer id.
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
        /// Name of the REST service being currently loaded into the wizard.
        /// </summary>
        /// <see cref="EditLayersWizardState.ArcGisService"/>
        public string ServiceName
        {
            // Null when no service is loaded.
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
                // Read before overwriting the state so the change handler can compare old and new.
                EditLayerElement old = SelectedEditLayerElement;
                ((EditLayersWizard) Wizard).State.CurrentEditLayer = value;

                // Called before the property notification so follow-up pages and summary are ready
                // when bindings react.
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
            // Drops the layer suffix from the title after a restart.
            _pageName = null;

            // init wizard service
            _editLayersWizardService = ((EditLayersWizard) Wizard).EditLayersWizardService;

            // remove all layer elements
            _layerElements.Clear();

            // add layers from rest that were previously edited in ixvetia project

            List<EditLayerElement> viewElements =
                _editLayersWizardService.GetExistingLayerMappingToLayers(
                    ((EditLayersWizard) Wizard).ProjectConfiguration.XmlModel,
                    ((EditLayersWizard) Wizard).State.ArcGisService.ExistingLayerMappings,
                    ((EditLayersWizard) Wizard).State.ArcGisService.LoadedMap);
            // Layers already mapped come first, followed by service layers not yet in the project;
            // the existing list is passed in to avoid listing a layer twice.
            viewElements = viewElements.Concat(_editLayersWizardService.GetNotAlreadyExistingLayersFromRestToLayers(viewElements,
                ((EditLayersWizard) Wizard).ProjectConfiguration.XmlModel,
                ((EditLayersWizard) Wizard).State.ArcGisService.LoadedMap)).ToList();

            _layerElements.AddRange(viewElements);
        }

        /// <summary>
        /// Next page opened.
        /// </summary>
        public override void NextPageOpened()
        {
            base.NextPageOpened();

            // Safe only because Next requires a selection. Example: "Select layer (Parcels)".
            _pageName =
                $"{DefaultPageName} ({((EditLayersWizard) Wizard).State.CurrentEditLayer.FriendlyLayerId})";
            // PageName has no setter, so the header update is raised explicitly.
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
                // Skips summary, page rebuild and HasChanges when the same element is set again.
                return;
            }

            if (newElement != null)
            {
                Wizard.SetSummaryValue(this,
                    EditLayersLayerGeneralPageViewModel.GeneralPageName,
                    DefaultPageName,
                    newElement.FriendlyLayerId);

                // The first selection (old null) compares null with a bool, so pages are rebuilt
                // when the new element is a table layer, but not when it is spatial.
                if (oldElement?.IsTableLayer != newElement?.IsTableLayer)
                {
                    // when changing from table to spatial or the other way we need to remove and add the another page
                    ResetPages(newElement.IsTableLayer);
                }
            }

            // Marks the page as changed for any real change, including clearing the selection.
            HasChanges = true;

            Wizard.UpdateWizard();
        }

        private void ResetPages(bool isTable)
        {
            // Page list changes are deferred to the UI dispatcher so they do not run while the
            // selection binding is still updating.
            DispatcherHelper.BeginExecuteOnUiSupportTesting(() =>
            {
                // remove all the existing
                Wizard.RemovePage(typeof(EditLayersLayerGeneralPageViewModel));
                // Every type from both branches is removed first so switching type never leaves
                // pages of the other kind behind.
                Wizard.RemovePage(typeof(EditLayersLayerEditOperationsPageViewModel));
                Wizard.RemovePage(typeof(Pages.Table.EditLayersTableGeneralPageViewModel));
                Wizard.RemovePage(typeof(Pages.Table.EditLayersTableEditOperationsPageViewModel));
                Wizard.RemovePage(typeof(EditLayersInputFieldsPageViewModel));
                Wizard.RemovePage(typeof(EditLayersSnapLayersPageViewModel));

                // add pages depending on the type
                int i = PageNr + 1;
                // Inserted directly after this page in order; spatial layers get four follow-up
                // pages, table layers three, without snap layers.
                if (!isTable)
                {
                    Wizard.AddPage(new EditLayersLayerGeneralPageViewModel(), i++, true);
                    Wizard.AddPage(new EditLayersLayerEditOperationsPageViewModel(), i++, true);
                    Wizard.AddPage(new EditLayersInputFieldsPageViewModel(), i++, true);
                    Wizard.AddPage(new EditLayersSnapLayersPageViewModel(), i++, true);
                }
                else
                {
                    Wizard.AddPage(new Pages.Table.EditLayersTableGeneralPageViewModel(), i++,
                        true);
                    Wizard.AddPage(new Pages.Table.EditLayersTableEditOperationsPageViewModel(), i++,
                        true);
                    Wizard.AddPage(new EditLayersInputFieldsPageViewModel(), i++, true);
                }
            });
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
                return false;
            }

            if (String.IsNullOrEmpty(filterString))
            {
                return true;
            }
            // Case-insensitive substring match on layer id or group name; a group name keeps its
            // whole group visible.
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
            // The view must be refreshed by hand for the new filter text to apply.
            _layerElementsView.Refresh();
        }

        #endregion
    }
}
