/*
 * Second wizard page, showing the layers of the map service chosen on the earlier page. It reads
 * the selected service, its loaded map and its existing layer mapping from the shared wizard
 * state, and turns them into one sorted Layers list. It stores a hash of the existing mapping so
 * that a reopened wizard can tell whether that mapping has changed since the list was built.
 * Moving on is allowed only when every layer is valid. Moving on also rewrites this page's summary
 * chapters from each layer's recorded changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard
{
    public class SelectIdentifyLayerViewModel : WizardPageViewModel<WizardViewModel<SelectIdentifyLayerWizardState>, SelectIdentifyLayerWizardState>
    {
        public override string PageName
        {
            get
            {
                return Globalisation.Helper.GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER");
            }
        }

        public override bool IsNextPageAllowed()
        {
            // All returns true on an empty list, so a service with no layers still lets the user
            // continue.
            return Wizard.State.Layers.All(l => l.IsValid);
        }

        public override bool IsShowWarningWhenReopened
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// With no recorded hash the page counts as valid. Otherwise it is valid only if the hash
        /// of the current existing mapping still equals the one recorded when the list was built.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return
                string.IsNullOrEmpty(Wizard.State.OriginalHashValue) ||
                string.Equals(Wizard.State.OriginalHashValue, LayerElement.GetHashValueFromLayers(GetExistingLayerMappingToLayers()));
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            DispatcherHelper.SetWindowBusyState(true);

            try
            {
                // Cleared first so that rebuilding the page on a later opening does not append
                // duplicates.
                Wizard.State.Layers.Clear();

                var existingLayerMapping = GetExistingLayerMappingToLayers();
                // Only the existing mapping is hashed, not the added service layers, which matches
                // what IsPageStillValidAfterWizardClosed recomputes.
                Wizard.State.OriginalHashValue = LayerElement.GetHashValueFromLayers(existingLayerMapping);

                // Existing mappings come first, then the service layers not yet mapped. OrderBy
                // then interleaves both groups by ServiceLayerId; for example, existing id 3 and
                // new id 1 end up as 1, 3.
                existingLayerMapping.Concat(new ModelMapper().GetNotAlreadyExistingLayersFromRestToLayers((Wizard as SelectIdentifyLayerWizard).ProjectConfiguration.XmlModel, existingLayerMapping, Wizard.State.SelectedArcGisServiceLoadedMap, Wizard.State.SelectedArcGisService.ServiceId, Wizard.ConfigurationProfile.ProjectLanguage))
                    .OrderBy(l => l.Layer.ServiceLayerId)
                    .ToList()
                    .ForEach(l => Wizard.State.Layers.Add(l));

                // The filtered view is rebuilt from the fresh Layers list.
                Wizard.State.UpdateFilteredLayers();

                DispatcherHelper.SetWindowBusyState(false);
            }
            catch (Exception ex)
            {
                // Busy state is cleared on both paths before the failure is rethrown, with the
                // original message and stack trace folded into the text.
                DispatcherHelper.SetWindowBusyState(false);
                throw new Exception("OpenedFirstTimeOrPageNotValidAfterWizardClosed(): " + ex?.Message + "\n" + ex?.StackTrace);
            }
        }

        public override void NextPageOpened()
        {
            // The summary is written before the base call runs.
            CreateWizardSummary();
            base.NextPageOpened();
        }

        private List<LayerElement> GetExistingLayerMappingToLayers()
        {
            return new ModelMapper().GetExistingLayerMappingToLayers(
                (Wizard as SelectIdentifyLayerWizard).ProjectConfiguration.XmlModel,
                Wizard.State.SelectedArcGisServiceExistingLayerMapping,
                Wizard.State.SelectedArcGisServiceLoadedMap,
                Wizard.State.SelectedArcGisService.ServiceId,
                Wizard.ConfigurationProfile.ProjectLanguage);
        }

        private void CreateWizardSummary()
        {
            // Both chapters are removed first, so entries from an earlier pass do not remain once
            // a layer no longer has changes.
            Wizard.RemoveSummaryChaper(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER");
            Wizard.RemoveSummaryChaper(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SEARCHRESULTS");

            // A layer gets a summary entry only when it has changes, keyed "Layer: " plus its
            // LayerID. Its changes are joined with ", ", so changes A and B read "A, B".
            Wizard.State.Layers.ToList().ForEach(l =>
            {
                if (l.GetChanges().Count > 0)
                {
                    Wizard.SetSummaryValue(
                        this,
                        "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER",
                        "Layer: " + l.LayerID,
                        string.Join(", ", l.GetChanges()),
                        true,
                        true);
                }

                if (l.GetSearchResultChanges().Count > 0)
                {
                    Wizard.SetSummaryValue(
                        this,
                        "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SEARCHRESULTS",
                        "Layer: " + l.LayerID,
                        string.Join(", ", l.GetSearchResultChanges()),
                        true,
                        true);
                }
            });
        }

        public override void UpdatePage()
        {
            // Raised so that bindings on the layer list refresh before the base update.
            NotifyOfPropertyChange(() => Wizard.State.Layers);
            
            base.UpdatePage();
        }
    }
}
