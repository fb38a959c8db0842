/*
 * Wizard page where the user picks a map service through an embedded
 * SelectExistingMapServiceViewModel. On first opening, or when found invalid after the wizard was
 * closed, it wires the child's SelectedServiceChanged event, resets the child with the wizard's
 * connections and project models, and records the child's hash. The event handler copies the
 * chosen service, its loaded map and its existing layer mapping into the shared wizard state, then
 * rebuilds the optional service-type page and the summary entry. Moving on requires a service in
 * that state.
 */
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Wizard.MapService;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard
{
    public class SelectMapServiceViewModel : WizardPageViewModel<WizardViewModel<SelectQueryLayerWizardState>, SelectQueryLayerWizardState>
    {
        public SelectExistingMapServiceViewModel SelectExistingMapServiceViewModel { get; private set; } = new SelectExistingMapServiceViewModel();
        public override string PageName => Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT");

        /// <summary>
        /// Hash taken right after the reset; if it later differs from the child's current hash, the
        /// page counts as invalid and is set up again.
        /// </summary>
        private string OriginalHashValue { get; set; }
        public override bool IsNextPageAllowed()
        {
            return Wizard.State.SelectedArcGisService != null;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return string.Equals(OriginalHashValue, SelectExistingMapServiceViewModel.HashValueForStateChangedCheck);
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Removing before adding keeps a single subscription of this handler when this method
            // runs again.
            SelectExistingMapServiceViewModel.SelectedServiceChanged -= SelectExistingMapServiceViewModel_SelectedServiceChanged;
            SelectExistingMapServiceViewModel.SelectedServiceChanged += SelectExistingMapServiceViewModel_SelectedServiceChanged;
            // Expects the wizard to be a SelectQueryLayerWizard, since several members after the
            // cast are read without a null check.
            SelectExistingMapServiceViewModel.Reset(Wizard.NotificationService,Wizard.ConfigurationProfile, (Wizard as SelectQueryLayerWizard).EsriConnectorProjectConnectionManager.WcfConnectionManager, (Wizard as SelectQueryLayerWizard).ProjectConfiguration.XsdModel, (Wizard as SelectQueryLayerWizard).ProjectConfiguration.XmlModel?.XMLDocument, (Wizard as SelectQueryLayerWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()?.ProjectConfig, (Wizard as SelectQueryLayerWizard).EsriConnectorProjectConnectionManager?.WcfServerHttpService?.InstanceID,false, true, true, true);
            OriginalHashValue = SelectExistingMapServiceViewModel.HashValueForStateChangedCheck;
        }

        private void SelectExistingMapServiceViewModel_SelectedServiceChanged(ServiceInformationDto service, ArcGisApi.Model.Map loadedMap, System.Collections.Generic.List<Ixvetia.Shared.XmlAdapter.IXmlElement> existingLayerMapping)
        {
            Wizard.State.SelectedArcGisService = service;
            Wizard.State.SelectedArcGisServiceLoadedMap = loadedMap;
            Wizard.State.SelectedArcGisServiceExistingLayerMapping = existingLayerMapping;
            NotifyOfPropertyChange(() => Wizard.State.IsWfsMap);
            HasChanges = true;
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                Wizard.RemoveSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SUMMARY", "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH_TYPE");
                // The service-type page is removed first and only re-added below, so changing the
                // selection does not stack copies of it.
                Wizard.RemovePage(typeof(SelectServiceTypeViewModel));
                if (service is ArcGisServiceInformation AGSService)
                {
                    // An ArcGIS service gets the service-type page unless it is a feature service
                    // in a project that does not use feature layers in layer mapping; that case
                    // switches to table mode by clearing IsAddAsLayer.
                    if (!AGSService.IsFeatureService || new Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping((Wizard as SelectQueryLayerWizard).ProjectConfiguration?.XmlModel?.XMLDocument))
                    {
                        Wizard.AddPage(new SelectServiceTypeViewModel(), 1);
                    }
                    else
                    {
                        Wizard.State.IsAddAsLayer = false;
                    }   
                }
                else
                {
                    // Services that are not ArcGIS services are handled as layers.
                    Wizard.State.IsAddAsLayer = true;
                }
                // The summary shows the service's REST URL, or null when no service is given.
                Wizard.SetSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SUMMARY", "SELECT_IDENTIFY_LAYER_WIZARD_SELECT", service?.ServiceUrlRest, true);
                Wizard.UpdateWizard();
            });
        }

        public override void UpdatePage()
        {
            base.UpdatePage();
        }

    }

}
