using System;

using Caliburn.Micro;

using log4net;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Service;
using Ixvetia.Standalone.Shared.Constant;
using Ixvetia.Standalone.Shared.Enum;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.PrintTemplate;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
    public class SettingsPageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>, PrintTemplateWizardState>
    {
        public override string PageName => GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS");

        public bool IsEsriPrintTool => !WizardState.IsUseNoneEsriPrint;

        /// <summary>
        /// Three-valued flag. In the summary only true adds the "user can change" suffix, so null
        /// and false look the same there.
        /// </summary>
        public bool? IsTitleChangeable
        {
            get => WizardState.IsTitleChangeable;
            set
            {
                WizardState.IsTitleChangeable = value;
                // Runs after the assignment so that the summary and the notifications see the new
                // value. It also runs when code assigns the property, as LoadValues does, and that
                // sets HasChanges as well.
                UpdateProperty();
            }
        }

        public string Title
        {
            get => WizardState.Title;
            set
            {
                WizardState.Title = value;
                UpdateProperty();
            }
        }

        public string Copyright
        {
            get => WizardState.Copyright;
            set
            {
                WizardState.Copyright = value;
                UpdateProperty();
            }
        }

        public bool? IsCopyrightChangeable
        {
            get => WizardState.IsCopyrightChangeable;
            set
            {
                WizardState.IsCopyrightChangeable = value;
                UpdateProperty();
            }
        }

        public string Author
        {
            get => WizardState.Author;
            set
            {
                WizardState.Author = value;
                UpdateProperty();
            }
        }

        public bool? IsAuthorChangeable
        {
            get => WizardState.IsAuthorChangeable;
            set
            {
                WizardState.IsAuthorChangeable = value;
                UpdateProperty();
            }
        }

        public bool? IsCreatorChangeable
        {
            get => WizardState.IsCreatorChangeable;
            set
            {
                WizardState.IsCreatorChangeable = value;
                UpdateProperty();
            }
        }

        public string Creator
        {
            get => WizardState.Creator;
            set
            {
                WizardState.Creator = value;
                UpdateProperty();
            }
        }

        public bool? IsOrganisationChangeable
        {
            get => WizardState.IsOrganisationChangeable;
            set
            {
                WizardState.IsOrganisationChangeable = value;
                UpdateProperty();
            }
        }

        public string Organisation
        {
            get => WizardState.Organisation;
            set
            {
                WizardState.Organisation = value;
                UpdateProperty();
            }
        }


        public bool? IsAddressChangeable
        {
            get => WizardState.IsAddressChangeable;
            set
            {
                WizardState.IsAddressChangeable = value;
                UpdateProperty();
            }
        }

        public string Address
        {
            get => WizardState.Address;
            set
            {
                WizardState.Address = value;
                UpdateProperty();
            }
        }

        public bool? IsDisclaimerChangeable
        {
            get => WizardState.IsDisclaimerChangeable;
            set
            {
                WizardState.IsDisclaimerChangeable = value;
                UpdateProperty();
            }
        }

        public string Disclaimer
        {
            get => WizardState.Disclaimer;
            set
            {
                WizardState.Disclaimer = value;
                UpdateProperty();
            }
        }

        /// <summary>
        /// Unlike the other text values, Logo has no changeable flag, so its summary entry never
        /// gets the suffix.
        /// </summary>
        public string Logo
        {
            get => WizardState.Logo;
            set
            {
                WizardState.Logo = value;
                UpdateProperty();
            }
        }

        /// <summary>
        /// Null when the owning wizard is not a PrintTemplateWizard. That null is passed on to
        /// every LoadService call in LoadValues.
        /// </summary>
        public IProjectConfiguration ProjectConfiguration => Wizard is PrintTemplateWizard printTemplateWizard
            ? printTemplateWizard.ProjectConfiguration
            : null;

        /// <summary>
        /// The page does no validation, so the user can always move on to the next page.
        /// </summary>
        public override bool IsNextPageAllowed() => true;

        public override bool IsPageStillValidAfterWizardClosed() => true;

        /// <summary>
        /// The order matters: HasChanges is set first, then the summary is rebuilt from the current
        /// state, then every bound property is re-notified through UpdatePage.
        /// </summary>
        public void UpdateProperty()
        {
            HasChanges = true;
            UpdateSummary();
            UpdatePage();
        }

        /// <summary>
        /// Works in two passes. First it writes all eight entries under the page's summary group,
        /// then it removes the entries that do not apply to the current print tool mode or that
        /// hold the multiple-values marker. For example, an empty Title with IsTitleChangeable true
        /// gives "-" followed by a space and the localised "can change" text.
        /// </summary>
        public void UpdateSummary()
        {
            // The leading space keeps the suffix apart from the value it follows.
            var canAlwaysChange = " " + GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_CAN_USER_CHANGE_SUMMARY");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_TITLE", $"{(string.IsNullOrEmpty(Title) ? "-" : Title)}{(IsTitleChangeable == true ? canAlwaysChange : "")}");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_CREATOR", $"{(string.IsNullOrEmpty(Creator) ? "-" : Creator)}{(IsCreatorChangeable == true ? canAlwaysChange : "")}");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ORGANISATION", $"{(string.IsNullOrEmpty(Organisation) ? "-" : Organisation)}{(IsOrganisationChangeable == true ? canAlwaysChange : "")}");
            // Line feeds in the address are replaced with spaces so the value shows on one summary
            // line. The null-conditional only matters in theory, because null already takes the
            // "-" branch.
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ADDRESS", $"{(string.IsNullOrEmpty(Address) ? "-" : Address?.Replace("\n", " "))}{(IsAddressChangeable == true ? canAlwaysChange : "")}");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_DISCLAIMER", $"{(string.IsNullOrEmpty(Disclaimer) ? "-" : Disclaimer)}{(IsDisclaimerChangeable == true ? canAlwaysChange : "")}");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_COPYRIGHT", $"{(string.IsNullOrEmpty(Copyright) ? "-" : Copyright)}{(IsCopyrightChangeable == true ? canAlwaysChange : "")}");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_AUTHOR", $"{(string.IsNullOrEmpty(Author) ? "-" : Author)}{(IsAuthorChangeable == true ? canAlwaysChange : "")}");
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_LOGO", $"{(string.IsNullOrEmpty(Logo) ? "-" : Logo)}");


            // A value equal to BralemexSchemaConstants.MultipleValuesString is a marker rather
            // than real text, so its entry is dropped. Title is removed only for that reason and
            // is otherwise shown in both print tool modes.
            if (string.Equals(Title, BralemexSchemaConstants.MultipleValuesString))
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_TITLE");

            // Creator, Organisation, Address, Disclaimer and Logo are dropped in Esri mode, which
            // matches LoadValues loading them only in the other mode.
            if (string.Equals(Creator, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_CREATOR");

            if (string.Equals(Organisation, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ORGANISATION");

            if (string.Equals(Address, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ADDRESS");

            if (string.Equals(Disclaimer, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_DISCLAIMER");

            if (string.Equals(Logo, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_LOGO");

            if (string.Equals(Author, BralemexSchemaConstants.MultipleValuesString) || !IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_AUTHOR");

            if (string.Equals(Copyright, BralemexSchemaConstants.MultipleValuesString) || !IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_COPYRIGHT");
        }

        /// <summary>
        /// LoadValues already rebuilds the summary through the property setters. However, each text
        /// value is set before its flag, and the flags go straight into WizardState, so this last
        /// UpdateSummary is what makes the summary reflect the loaded flags.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            LoadValues();
            UpdateSummary();
        }


        private void LoadValues()
        {
            // Text values go through the property setters, which run UpdateProperty, while the
            // flags are written straight to WizardState without notification. A fresh LoadService
            // is created for each call. Only the text lookups get the project language; the flag
            // lookups take only the mode and the configuration.
            Title = new LoadService().GetTitleFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
            WizardState.IsTitleChangeable = new LoadService().GetIsTitleChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);

            // Only the fields of the current mode are loaded. Fields of the other mode keep
            // whatever WizardState already held.
            if (IsEsriPrintTool)
            {
                Author = new LoadService().GetAuthorFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
                WizardState.IsAuthorChangeable = new LoadService().GetIsAuthorChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);
                Copyright = new LoadService().GetCopyrightFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
                WizardState.IsCopyrightChangeable = new LoadService().GetIsCopyrightChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);
            }
            else
            {
                Creator = new LoadService().GetCreatorFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
                WizardState.IsCreatorChangeable = new LoadService().GetIsCreatorChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);
                Organisation = new LoadService().GetOrganisationFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
                WizardState.IsOrganisationChangeable = new LoadService().GetIsOrganisationChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);
                Address = new LoadService().GetAddressFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
                WizardState.IsAddressChangeable = new LoadService().GetIsAddressChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);
                Disclaimer = new LoadService().GetDisclaimerFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
                WizardState.IsDisclaimerChangeable = new LoadService().GetIsDisclaimerChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);
                Logo = new LoadService().GetLogoFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
            }

            // Needed because the flags above bypassed UpdateProperty, so their bindings have not
            // yet been told about the new values.
            UpdatePage();
        }
        
        /// <summary>
        /// Re-notifies every bound property, IsEsriPrintTool included, so the view refreshes after
        /// changes made directly on WizardState. It then defers to the base page update.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => Title);
            NotifyOfPropertyChange(() => Creator);
            NotifyOfPropertyChange(() => Organisation);
            NotifyOfPropertyChange(() => Address);
            NotifyOfPropertyChange(() => Disclaimer);
            NotifyOfPropertyChange(() => Author);
            NotifyOfPropertyChange(() => Copyright);
            NotifyOfPropertyChange(() => Logo);
            NotifyOfPropertyChange(() => IsTitleChangeable);
            NotifyOfPropertyChange(() => IsCreatorChangeable);
            NotifyOfPropertyChange(() => IsOrganisationChangeable);
            NotifyOfPropertyChange(() => IsAddressChangeable);
            NotifyOfPropertyChange(() => IsDisclaimerChangeable);
            NotifyOfPropertyChange(() => IsAuthorChangeable);
            NotifyOfPropertyChange(() => IsCopyrightChangeable);
            NotifyOfPropertyChange(() => IsEsriPrintTool);
            base.UpdatePage();
        }
    }
}
