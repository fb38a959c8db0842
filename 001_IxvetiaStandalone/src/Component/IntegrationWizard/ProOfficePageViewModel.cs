/*
 * Wizard page for a ProOffice integration. The user picks an entity from DefinedProOfficeEntity, a
 * base URL, a GIS key suffix and a call type, and these are combined into one call URL stored in
 * the state's SelectedIntegrationElementPropertyClone. On first open, ReloadValues fills the
 * entity list and prepares the clone, then either applies defaults or parses an existing element's
 * URL back into its parts. Setters write into the clone and raise HasChanges. UpdatePage, run on
 * every CallType assignment, copies the current URL into the clone and rebuilds this page's
 * summary chapter.
 */
namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Ixvetia.Globalisation.Helper;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Standalone.Component.IntegrationWizard.Model;
    using Ixvetia.Standalone.Shared.Wizard;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Bralemex;
    using Ixvetia.XmlModel.Bralemex.Service;

    public class ProOfficePageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>
    {
        /// <summary>
        /// Entities offered for selection, refilled from DefinedProOfficeEntity.Entities on every
        /// reload.
        /// </summary>
        public ObservableCollection<ProOfficeEntity> ProOfficeEnties
        {
            get;
        } = new ObservableCollection<ProOfficeEntity>();

        private ProOfficeEntity _SelectedProOfficeEntity;
        /// <summary>
        /// True for a new integration or after the call type changes; SetAlreadyExisting clears it
        /// once an existing URL has been parsed.
        /// </summary>
        public bool IsCallChangedOrNew { get; internal set; } = true;
        private string _BaseUrl = "";
        private string _GisKey = "";
        public CallTypeEnum _CallType;
        public YesNoEnum _IsXSynLogin;

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE");

        /// <summary>
        /// Forward navigation needs an entity and a non-empty base URL; BaseUrl never returns null,
        /// so only an empty string blocks here.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return SelectedProOfficeEntity != null && !string.IsNullOrEmpty(BaseUrl);
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        /// <summary>
        /// Null when the wizard is not an IntegrationWizard or has no tree view.
        /// </summary>
        private IProjectConfiguration ProjectConfiguration => (Wizard as IntegrationWizard)?.LoadingTreeview?.ProjectConfig;

        public ProOfficeEntity SelectedProOfficeEntity
        {
            get { return _SelectedProOfficeEntity; }
            set
            {
                // HasChanges is raised only on a real change, but the name, icon, notifications
                // and wizard update below run on every assignment.
                if (_SelectedProOfficeEntity != value)
                {
                    HasChanges = true;
                }

                _SelectedProOfficeEntity = value;
                // Uses the German label under German culture, otherwise the English one; with no
                // entity the name is just "ProOffice ". The IntegrationName setter ignores this
                // when the element already had a name on load.
                IntegrationName = "ProOffice " + (GlobalisationHelper.IsCultureDe ? SelectedProOfficeEntity?.EntityDE : SelectedProOfficeEntity?.EntityEN);
                if (SelectedProOfficeEntity != null && SelectedProOfficeEntity.LogoUrl != null)
                {
                    // The entity's logo becomes the extapp_icon attribute; an entity without a
                    // logo leaves the previous icon in place.
                    WizardState?.SelectedIntegrationElementPropertyClone?.SetAttribute(
                        "extapp_icon",
                        SelectedProOfficeEntity.LogoUrl);
                }

                NotifyOfPropertyChange(() => SelectedProOfficeEntity);
                NotifyOfPropertyChange(() => Url);
                Wizard.UpdateWizard();
            }
        }

        public string BaseUrl
        {
            // Null is read back as an empty string, so Url and IsNextPageAllowed never see null.
            get { return _BaseUrl ?? ""; }
            set
            {
                _BaseUrl = value;
                NotifyOfPropertyChange(() => BaseUrl);
                NotifyOfPropertyChange(() => Url);
                Wizard.UpdateWizard();
            }
        }

        public string GisKey
        {
            get { return _GisKey; }
            // Only notifications are raised; the clone's URL attribute picks up a new key when
            // UpdatePage next runs UpdateUrl.
            set
            {
                _GisKey = value;
                NotifyOfPropertyChange(() => GisKey);
                NotifyOfPropertyChange(() => Url);
            }
        }

        public CallTypeEnum CallType
        {
            get { return _CallType; }
            // Every assignment, even of the same value, ends in UpdatePage, which writes the URL
            // into the clone and rebuilds the summary.
            set
            {
                if (_CallType != value)
                {
                    HasChanges = true;
                    IsCallChangedOrNew = true;
                }

                _CallType = value;
                NotifyOfPropertyChange(() => CallType);
                NotifyOfPropertyChange(() => Url);
                UpdatePage();
            }
        }

        public YesNoEnum IsXSynLogin
        {
            get
            {
                // Read from the clone's provide-usercontext attribute; without a clone the value
                // is NO.
                return (WizardState.SelectedIntegrationElementPropertyClone?.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_PROVIDE_USERCONTEXT) ?? false) ? YesNoEnum.YES : YesNoEnum.NO;
            }

            set
            {
                // Without a clone the value is dropped and only the notification fires; with one,
                // HasChanges is raised even if the value is unchanged.
                if (WizardState.SelectedIntegrationElementPropertyClone != null)
                {
                    HasChanges = true;
                    WizardState.SelectedIntegrationElementPropertyClone.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PROVIDE_USERCONTEXT, value == YesNoEnum.YES);
                }

                NotifyOfPropertyChange(() => IsXSynLogin);
            }
        }

        public string Url
        {
            get
            {
                string portalCall = "objectcall.aspx";

                if (CallType != CallTypeEnum.DIRECT)
                {
                    portalCall = "GeoManWidget.aspx";
                }

                return StringHelper.AddCharsAtEndIfMissing(BaseUrl, "/") + portalCall + "?fn=" + SelectedProOfficeEntity?.FnParameter + GisKey;
            }
        }

        public string IntegrationName
        {
            get
            {
                // Read from the original SelectedIntegrationElement rather than the clone, in the
                // project language; empty when no element is selected.
                if (WizardState?.SelectedIntegrationElement != null)
                {
                    BralemexSchemaResourceService schemaResourceService = new BralemexSchemaResourceService();
                    return schemaResourceService.GetResourceFromElement(
                        WizardState.SelectedIntegrationElement,
                        BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNAPPNAME,
                        Wizard.ConfigurationProfile.ProjectLanguage);
                }

                return "";
            }

            set
            {
                // Writes only when the element had no name on load, so picking an entity never
                // renames an integration that already had one.
                if (WizardState.SelectedIntegrationElementPropertyClone != null && string.IsNullOrEmpty(IntegrationNameOnInit))
                {
                    HasChanges = true;
                    BralemexSchemaResourceService schemaResourceService = new BralemexSchemaResourceService();
                    schemaResourceService.SetResourceNameFromParentNode(
                    ProjectConfiguration.XmlModel,
                    WizardState.SelectedIntegrationElementPropertyClone,
                    value,
                    Wizard.ConfigurationProfile.ProjectLanguage,
                    BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNAPPNAME);
                }
            }
        }

        public string IntegrationNameOnInit { get; private set; }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            ReloadValues();
        }

        private void ReloadValues()
        {
            // Order matters: the entity list is filled before defaults or parsing select from it,
            // the clone is prepared before setters write into it, and IntegrationNameOnInit is
            // captured before SetDefault or an entity selection can change the name.
            ReloadEntities();
            SelectIntegrationPropertiesViewModel.CreateOfIntegrationElementPropertyClone(this.ProjectConfiguration, WizardState);
            IntegrationNameOnInit = IntegrationName;
            if (WizardState.SelectedIntegrationElement == null)
            {
                SetDefault();
            }
            else
            {
                SetAlreadyExisting();
            }

            NotifyOfPropertyChange(() => Url);
        }

        private void SetAlreadyExisting()
        {
            bool? isDirect = null;
            string gisKey = null;

            IsXSynLogin = WizardState.SelectedIntegrationElement.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_PROVIDE_USERCONTEXT) ? YesNoEnum.YES : YesNoEnum.NO;

            string currentUrl = WizardState.SelectedIntegrationElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTERNAL_APP_URL);
            BaseUrl = currentUrl;
            int pos = BaseUrl.ToLower().IndexOf("objectcall.aspx");
            if (pos != -1)
            {
                BaseUrl = BaseUrl.Substring(0, pos);
                isDirect = true;
            }
            else
            {
                pos = BaseUrl.ToLower().IndexOf("geomanwidget.aspx");
                if (pos != -1)
                {
                    BaseUrl = BaseUrl.Substring(0, pos);
                    isDirect = false;
                }
            }

            // If neither page name is found, the whole URL stays as BaseUrl, the entity selection
            // is left as it was and the call type below becomes GEOMAN_WIDGET.
            if (isDirect != null)
            {
                SelectedProOfficeEntity = ProOfficeEnties.FirstOrDefault(e => currentUrl.Contains(e.FnParameter));
            }

            if (SelectedProOfficeEntity != null)
            {
                pos = currentUrl.ToLower().IndexOf(SelectedProOfficeEntity.FnParameter.ToLower());
                if (pos != -1)
                {
                    gisKey = currentUrl.Substring(pos + SelectedProOfficeEntity.FnParameter.Length);
                }
            }

            // When no key was parsed, GisKey keeps its current value. The key is set before
            // CallType, whose setter writes the URL into the clone.
            if (gisKey != null)
            {
                GisKey = gisKey;
            }

            CallType = isDirect == true ? CallTypeEnum.DIRECT : CallTypeEnum.GEOMAN_WIDGET;
            // Cleared last because the CallType setter above sets it again whenever the type
            // changed.
            IsCallChangedOrNew = false;
        }

        /// <summary>
        /// Defaults for a new integration. The entity is selected last, so its setter replaces the
        /// null name with "ProOffice " plus the entity label and applies the entity's icon.
        /// </summary>
        private void SetDefault()
        {
            BaseUrl = "https://<server>/<Instance>";
            GisKey = "&key=GISKey";
            CallType = CallTypeEnum.DIRECT;
            IsCallChangedOrNew = true;
            IntegrationName = null;
            SelectedProOfficeEntity = ProOfficeEnties.FirstOrDefault();
        }

        private void ReloadEntities()
        {
            ProOfficeEnties.Clear();
            DefinedProOfficeEntity.Entities.ForEach(e => ProOfficeEnties.Add(e));
        }

        private void UpdateUrl()
        {
            // Nothing happens without a clone. Otherwise HasChanges is raised only when the
            // computed URL differs from the clone's attribute, but the attribute is written either
            // way.
            if (WizardState.SelectedIntegrationElementPropertyClone != null)
            {
                if (!string.Equals(Url, WizardState?.SelectedIntegrationElementPropertyClone?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTERNAL_APP_URL)))
                {
                    HasChanges = true;
                }

                WizardState.SelectedIntegrationElementPropertyClone.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTERNAL_APP_URL, Url);
            }
        }

        private void UpdateSummary()
        {
            // Clearing the chapter first and then refilling URL, entity, GIS key, login flag and
            // call type makes each call show only current values.
            Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_PROOFFICE");

                Wizard.SetSummaryValue(
                    this,
                    "INTEGRATION_WIZARD_PROOFFICE",
                    "INTEGRATION_WIZARD_PROOFFICE_URL_CALL",
                    Url);

                Wizard.SetSummaryValue(
                    this,
                    "INTEGRATION_WIZARD_PROOFFICE",
                    "INTEGRATION_WIZARD_INTEGRATION_SHOW_FIELD_NAME",
                    SelectedProOfficeEntity?.ToString());

                Wizard.SetSummaryValue(
                    this,
                    "INTEGRATION_WIZARD_PROOFFICE",
                    "INTEGRATION_WIZARD_PROOFFICE_GISKEY",
                    GisKey);
                Wizard.SetSummaryValue(
                    this,
                    "INTEGRATION_WIZARD_PROOFFICE",
                    "INTEGRATION_WIZARD_PROOFFICE_SYN_LOGIN",
                    IsXSynLogin == YesNoEnum.YES ? "✓" : "🚫");

                Wizard.SetSummaryValue(
                    this,
                    "INTEGRATION_WIZARD_PROOFFICE",
                "INTEGRATION_WIZARD_PROOFFICE_CALL_TYPE",
                CallType == CallTypeEnum.DIRECT ? GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE_CALL_TYPE_DIRECT") : GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE_CALL_TYPE_OBJECT"));
        }

        public override void UpdatePage()
        {
            // Refreshes the bound URL, login and call-type fields, pushes the URL into the clone
            // and rebuilds the summary before the base page update runs.
            NotifyOfPropertyChange(() => Url);
            NotifyOfPropertyChange(() => IsXSynLogin);
            NotifyOfPropertyChange(() => CallType);
            UpdateUrl();
            UpdateSummary();
            base.UpdatePage();
        }
    }
}
