/*
 * Base class for the edit-layer pages that show layer attributes. It holds the Attributes list,
 * gives typed access to the wizard and its service, and writes each attribute's name and value
 * into a summary chapter. Subclasses fill Attributes and then call WriteSummary.
 */
using Caliburn.Micro;
using Ixvetia.Standalone.Component.EditLayersWizard.Model;
using Ixvetia.Standalone.Component.EditLayersWizard.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.EditLayersWizard.Pages
{
    public abstract class EditLayersLayerAttributePageViewModel :
        WizardPageViewModel<WizardViewModel<EditLayersWizardState>, EditLayersWizardState>
    {
        public BindableCollection<IAttributeContainerViewModel> Attributes { get; } =
            new BindableCollection<IAttributeContainerViewModel>();

        /// <summary>
        /// Uses an "as" cast, so this is null when the wizard is of another type, and
        /// EditLayersWizardService then cannot be reached.
        /// </summary>
        protected EditLayersWizard EditLayersWizard => Wizard as EditLayersWizard;
        protected EditLayersWizardService EditLayersWizardService => EditLayersWizard.EditLayersWizardService;

        protected void WriteSummary(string chapterName)
        {
            foreach (var attribute in Attributes)
            {
                // An attribute that is neither node type is written with an empty value. An
                // AttributeNodeViewModel whose IsDefault is true is written with its DefaultValue
                // instead of its Value. A ResourceNodeViewModel is checked last, so its Value wins
                // if both casts succeed.
                var value = string.Empty;
                var model = attribute as AttributeNodeViewModel;
                var res = attribute as ResourceNodeViewModel;
                if (model != null)
                {
                    value = model.IsDefault ? model.DefaultValue : model.Value;
                }

                if (res != null)
                {
                    value = res.Value;
                }

                Wizard.SetSummaryValue(
                    this,
                    chapterName,
                    attribute.Name,
                    value);
            }
        }
    }
}
