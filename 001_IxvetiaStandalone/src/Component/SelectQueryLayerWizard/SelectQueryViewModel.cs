/*
 * Builds the layer-selection page of the select-query layer wizard. When the page is first opened,
 * or when it is stale after a reopen, it fills the wizard state with search categories and layer
 * elements. On moving forward it turns each layer's recorded changes into summary entries.
 * ModelMapper supplies both the layers already mapped in the project configuration and the service
 * layers not yet mapped, and the two are joined into one list. A hash of the existing mappings
 * plus the search categories is stored at fill time so that a later reopen can tell whether the
 * page must be rebuilt.
 */
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.Shared.Helper;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard{
	public class SelectQueryViewModel : Ixvetia.Standalone.Shared.Wizard.WizardPageViewModel<Ixvetia.Standalone.Shared.Wizard.WizardViewModel<SelectQueryLayerWizardState>, SelectQueryLayerWizardState> {
		public override string PageName => GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER");
		public override bool IsShowWarningWhenReopened => true;

		/// <summary>
		/// Forward navigation needs every layer to report itself valid; with no layers at all, All
		/// returns true and the page passes.
		/// </summary>
		public override bool IsNextPageAllowed() {return Wizard.State.Layers.All(l => l.IsValid);}
		/// <summary>
		/// The page stays valid when no hash was ever stored, or when the hash recomputed from the
		/// current existing mappings and search categories equals the stored one. Any change to
		/// either makes the strings differ and the page counts as stale.
		/// </summary>
		public override bool IsPageStillValidAfterWizardClosed() { return string.IsNullOrEmpty(Wizard.State.OriginalHashValue) || string.Equals(Wizard.State.OriginalHashValue, LayerElement.GetHashValueFromLayers(GetExistingLayerMappingToLayers(), GetSearchCategories()));}
		public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed() {
			DispatcherHelper.SetWindowBusyState(true);
			try {
				// Both lists are emptied first so a rebuild after a stale reopen does not keep
				// entries from the previous fill.
				Wizard.State.Layers.Clear();
				Wizard.State.SearchCategories.Clear();
				// The category list always begins with a null entry, ahead of the categories read
				// from the configuration.
				Wizard.State.SearchCategories.Add(null);
				List<SearchCategory> searchCategories = GetSearchCategories();
				searchCategories.ForEach(sc => Wizard.State.SearchCategories.Add(sc));
				List<LayerElement> existingLayerMappingToLayers = GetExistingLayerMappingToLayers();
				// The hash is taken from the existing mappings only, before the unmapped service
				// layers are appended. This matches what IsPageStillValidAfterWizardClosed
				// recomputes.
				Wizard.State.OriginalHashValue = LayerElement.GetHashValueFromLayers(existingLayerMappingToLayers, searchCategories);
				// Existing mappings are passed to the mapper so it can skip service layers that
				// are already mapped; the combined list holds existing layers first, then the new
				// ones.
				List<LayerElement> layerElements = existingLayerMappingToLayers.Concat(new ModelMapper().GetNotAlreadyExistingLayersFromRestToLayers(Wizard.State, Wizard.NotificationService, ((SelectQueryLayerWizard) Wizard).ProjectConfiguration.XsdModel, existingLayerMappingToLayers, ((SelectQueryLayerWizard) Wizard).ProjectConfiguration.XmlModel, Wizard.State.SelectedArcGisServiceLoadedMap, Wizard.ConfigurationProfile.ProjectLanguage)).ToList();
				layerElements.ForEach(l => Wizard.State.Layers.Add(l));
				// The filtered view is refreshed only when at least one layer was loaded.
				if (layerElements.Count > 0) {
					Wizard.State.UpdateFilteredLayers();
				}
				DispatcherHelper.SetWindowBusyState(false);
			} catch (Exception ex) {
				// The busy state is cleared on the failure path too, before the error is rethrown
				// with the original message and stack trace folded into a new exception's message.
				DispatcherHelper.SetWindowBusyState(false);
				throw new Exception("OpenedFirstTimeOrPageNotValidAfterWizardClosed(): " + ex?.Message + "\n" + ex?.StackTrace);
			}
		}
		public override void NextPageOpened() {
			// The summary is rebuilt before the base class handles moving on.
			CreateWizardSummary();
			base.NextPageOpened();
		}

		private List<LayerElement> GetExistingLayerMappingToLayers() {
			return new ModelMapper().GetExistingLayerMappingToLayers(
				Wizard.State, Wizard.NotificationService, 
				((SelectQueryLayerWizard)Wizard).ProjectConfiguration.XsdModel, 
				((SelectQueryLayerWizard)Wizard).ProjectConfiguration.XmlModel, 
				Wizard.State.SelectedArcGisServiceExistingLayerMapping, 
				Wizard.State.SelectedArcGisServiceLoadedMap, 
				Wizard.ConfigurationProfile.ProjectLanguage);
		}

		private List<SearchCategory> GetSearchCategories() {
			return new ModelMapper().GetSearchCategories(
				Wizard.ConfigurationProfile, 
				Wizard.NotificationService,
				((SelectQueryLayerWizard) Wizard).ProjectConfiguration.BralemexSchema,
				((SelectQueryLayerWizard) Wizard).ProjectConfiguration.XmlModel
			);
		}

		private void CreateWizardSummary() {
			// All four chapters this page writes are removed first, so revisiting the page
			// replaces earlier entries instead of piling up duplicates.
			Wizard.RemoveSummaryChaper(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER");
			Wizard.RemoveSummaryChaper(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SEARCHRESULTS");
			Wizard.RemoveSummaryChaper(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY");
			Wizard.RemoveSummaryChaper(this, "SELECT_IDENTIFY_LAYER_WIZARD_ADD_SEARCHCATEGORY");
			// A chapter entry is written only when there are changes. For example, two category
			// changes "A" and "B" yield the single value "A, B".
			if(Wizard.State.GetSearchCategoryChanges().Count > 0)
				Wizard.SetSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_ADD_SEARCHCATEGORY", "SELECT_IDENTIFY_LAYER_WIZARD_ADD_SEARCHCATEGORY_CREATE", string.Join(", ", Wizard.State.GetSearchCategoryChanges()), true);
			// Each layer can add up to three entries, one per change kind, all labelled "Layer: "
			// plus its ID.
			Wizard.State.Layers.ToList().ForEach(l => {
				if(l.GetChanges().Count > 0)
					Wizard.SetSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER", "Layer: " + l.LayerID, string.Join(", ", l.GetChanges()), true, true, false);
				if(l.GetStoredQueryChanges().Count > 0)
					Wizard.SetSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_STOREDQUERY", "Layer: " + l.LayerID, string.Join(", ", l.GetStoredQueryChanges()), true, true, false);
				if(l.GetSearchResultChanges().Count > 0)
					Wizard.SetSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SEARCHRESULTS", "Layer: " + l.LayerID, string.Join(", ", l.GetSearchResultChanges()), true, true, false);
			});
		}
		public override void UpdatePage() {
			// Raises a change notification for the layer list before the base page update.
			NotifyOfPropertyChange(() => Wizard.State.Layers);
			base.UpdatePage();
		}
	}
}
