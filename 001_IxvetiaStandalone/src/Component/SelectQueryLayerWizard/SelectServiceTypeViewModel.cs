/*
 * Wizard page that lets the user choose whether the query is added as a layer or as a table. The
 * choice is stored in the shared wizard state's IsAddAsLayer flag and written into the summary
 * when moving forward. The page needs no loading or revalidation, so its lifecycle overrides do
 * nothing beyond the base behaviour.
 */
using System.Threading.Tasks;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.ShowElementAttributeLocation.Model;
using Ixvetia.Standalone.Shared.Wizard;
using System;
using Ixvetia.XmlModel.Model.Properties;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard{
	public class SelectServiceTypeViewModel : Ixvetia.Standalone.Shared.Wizard.WizardPageViewModel<Ixvetia.Standalone.Shared.Wizard.WizardViewModel<SelectQueryLayerWizardState>, SelectQueryLayerWizardState> {
		public override bool FirstTimeOpened { get; set; }
		public override string PageName => GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH_TYPE");
		/// <summary>
		/// A new command object is created on every read of this property. It is disabled for a
		/// null parameter.
		/// </summary>
		public DelegatedCommand RadioButtonCommand => new DelegatedCommand(
			x => x != null,
			x => {
				// IsAddAsLayer becomes true only when the parameter equals the layer key; any
				// other non-null value selects table.
				Wizard.State.IsAddAsLayer = object.Equals(x, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH_TYPE_LAYER");
				HasChanges = true;
				return Task.FromResult(0);
			});

		public override bool IsNextPageAllowed() {
			// Besides answering the navigation query, this records the chosen type in the summary,
			// so moving on is always allowed.
			Wizard.SetSummaryValue(this, "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_SUMMARY", "SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH_TYPE", Wizard.State.IsAddAsLayer ? GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH_TYPE_LAYER"): GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCH_TYPE_TABLE"));
			return true;
		}
		/// <summary>
		/// The page holds no loaded data, so it never needs rebuilding after a reopen.
		/// </summary>
		public override bool IsPageStillValidAfterWizardClosed() { return true; }
		public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed() { }
		public override void NextPageOpened() { base.NextPageOpened();}
			
		public override void UpdatePage() { base.UpdatePage();}
	}
}
