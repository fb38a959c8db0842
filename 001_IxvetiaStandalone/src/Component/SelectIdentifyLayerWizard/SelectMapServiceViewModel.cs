/*
 * First wizard page, where the user picks the map service whose layers are configured next. It
 * embeds a shared existing-map-service selector and resets it with the project's connection,
 * schema, XML document and configuration. When the selection changes, it copies the service,
 * loaded map and existing layer mapping into the wizard state and writes a summary entry. A hash
 * taken after each reset lets the page detect, on reopening, that the selector's state has moved
 * on.
 */
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using static Ixvetia.Standalone.Shared.Wizard.MapService.SelectExistingMapServiceViewModel;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard
{
    public class SelectMapServiceViewModel : WizardPageViewModel<WizardViewModel<SelectIdentifyLayerWizardState>, SelectIdentifyLayerWizardState>
    {
        public override string PageName
        {
            get
            {
                return Globalisation.Helper.GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT");
            }
        }

        /// <summary>
        /// Baseline hash of the selector, captured right after its last Reset.
        /// </summary>
        private string OriginalHashValue
        {
            get;
            set;
        }

        public Shared.Wizard.MapService.SelectExistingMapServiceViewModel SelectExistingMapServiceViewModel { get; private set; } =
            new Shared.Wizard.MapService.SelectExistingMapServiceViewModel();

        public override bool IsNextPageAllowed()
        {
            // Next stays disabled until a service has been stored by the selection handler,
            // because until then the value equals the type's default.
            return Wizard.State.SelectedArcGisService != default(Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ServiceInformationDto);
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            // Any difference between the selector's current hash and the baseline marks the page
            // as no longer valid.
            return
                string.Equals(this.OriginalHashValue, SelectExistingMapServiceViewModel.HashValueForStateChangedCheck);
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // Removing the handler before adding it keeps one subscription even when the page
            // reinitialises repeatedly; otherwise each change would run the handler several times.
            SelectExistingMapServiceViewModel.SelectedServiceChanged -= SelectExistingMapServiceViewModel_SelectedServiceChanged;
            SelectExistingMapServiceViewModel.SelectedServiceChanged += SelectExistingMapServiceViewModel_SelectedServiceChanged;

            // Several arguments use ?. and so pass null when a part of the project is missing. The
            // last argument is the inverse of IsUseFeatureLayersInLayerMapping for the project
            // document.
            SelectExistingMapServiceViewModel.Reset(
                 Wizard.NotificationService,
                 Wizard.ConfigurationProfile,
                 (Wizard as SelectIdentifyLayerWizard).EsriConnectorProjectConnectionManager.WcfConnectionManager,
                 (Wizard as SelectIdentifyLayerWizard).ProjectConfiguration.XsdModel,
                 (Wizard as SelectIdentifyLayerWizard).ProjectConfiguration.XmlModel?.XMLDocument,
                 (Wizard as SelectIdentifyLayerWizard)?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView().ProjectConfig,
                 (Wizard as SelectIdentifyLayerWizard).EsriConnectorProjectConnectionManager?.WcfServerHttpService?.InstanceID,
                 !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping((Wizard as SelectIdentifyLayerWizard).ProjectConfiguration?.XmlModel?.XMLDocument));

            // Taken after Reset, so the baseline reflects the freshly reset selector.
            this.OriginalHashValue = SelectExistingMapServiceViewModel.HashValueForStateChangedCheck;
        }

        /// <summary>
        /// All three values are written together because the layer page reads them together.
        /// </summary>
        private void SelectExistingMapServiceViewModel_SelectedServiceChanged(Ixvetia.XmlModel.Bralemex.Model.ServiceInformation.ServiceInformationDto service, ArcGisApi.Model.Map loadedMap, System.Collections.Generic.List<Ixvetia.Shared.XmlAdapter.IXmlElement> existingLayerMapping)
        {
            Wizard.State.SelectedArcGisService = service;
            Wizard.State.SelectedArcGisServiceLoadedMap = loadedMap;
            Wizard.State.SelectedArcGisServiceExistingLayerMapping = existingLayerMapping;

            // IsWfsMap is derived from the loaded map, so bindings need telling after the map
            // changes.
            NotifyOfPropertyChange(() => Wizard.State.IsWfsMap);

            HasChanges = true;

            // The summary shows the service's REST URL, or null when no service is given.
            Wizard.SetSummaryValue(
                this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SUMMARY",
                "SELECT_IDENTIFY_LAYER_WIZARD_SELECT",
                service?.ServiceUrlRest,
                true, true, true);

            // The wizard is refreshed only after the state and summary are fully updated.
            Wizard.UpdateWizard();
        }

        public override void UpdatePage()
        {
            base.UpdatePage();
        }
    }
}
