/*
 * First page for a layer: it builds the layer's edit layer element wrapper and shows view models
 * for its general attributes. It never blocks moving on, and it reports itself as not valid after
 * the wizard closes.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Layer
{
    using System.Collections.Generic;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Standalone.Component.EditLayersWizard.Model;

    public class EditLayersLayerGeneralPageViewModel : EditLayersLayerAttributePageViewModel
    {
        public EditLayersLayerGeneralPageViewModel()
        {
        }

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_GENERAL");

        public static string GeneralPageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_GENERAL");


        #region IWizardStateAwarePageViewModel

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            var layer = EditLayersWizard.State.CurrentEditLayer;
            // A new wrapper replaces any wrapper the current layer held before.
            layer.XmlElementWrapper = new EditLayerXmlElementWrapper(EditLayersWizardService.CreateEditLayerXmlElementWrapper(layer));

            Attributes.Clear();
            // Replaces the shown attributes with view models for the four general attributes of
            // the new element.
            Attributes.AddRange(EditLayersWizardService.GetAttributeAndResourceViewModels(layer.XmlElementWrapper.XmlElement, new List<string>() { "editlayernamealias", "edit_type", "editlayer_hint", "extcallid" }));
        }

        public override void NextPageOpened()
        {
            base.NextPageOpened();

            WriteSummary(PageName);
        }
        #endregion
    }
}
