/*
 * Lets the user choose between a popup and an iframe display mode for the integration element
 * being edited, and keeps that element's XML children in step with the choice. On first open it
 * looks for an existing popup or iframe child on the cloned integration element and picks the mode
 * from it; failing that, it decides from the ProOffice page's call type, and otherwise defaults to
 * iframe. Setting SelectedDisplayMode swaps the mode child on the parent and reloads the attribute
 * list for that child. It then raises change notifications and rebuilds the summary chapter
 * through UpdatePage. The cached popup and iframe elements let a switch back reattach the earlier
 * element and its edits instead of creating a new one.
 */
using System;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class SelectDisplayModePageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_DISPLAYMODE_TITLE");

        [GlobalisationUpdateScreenProperty]
        public string TargetWindowText => GetAttributeName(Wizard.ConfigurationProfile, ProjectConfiguration,
            BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_POPUP, BralemexSchemaConstants.ATTRIBUTE_TARGET);

        [GlobalisationUpdateScreenProperty]
        public string PopupOptionsText => GetAttributeName(Wizard.ConfigurationProfile, ProjectConfiguration,
            BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_POPUP, BralemexSchemaConstants.ATTRIBUTE_POPUP_OPTIONS);

        [GlobalisationUpdateScreenProperty]
        public string WindowTypeText => GetAttributeName(Wizard.ConfigurationProfile, ProjectConfiguration,
            BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_IFRAME, BralemexSchemaConstants.ATTRIBUTE_WINDOW_TYPE);

        /// <summary>
        /// Reaches the project configuration through the wizard's loading tree view, and yields
        /// null if the tree view or its config is missing.
        /// </summary>
        private IProjectConfiguration ProjectConfiguration => ((IntegrationWizard)(object)Wizard)?.LoadingTreeview?.ProjectConfig;

        public bool IsIFrame => WizardState.IsIFrame;

        public bool IsPopup => WizardState.IsPopup;

        public string SelectedDisplayMode
        {
            get => WizardState.SelectedDisplayMode;
            set
            {
                // The compound OR keeps HasChanges true once any real change has been made, so
                // reselecting the same mode never clears it.
                HasChanges |= WizardState.SelectedDisplayMode != value;
                WizardState.SelectedDisplayMode = value;
                // The mode element is rebuilt on every set, even when the value is unchanged; the
                // same-mode case just reattaches the current element.
                DisplayModeChanged(WizardState.SelectedDisplayMode);
                NotifyOfPropertyChange(() => IsIFrame);
                NotifyOfPropertyChange(() => IsPopup);
                UpdatePage();
            }
        }

        public DelegatedCommand RadioButtonCommand
        {
            get
            {
                // A new command is built on each get, and it can run only with a non-null
                // parameter, which is cast to the mode's localisation key.
                return new DelegatedCommand(p => p != null, p =>
                {
                    SelectedDisplayMode = (string)p;
                    return System.Threading.Tasks.Task.FromResult(0);
                });
            }
        }

        public AttributeAndResourceListViewModel AttributeAndResourceListViewModel { get; } = new AttributeAndResourceListViewModel();

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        private IXmlElement ExistingPopupElement { get; set; }

        private IXmlElement ExistingIFrameElement { get; set; }

        private IXmlElement CurrentElement { get; set; }

        /// <summary>
        /// All edits go to the clone of the selected integration element kept in the wizard state,
        /// not to the element itself.
        /// </summary>
        private IXmlElement ParentElement
        {
            get { return WizardState.SelectedIntegrationElementPropertyClone; }
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // The first match of each kind is cached here so that DisplayModeChanged can reuse it
            // rather than create a fresh element.
            ExistingPopupElement = ParentElement?.SearchChildrenByNameBreadthFirst(BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_POPUP)?.FirstOrDefault();
            ExistingIFrameElement = ParentElement?.SearchChildrenByNameBreadthFirst(BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_IFRAME)?.FirstOrDefault();

            var isPopup = ExistingPopupElement != null;
            var isIFrame = ExistingIFrameElement != null;

            // Popup is checked before iframe, so if both children exist, popup mode is chosen.
            if (isPopup)
            {
                SelectedDisplayMode = "INTEGRATION_WIZARD_DISPLAYMODE_POPUP";
            }
            else if (isIFrame)
            {
                SelectedDisplayMode = "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME";
            }
            else if (WizardState.IsProOffice)
            {
                if (Wizard.Pages.OfType<ProOfficePageViewModel>().FirstOrDefault()?.CallType == CallTypeEnum.DIRECT)
                {
                    SelectedDisplayMode = "INTEGRATION_WIZARD_DISPLAYMODE_POPUP"; //popup direct
                    // The attribute values are written after SelectedDisplayMode is set because
                    // the setter reloads the attribute list for the new element; values written
                    // before would land in the old list.
                    AttributeAndResourceListViewModel.Attributes.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_TARGET)).Value = "to_german";
                    AttributeAndResourceListViewModel.Attributes.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_POPUP_OPTIONS)).Value = "";
                }
                else
                {
                    SelectedDisplayMode = "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME"; //IFrame
                    AttributeAndResourceListViewModel.Attributes.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_TARGET)).Value = "po_frame";
                    AttributeAndResourceListViewModel.Attributes.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_WINDOW_TYPE)).Value = "Top right";
                }
            }
            else
            {
                SelectedDisplayMode = "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME";
            }
        }

        private void DisplayModeChanged(string selectedDisplayMode)
        {
            // Any key other than the iframe key is treated as popup here.
            var elementName = "";
            IXmlElement existingElement = null;
            if (string.Equals(selectedDisplayMode, "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME"))
            {
                elementName = BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_IFRAME;
                existingElement = ExistingIFrameElement;
            }
            else
            {
                elementName = BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_POPUP;
                existingElement = ExistingPopupElement;
            }

            // Both kinds of mode child are removed first, so the parent ends up holding only the
            // one reattached or created below.
            ParentElement.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_POPUP);
            ParentElement.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_IFRAME);

            // Example: the current element is a popup and the user picks iframe with none cached,
            // so the names differ and a new iframe element is created and cached. Picking popup
            // again then finds ExistingPopupElement and reattaches it.
            if (!string.Equals(elementName, CurrentElement?.Name))
            {
                CurrentElement = existingElement ?? ProjectConfiguration.BralemexSchema
                                              .AddElementToParentWithSubElementsAndResources(
                                                  ProjectConfiguration.XmlModel, elementName, ParentElement, true,
                                                  default(ProjectconfigurationType), true);
                // Only a reused element is appended here; a new element is handed ParentElement in
                // the call above.
                if (existingElement != null)
                {
                    ParentElement.AddChildElementToEnd(CurrentElement);
                }

                if (string.Equals(selectedDisplayMode, "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME"))
                {
                    ExistingIFrameElement = CurrentElement;
                }
                else
                {
                    ExistingPopupElement = CurrentElement;
                }
            }
            else
            {
                // Same mode reselected: the current element was removed above and is put back at
                // the end.
                ParentElement.AddChildElementToEnd(CurrentElement);
            }

            // Rebuilds the page's attribute list from CurrentElement, so the attributes shown
            // always belong to the active mode element.
            new XmlElementPropertyLoaderService().CreateAndReloadAttributeList(Wizard.Container, Wizard.EventAggregator, Wizard.ConfigurationProfile,
                this.ProjectConfiguration, AttributeAndResourceListViewModel, CurrentElement);
        }


        /// <summary>
        /// Finds the named attribute on the schema element and builds its display name in the
        /// current language, with the debug flag from the profile. If the configuration, schema
        /// element or attribute is missing, the null is passed on or returned.
        /// </summary>
        public static string GetAttributeName(ConfigurationProfile configurationProfile, IProjectConfiguration projectConfig, string elementName, string attributeName)
        {
            var attributeNode = projectConfig?.XsdModel?.GetSchemaElementByName(elementName)
                ?.Attributes?.FirstOrDefault(a => string.Equals(a?.GetName(), attributeName));
            return projectConfig?.BralemexSchema?.GenerateAttributeName(attributeNode,
                Globalisation.Settings.GlobalisationSettings.Instance.Language, configurationProfile.IsDebugMode);
        }

        private void UpdateSummary()
        {
            // The chapter is cleared first so that rows from the previous mode, such as popup
            // options after a switch to iframe, do not linger.
            Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_DISPLAYMODE_TITLE", false);

            Wizard.SetSummaryValue(this,
                "INTEGRATION_WIZARD_DISPLAYMODE_TITLE",
                "INTEGRATION_WIZARD_DISPLAYMODE_TITLE",
                GlobalisationHelper.LocaliseString(SelectedDisplayMode), false, true, true);

            // The target row is written for both modes, taking its value from the target attribute
            // in the reloaded list.
            Wizard.SetSummaryValue(this,
                "INTEGRATION_WIZARD_DISPLAYMODE_TITLE",
                TargetWindowText,
                AttributeAndResourceListViewModel?.Attributes?.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_TARGET))?.Value, false, true, false);

            if (IsPopup)
            {
                // For popup, the summary shows the popup options as rendered by their own view
                // model rather than the raw attribute value.
                var popupOptionsAttribute = AttributeAndResourceListViewModel?.Attributes?.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_POPUP_OPTIONS));
                Wizard.SetSummaryValue(this,
                    "INTEGRATION_WIZARD_DISPLAYMODE_TITLE",
                    PopupOptionsText,
                    popupOptionsAttribute?.PopupOptionsViewModel?.ValueAsString, false, true, false);
            }
            else
            {
                // For iframe, the summary shows the chosen allowed value, or the attribute's
                // default if none was chosen.
                var windowTypeAttribute = AttributeAndResourceListViewModel?.Attributes?.OfType<AttributeNodeViewModel>().FirstOrDefault(a => string.Equals(a.AttributeName, BralemexSchemaConstants.ATTRIBUTE_WINDOW_TYPE));
                Wizard.SetSummaryValue(this,
                    "INTEGRATION_WIZARD_DISPLAYMODE_TITLE",
                    WindowTypeText,
                    windowTypeAttribute?.SelectedAllowedValue ?? windowTypeAttribute?.DefaultValue, false, true, false);
            }
        }

        public override void UpdatePage()
        {
            // The summary is rebuilt before the base update so that the base runs on the current
            // values.
            UpdateSummary();
            base.UpdatePage();
        }
    }
}
