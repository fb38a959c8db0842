/*
 * First page of the edit-layers wizard, where the user picks a map service with an embedded
 * selector. When the selection changes, the service is stored in the wizard state and the pages
 * that follow are rebuilt. Layer-mapable services get the layer page set and WFS services get the
 * WFS page set. The service is also written into the general summary chapter. A hash taken from
 * the selector right after Reset decides whether the page still counts as valid when the wizard is
 * reopened.
 */
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer;
using Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    public class SelectServicePageViewModel :
        WizardPageViewModel<WizardViewModel<EditLayersWizardState>, EditLayersWizardState>
    {
        /// <summary>
        /// Snapshot of the selector's hash, taken right after Reset and compared against the
        /// current hash when the wizard is reopened.
        /// </summary>
        private string _originalHashValue;

        public SelectExistingMapServiceViewModel SelectExistingMapServiceViewModel { get; private set; }
            = new SelectExistingMapServiceViewModel();

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_SELECT_SERVICE");

        /// <summary>
        /// Moving on is allowed only after a service has been chosen and stored in the state.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return Wizard.State.ArcGisService != null;
        }

        /// <summary>
        /// The page stays valid only while the selector's hash equals the snapshot from the last
        /// Reset, so any state change forces a reset.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return _originalHashValue == SelectExistingMapServiceViewModel.HashValueForStateChangedCheck;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Unsubscribing first keeps repeated resets from attaching the handler more than once,
            // which would rebuild the pages several times for one change.
            SelectExistingMapServiceViewModel.SelectedServiceChanged -= SelectedServiceChanged;
            SelectExistingMapServiceViewModel.SelectedServiceChanged += SelectedServiceChanged;
            // The null-conditional chains pass null for any part the wizard lacks, such as a
            // missing connection manager. addWfsServices adds WFS services to the choices.
            SelectExistingMapServiceViewModel.Reset(
                Wizard.NotificationService,
                Wizard.ConfigurationProfile,
                (Wizard as EditLayersWizard)
                .EsriConnectorProjectConnectionManager?.WcfConnectionManager,
                (Wizard as EditLayersWizard).ProjectConfiguration.XsdModel,
                (Wizard as EditLayersWizard).ProjectConfiguration.XmlModel?.XMLDocument,
                (Wizard as EditLayersWizard)?.ProjectService?.SpecialConfigurationManager?
                .GetApplicationConfigTreeView()?.ProjectConfig,
                (Wizard as EditLayersWizard)
                .EsriConnectorProjectConnectionManager?.WcfServerHttpService?.InstanceID,
                addWfsServices: true);
            // Taken after Reset, so the snapshot reflects the freshly loaded selector.
            _originalHashValue = SelectExistingMapServiceViewModel.HashValueForStateChangedCheck;
        }

        /// <summary>
        /// A null service clears the state and removes the dependent pages without adding new ones
        /// or writing a summary entry.
        /// </summary>
        private void SelectedServiceChanged(ServiceInformationDto service, Map loadedMap,
            List<IXmlElement> existingLayerMapping)
        {
            Wizard.State.ArcGisService =
                service == null
                    ? null
                    : new EditLayersWizardState.ArcGisServiceWrapper(service, loadedMap, existingLayerMapping);

            HasChanges = true;

            // The removal is queued before any add, so old pages are cleared away before the new
            // set is inserted.
            RemoveAllPages();

            // JDBC services get no follow-up pages. Mapable layers take priority, and the WFS set
            // is used only when the type name is exactly "WFS". Any other type leaves only this
            // page.
            if (service != null && !service.IsJdbcService)
            {
                if (service.IsLayerMapable)
                {
                    AddMapableLayerPages();
                }
                else if (service.ServiceTypeName == "WFS")
                {
                    AddWfsLayerPages();
                }
            }

            // The entry goes into the general page's chapter, keyed by this page's name, as "name
            // - rest url".
            if (service != null)
            {
                Wizard.SetSummaryValue(
                    this,
                    EditLayersWfsGeneralPageViewModel.GeneralPageName,
                    PageName,
                    service.ServiceNameCurrentlyOrRestName + " - " + service.ServiceUrlRest);
            }

            HasChanges = true;
            Wizard.UpdateWizard();
        }

        private void RemoveAllPages()
        {
            DispatcherHelper.BeginExecuteOnUiSupportTesting(() =>
            {
                Wizard.RemovePage(typeof(EditLayersSelectLayerViewModel));
                Wizard.RemovePage(typeof(EditLayersLayerGeneralPageViewModel));
                Wizard.RemovePage(typeof(EditLayersLayerEditOperationsPageViewModel));
                Wizard.RemovePage(typeof(EditLayersInputFieldsPageViewModel));
                Wizard.RemovePage(typeof(EditLayersSnapLayersPageViewModel));

                Wizard.RemovePage(typeof(EditLayersSelectWfsLayerViewModel));
                Wizard.RemovePage(typeof(EditLayersWfsGeneralPageViewModel));
                Wizard.RemovePage(typeof(EditLayersWfsEditOperationsPageViewModel));
            });
        }

        private void AddMapableLayerPages()
        {
            // Pages are inserted right after this one. pageNr is captured by the lambda and
            // incremented there, so with PageNr 0 the five pages land at positions 1 to 5.
            var pageNr = PageNr + 1;

            DispatcherHelper.BeginExecuteOnUiSupportTesting(() =>
            {
                Wizard.AddPage(new EditLayersSelectLayerViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersLayerGeneralPageViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersLayerEditOperationsPageViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersInputFieldsPageViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersSnapLayersPageViewModel(), pageNr++);
            });
        }

        private void AddWfsLayerPages()
        {
            // Same numbering as above. Only the first three pages differ from the mapable set, and
            // both sets end with the input-fields and snap-layers pages.
            var pageNr = PageNr + 1;

            DispatcherHelper.BeginExecuteOnUiSupportTesting(() =>
            {
                Wizard.AddPage(new EditLayersSelectWfsLayerViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersWfsGeneralPageViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersWfsEditOperationsPageViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersInputFieldsPageViewModel(), pageNr++);
                Wizard.AddPage(new EditLayersSnapLayersPageViewModel(), pageNr++);
            });
        }
    }
}
