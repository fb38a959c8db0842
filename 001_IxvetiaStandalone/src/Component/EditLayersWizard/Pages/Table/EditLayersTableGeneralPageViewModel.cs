/*
 * Sets up the general attribute page for a table layer. On opening, it gives the wizard's current
 * edit layer a new XML element wrapper built by the service and fills Attributes from that
 * element. On leaving, it writes the page summary.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages.Table
{
    public class EditLayersTableGeneralPageViewModel : EditLayersLayerAttributePageViewModel
    {
        public EditLayersTableGeneralPageViewModel()
        {
        }

        public override string PageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_GENERAL");

        /// <summary>
        /// Static, so other pages such as the table edit operations page can file their summary
        /// values under this page's name.
        /// </summary>
        public static string GeneralPageName => GlobalisationHelper.LocaliseString("EDIT_LAYERS_WIZARD_GENERAL");

        #region Methods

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
            // The wrapper is created anew on every call, replacing the object the current layer
            // held before.
            EditLayerElement currentElement = EditLayersWizard.State.CurrentEditLayer;
            // create new
            currentElement.XmlElementWrapper =
                new EditLayerXmlElementWrapper(
                    EditLayersWizardService.CreateEditLayerXmlElementWrapper(
                        currentElement));

            Attributes.Clear();
            // The list is built from the newly assigned element, so this must run after the
            // wrapper is set; the names table_name and extcallid are passed to the service along
            // with it.
            Attributes.AddRange(
                EditLayersWizardService.GetAttributeAndResourceViewModels(
                    currentElement.XmlElementWrapper.XmlElement,
                    new List<string> { "table_name", "extcallid" }));
        }

        /// <summary>
        /// Next page opened.
        /// </summary>
        public override void NextPageOpened()
        {
            base.NextPageOpened();

            WriteSummary(PageName);
        }

        #endregion
    }
}
