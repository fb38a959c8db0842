using System;
using System.Linq.Expressions;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Model;
using Ixvetia.Standalone.Component.PrintTemplateWizard.Service;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using static Ixvetia.Globalisation.Helper.GlobalisationHelper;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard
{
	/// <summary>
	/// Keeps no fields of its own: every getter and setter goes straight to WizardState, so the
	/// page shows whatever that state currently holds.
	/// </summary>
	public class SettingsPageViewModel : WizardPageViewModel<WizardViewModel<PrintTemplateWizardState>, PrintTemplateWizardState>
	{
		#region property members

		/// <summary>
		/// Forwards to the globalisation helper. The page name and the summary suffix are looked up
		/// on every call rather than cached.
		/// </summary>
		private static string LocaliseString(string key) => Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString(key);

		public override string PageName
		{
			get { return LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS"); }
		}

		/// <summary>
		/// True when the state does not ask for a non-Esri print. This flag decides which fields
		/// LoadValues fills and which summary entries UpdateSummary keeps.
		/// </summary>
		public bool IsEsriPrintTool 
		{
			get { return !WizardState.IsUseNoneEsriPrint; }
		}

		/// <summary>
		/// The changeable flags are nullable. UpdateSummary treats null as false, so no "can
		/// change" suffix is shown until a flag is actually set to true.
		/// </summary>
		public bool? IsTitleChangeable
		{
			get => WizardState.IsTitleChangeable;
			set
			{
				WizardState.IsTitleChangeable = value;
				UpdateProperty();
			}
		}

		public string Title
		{
			get { return WizardState.Title; }
			set
			{
				WizardState.Title = value;
                UpdateProperty();
            }
		}

		public string Copyright
		{
			get { return WizardState.Copyright; }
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
			get { return WizardState.Author; }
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
			get { return WizardState.Creator; }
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
			get { return WizardState.Organisation; }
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
			get { return WizardState.Address; }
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
			get { return WizardState.Disclaimer; }
			set
			{
				WizardState.Disclaimer = value;
                UpdateProperty();
            }
		}

		public string Logo
		{
			get { return WizardState.Logo; }
			set
			{
				WizardState.Logo = value;
                UpdateProperty();
            }
		}

		/// <summary>
		/// Null when the wizard is not a PrintTemplateWizard. That null is then passed to every
		/// LoadService call in LoadValues.
		/// </summary>
		public IProjectConfiguration ProjectConfiguration => (Wizard as PrintTemplateWizard)?.ProjectConfiguration;
		#endregion

		/// <summary>
		/// Returns true unconditionally, so this page accepts any combination of values, including
		/// empty ones, before moving on.
		/// </summary>
		public override bool IsNextPageAllowed()
		{
			return true;
		}

		/// <summary>
		/// Always reports the page as still valid after the wizard closed.
		/// </summary>
		public override bool IsPageStillValidAfterWizardClosed()
		{
			return true;
		}

        /// <summary>
		/// Update property if something changed
		/// </summary>
		public void UpdateProperty()
		{
			// Sets HasChanges before rebuilding the summary and notifying. Because LoadValues
			// assigns values through these setters, loading from the templates also marks the page
			// as changed.
			HasChanges = true;

            UpdateSummary();
            UpdatePage();
        }

		public void UpdateSummary()
		{
			// Appended to a value whose flag is true. The leading space separates it from the
			// value: a title "Plan" with IsTitleChangeable true becomes "Plan", a space, then the
			// localised suffix.
			var canUserChangeValueString = " " + LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_CAN_USER_CHANGE_SUMMARY");

            // All eight entries are written first under the same section key, and the conditional
            // removals below take out the ones that don't apply. A null or empty value shows "-",
            // and a null flag counts as false.
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_TITLE",
				(string.IsNullOrEmpty(Title) ? "-" : Title) + (IsTitleChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

			Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_CREATOR",
				(string.IsNullOrEmpty(Creator) ? "-" : Creator) + (IsCreatorChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

			Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ORGANISATION",
				(string.IsNullOrEmpty(Organisation) ? "-" : Organisation) + (IsOrganisationChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

			// Each "\n" in the address becomes a space, so a multi-line address shows on one
			// summary line; "Main St\n12" becomes "Main St 12".
			Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ADDRESS",
				(string.IsNullOrEmpty(Address) ? "-" : Address?.Replace("\n", " ")) + (IsAddressChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

			Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_DISCLAIMER",
				(string.IsNullOrEmpty(Disclaimer) ? "-" : Disclaimer) + (IsDisclaimerChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

			Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_COPYRIGHT",
				(string.IsNullOrEmpty(Copyright) ? "-" : Copyright) + (IsCopyrightChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

			Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_AUTHOR",
				(string.IsNullOrEmpty(Author) ? "-" : Author) + (IsAuthorChangeable.GetValueOrDefault() ? canUserChangeValueString : ""), true, true, true);

            // The logo has no changeable flag, so it never gets the suffix; a null or empty logo
            // shows "-".
            Wizard.SetSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_LOGO",
				string.IsNullOrEmpty(Logo) ? "-" : Logo ?? "", true, true, true);

            // A value equal to the multiple-values marker is removed from the summary instead of
            // showing the marker. The title entry is removed only in that case, because the title
            // is loaded for both print tools.
            if (string.Equals(Title, BralemexSchemaConstants.MultipleValuesString))
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_TITLE", true);

			if (string.Equals(Creator, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_CREATOR", true);

			if (string.Equals(Organisation, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ORGANISATION", true);

			if (string.Equals(Address, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_ADDRESS", true);

			if (string.Equals(Disclaimer, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_DISCLAIMER", true);

			if (string.Equals(Logo, BralemexSchemaConstants.MultipleValuesString) || IsEsriPrintTool)
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_LOGO", true);

			if (string.Equals(Author, BralemexSchemaConstants.MultipleValuesString) || !IsEsriPrintTool)
				Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_AUTHOR", true);

            if (string.Equals(Copyright, BralemexSchemaConstants.MultipleValuesString) || !IsEsriPrintTool)
                Wizard.RemoveSummaryValue(this, "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS", "WIZARD_CONFIGURE_PRINTTEMPLATES_SETTINGS_COPYRIGHT", true);

        }

        /// <summary>
        /// Loads first and rebuilds the summary last. Inside LoadValues, each flag is written to
        /// WizardState after its value's setter has already rebuilt the summary, so without this
        /// call the last-loaded flag would be missing from the summary.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
		{
			LoadValues();
			UpdateSummary();
		}

		/// <summary>
		/// Each value or flag is fetched from a new LoadService, passing the print tool kind and
		/// the project configuration; value getters also take the profile's project language.
		/// Values go through the page setters, while flags are written straight to WizardState and
		/// so trigger no update of their own.
		/// </summary>
		private void LoadValues()
        {
			Title = new LoadService().GetTitleFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
			WizardState.IsTitleChangeable = new LoadService().GetIsTitleChangeableFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration);

			// Only the fields of the active print tool are loaded. The other tool's fields keep
			// whatever WizardState already held, and UpdateSummary removes their entries.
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
				// Logo is the only field loaded without a matching changeable flag.
				Logo = new LoadService().GetLogoFromPrintTemplates(IsEsriPrintTool, ProjectConfiguration, Wizard.ConfigurationProfile.ProjectLanguage);
			}

			// Notifies once more so bindings pick up the flags, which were set without going
			// through UpdateProperty.
			UpdatePage();
		}

		/// <summary>
		/// Raises a change notification for all sixteen value, flag and print-tool properties,
		/// including the derived IsEsriPrintTool, then runs the base page update. Every setter
		/// calls this through UpdateProperty, so one edit refreshes all of these bindings.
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
