/*
 * Loads the general attributes of the WFS layer being edited and writes them into the general
 * summary chapter. That chapter is the one where the select-service page also records the chosen
 * service.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Wfs
{
    public class EditLayersWfsGeneralPageViewModel : EditLayersLayerAttributePageViewModel
    {
        public override string PageName => GeneralPageName;

        public static string GeneralPageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_GENERAL");

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        /// <summary>
        /// On each reload, a new XmlElementWrapper is built for the current edit layer and replaces
        /// the one it had before. The attribute and resource view models are then rebuilt from its
        /// XmlElement, with the four listed attribute names passed to the service.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            var layerToEdit = EditLayersWizard.State.CurrentEditLayer;
            layerToEdit.XmlElementWrapper = new EditLayerXmlElementWrapper(
                EditLayersWizardService.CreateEditLayerXmlElementWrapper(layerToEdit));
            Attributes.Clear();
            Attributes.AddRange(EditLayersWizardService.GetAttributeAndResourceViewModels(
                layerToEdit.XmlElementWrapper.XmlElement,
                new List<string> {"editlayernamealias", "edit_type", "editlayer_hint", "extcallid"}));
        }

        /// <summary>
        /// The chapter name is GeneralPageName, so the attributes are written next to the service
        /// entry from the select-service page.
        /// </summary>
        public override void NextPageOpened()
        {
            base.NextPageOpened();
            WriteSummary(PageName);
        }
    }
}
